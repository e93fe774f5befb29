/*
 * Shows a current and a total round count as two numbers with an image and a slash box, all drawn
 * on repaint only, inside the control's rect. The counts are stored in the number controls as int,
 * with casts to and from uint.
 */
using UnityEngine;
using System;

[Serializable]
public class UiRound : UiControl
{
    public UiBox _quanShuImage;
    public UiBox _slant;
    public UiNumber _curRound;
    public UiNumber _totalRound;

    public UiRound()
        : base()
    {
    }

    public virtual void SetCurRound(uint num)
    {
        _curRound.SetCurValue((int)num);
    }

    public virtual uint GetCurRound()
    {
        // Casts the stored int back to uint, mirroring SetCurRound.
        return (uint)_curRound.GetCurValue();
    }

    public virtual void SetTotalRound(uint num)
    {
        _totalRound.SetCurValue((int)num);
    }

    protected override void Draw(UiRenderState renderState)
    {
        if (Event.current.type != EventType.Repaint)
        {
            return;
        }
        // The group makes all four parts relative to this control.
        GUI.BeginGroup(GetRect());
		_quanShuImage.Render(renderState);
        _slant.Render(renderState);

        _curRound.Render(renderState);
        _totalRound.Render(renderState);
        GUI.EndGroup();
    }
}
