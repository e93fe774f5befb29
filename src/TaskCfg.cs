/*
 * Plain record of configured task values; name and content start as empty strings, not null, so
 * readers need no null check.
 */
using UnityEngine;
using System;

[Serializable]
public class TaskCfg
{
	public uint mID;
	public uint mType;
    public uint mKey;
	public uint mState;
	public string mName;
	public string mContent;
	public uint mStarCnt;
	public uint mTotalCnt;
	public uint mNextTaskID;
	public uint mPrevTaskID;
	public uint mGoldReward;
	public uint mDiamondReward;
	
	public TaskCfg()
	{
		mName = string.Empty;
		mContent = string.Empty;
	}
}
