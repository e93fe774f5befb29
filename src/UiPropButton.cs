/*
 * A touch button that shows a count on a background box. The count is kept in iPropNumber and
 * mirrored to the label as text by SetPropNumber and AddPropNumber. HideNum and ShowNum toggle
 * both parts together, and Draw paints them over the base button inside its rect.
 */
using UnityEngine;
using System;

[Serializable]
public class UiPropButton : UiTouchButton
{
    public UiLabel mPropNum;
    public UiBox mPropNumBg;

    protected int iPropNumber;

    public UiPropButton()
        : base()
    {
        mPropNum = new UiLabel();
        mPropNumBg = new UiBox();
    }

    public UiPropButton(UiPropButton other)
        : base(other)
    {
        mPropNum = new UiLabel();
        mPropNumBg = new UiBox(other.mPropNumBg);
    }

    public override void CreateChild()
    {
        // Background is added before the label, matching the draw order in which the number sits
        // on top.
        AddChild(mPropNumBg);
        AddChild(mPropNum);
    }
    
    public virtual void SetPropNumber(int num)
    {
        iPropNumber = num;
        mPropNum.SetText(num.ToString()); 
    }

    public virtual int GetPropNumber()
    {
        return iPropNumber;
    }
    
    /// <summary>
    /// A negative num lowers the count; the label is rewritten from the stored total.
    /// </summary>
    public virtual void AddPropNumber(int num)
    {
        iPropNumber += num;
        mPropNum.SetText(iPropNumber.ToString());
    }
    
    public virtual void HideNum()
    {
        mPropNumBg.Hide();
        mPropNum.Hide();
    }
    
    public virtual void ShowNum()
    {
        mPropNumBg.Show();
        mPropNum.Show();
    }

    protected override void Draw(UiRenderState renderState)
    {
        base.Draw(renderState);
        
        // The group makes the background and label coordinates relative to the button.
        GUI.BeginGroup(GetRect());
        
        mPropNumBg.Render(renderState);
        mPropNum.Render(renderState);        
        
        GUI.EndGroup();
	}

    /// <summary>
    /// Only the label receives the resume call.
    /// </summary>
    public override void OnProcessResume()
    {
        mPropNum.OnProcessResume();
    }
}
