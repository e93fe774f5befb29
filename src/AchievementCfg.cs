/// <summary>
/// Serializable configuration row for an achievement: name and text, star and total counts,
/// previous and next achievement IDs, gold and diamond rewards, and a step value.
/// </summary>
[System.Serializable]
public class @AchievementCfg
{
	public uint mID = 0;
	public uint mType = 0;
	public uint mState = 0;
	public string mName = string.Empty;
	public string mContent = string.Empty;
	public uint mStarCnt = 0;
	public uint mTotalCnt = 0;
	public uint mNextAchvID = 0;
	public uint mPrevAchvID = 0;
	public uint mGoldReward = 0;
	public uint mDiamondReward = 0;
	
	public uint mAchvStep = 0;
	
}
