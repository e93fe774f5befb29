/*
 * Holds the left panel's frame, car name label, three info boxes with buttons and a car info box,
 * and adds six of them as children.
 */
using System;

[Serializable]
public class STLeftPad : UiControl
{
	public UiBox mLeftFrame;

	public UiLabel mCarNameTxt;

	public UiBox mLeftInfo1;

	public UiButton mLeftInfoBtn1;

	public UiBox mLeftInfo2;

	public UiButton mLeftInfoBtn2;

	public UiBox mLeftInfo3;

	public UiButton mLeftInfoBtn3;

	public UiBox mCarInfo;

	public override void CreateChild()
	{
		AddChild(mLeftFrame);
		AddChild(mLeftInfo1);
		AddChild(mLeftInfoBtn1);
		AddChild(mLeftInfo2);
		AddChild(mLeftInfoBtn2);
		AddChild(mLeftInfo3);
	}
}
