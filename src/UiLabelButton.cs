/*
 * A button with one text label child, drawn after the base button and inside the button's rect.
 */
using UnityEngine;
using System;

[Serializable]
public class UiLabelButton : UiButton 
{
    public UiLabel mContext;

    public UiLabelButton()
        : base()
    {
        mContext = new UiLabel();
    }

    public UiLabelButton(UiLabelButton other)
        : base(other)
    {
        mContext = new UiLabel(other.mContext);
    }

    public override void CreateChild()
    {
        AddChild(mContext);
    }
    
    public virtual void SetText(string tex)
    {
        mContext.SetText(tex);
    }
    
    protected override void Draw(UiRenderState renderState)
    {
        base.Draw(renderState);
        
        // The group makes the label's position relative to the button.
        GUI.BeginGroup(GetRect());
        
        mContext.Render(renderState);
        
        GUI.EndGroup();
	}

}
