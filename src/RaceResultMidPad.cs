/*
 * Holds the result panel's controls (two background halves, time and reward labels, time counters,
 * money and fragment numbers, a not-finished box, the star boxes and one more box) and registers
 * each one as a child in CreateChild, so the panel owns them.
 */
using UnityEngine;

[System.Serializable]
public class RaceResultMidPad : UiControl
{
        public UiBox mItemBgLeft;
        public UiBox mItemBgRight;
        public UiBox mRaceTimeText;
        public UiBox mBestTimeText;
        public UiBox mLevelRewardText;
        public UiBox mPickRewardText;
        public UiBox mPickFragmentText;
        public UiTimeCount mResultTime;
        public UiTimeCount mBestTime;
        public UiFloatNumber mLvlMoney;
        public UiFloatNumber mPickUpMoney;
    public UiFloatNumber mPickUpFragment;
    public UiBox mNotFinish;

	// The three stars, as the page's prefab holds them.
	public UiBox[] mGetStarList = new UiBox[3];
	public UiBox mAmazingBox;
	
	public override void CreateChild()
	{
		AddChild(mItemBgLeft);
        AddChild(mItemBgRight);
        AddChild(mRaceTimeText);
        AddChild(mBestTimeText);
        AddChild(mLevelRewardText);
        AddChild(mPickRewardText);
        AddChild(mPickFragmentText);
        AddChild(mResultTime);
        AddChild(mBestTime);
        AddChild(mLvlMoney);
        AddChild(mPickUpMoney);
        AddChild(mPickUpFragment);
        AddChild(mNotFinish);
        // The whole star array goes in with one call, so all its slots are added together rather
        // than one by one.
        AddChild(mGetStarList);
        AddChild(mAmazingBox);
	}
	
}
