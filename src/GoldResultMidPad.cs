/*
 * Middle panel of the gold result page, grouping the race and best times, picked-up money counter,
 * not-finished marker, three star boxes and badge box, each added as a child in CreateChild.
 */
using System;

[Serializable]
public class GoldResultMidPad : UiControl
{
	public UiBox mItemBgLeft;
	public UiBox mItemBgRight;
	public UiBox mRaceTimeText;
	public UiBox mBestTimeText;
	public UiBox mPickRewardText;
	public UiTimeCount mResultTime;
	public UiTimeCount mBestTime;
	public UiFloatNumber mPickUpMoney;
	public UiBox mNotFinish;
	public UiBox[] mGetStarList;
	public UiBox mAmazingBox;

	public override void CreateChild()
	{
		AddChild(mItemBgLeft);
		AddChild(mItemBgRight);
		AddChild(mRaceTimeText);
		AddChild(mBestTimeText);
		AddChild(mPickRewardText);
		AddChild(mResultTime);
		AddChild(mBestTime);
		AddChild(mPickUpMoney);
		AddChild(mNotFinish);
		AddChild(mGetStarList);
		AddChild(mAmazingBox);
	}
}
