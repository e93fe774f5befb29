/*
 * Holds the right panel's frame, title label and texture, battle and rank buttons and map box, and
 * adds each as a child, frame first.
 */
using System;

[Serializable]
public class STRightPad : UiControl
{
	public UiBox mRightFrame;

	public UiLabel mRightTitleTxt;

	public UiBoxButton mBattleBtn;

	public UiBoxButton mRankBtn;

	public UiBox mMapBox;

	public UiBox mRightTitleTex;

	public override void CreateChild()
	{
		AddChild(mRightFrame);
		AddChild(mRightTitleTex);
		AddChild(mRightTitleTxt);
		AddChild(mBattleBtn);
		AddChild(mRankBtn);
		AddChild(mMapBox);
	}
}
