/*
 * Adds a background box and a text label over the standard button drawing, both placed relative to
 * the button's rect. Only the label is registered as a child, so the box is drawn only by this
 * Draw. EnableLabelBox shows or hides both layers together.
 */
using UnityEngine;
using System;

[Serializable]
public class UiFancyButton : UiButton
{
    public UiBox mBox;
    public UiLabel mContext;

    public UiFancyButton()
        : base()
    {
        mBox = new UiBox();
        mContext = new UiLabel();
    }

    public UiFancyButton(UiFancyButton other)
        : base(other)
    {
        mBox = new UiBox(other.mBox);
        mContext = new UiLabel(other.mContext);
    }

    public override void CreateChild()
    {
        // mBox is left out of the child list, so child-level calls such as OnProcessResume reach
        // only the label.
        AddChild(mContext);
    }
    
    public virtual void SetBoxTexture(Texture2D tex)
    {
        mBox.SetTexture(tex);
    }
    
    public virtual void SetText(string tex)
    {
        mContext.SetText(tex);
    }

    public virtual void EnableLabelBox(bool enable)
    {
        mBox.SetVisible(enable);
        mContext.SetVisible(enable);
    }
    
    protected override void Draw(UiRenderState renderState)
    {
        base.Draw(renderState);
        
        // The base button is drawn for every event; the extra layers are drawn only for repaint,
        // mouse and Ignore events.
        if (Event.current.type != EventType.Repaint &&
             Event.current.type != EventType.MouseDown &&
             Event.current.type != EventType.MouseUp &&
             Event.current.type != EventType.MouseDrag &&
             Event.current.type != EventType.Ignore)
        {
            return;
        }

        // The group makes the box and label coordinates relative to the button.
        GUI.BeginGroup(GetRect());
        
        mBox.Render(renderState);
        mContext.Render(renderState);
        
        GUI.EndGroup();
	}

    public override void OnProcessResume()
    {
        mContext.OnProcessResume();
    }
}
