/*
 * Left panel of the race-ready page: a shop backdrop, arrays of item pictures, backgrounds, owned
 * texts and descriptions, and a buy button plus a count display for each of four props.
 * UipRaceReady writes the prices into the buttons and the owned counts into the UiNumber fields.
 */
using System;

[Serializable]
public class RaceReadyLeftPad : UiControl
{
	public UiBox mShopBg;
	public UiBox[] mItemBg;
	public UiBox[] mItemPicList;
	public UiBox[] mItemBgList;
	public UiBox[] mOwnTextList;
	public UiBox[] mItemDescList;
	public UiLabelButton mAccPropBtn;
	public UiLabelButton mAttackPropBtn;
	public UiLabelButton mShadowPropBtn;
	public UiLabelButton mShieldPropBtn;
	public UiNumber mAccPropCount;
	public UiNumber mAttackPropCount;
	public UiNumber mShadowPropCount;
	public UiNumber mShieldPropCount;

	public override void CreateChild()
	{
		AddChild(mShopBg);
		AddChild(mItemBg);
		AddChild(mItemPicList);
		AddChild(mItemBgList);
		AddChild(mOwnTextList);
		AddChild(mItemDescList);
		AddChild(mAccPropBtn);
		AddChild(mAttackPropBtn);
		AddChild(mShadowPropBtn);
		AddChild(mShieldPropBtn);
		AddChild(mAccPropCount);
		AddChild(mAttackPropCount);
		AddChild(mShadowPropCount);
		AddChild(mShieldPropCount);
	}
}
