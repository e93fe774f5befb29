/*
 * Draws a button as its base class does, then draws two extra boxes on top. GUI.BeginGroup places
 * the boxes relative to the button's rect.
 */
using System;
using UnityEngine;

[Serializable]
public class UiSelectAnimButton : UiButton 
{
	public UiBox mAnimBox1 = new UiBox();
	public UiBox mAnimBox2 = new UiBox();

	public UiSelectAnimButton()
	{
	}

	public UiSelectAnimButton(UiSelectAnimButton other) : base(other)
	{
		mAnimBox1 = new UiBox(other.mAnimBox1);
		mAnimBox2 = new UiBox(other.mAnimBox2);
	}

	public override void CreateChild()
	{
		AddChild(mAnimBox1);
		AddChild(mAnimBox2);
	}

	protected override void Draw(UiRenderState renderState)
	{
		base.Draw(renderState);

		GUI.BeginGroup(GetRect());
		mAnimBox1.Render(renderState);
		mAnimBox2.Render(renderState);
		GUI.EndGroup();
	}
}
