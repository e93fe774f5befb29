/*
 * Serializable data for one chest reward: angle range, reward type, value, ratio and texture,
 * defaulting to RT_None.
 */
using UnityEngine;
using System;

[Serializable]
public class ChestRewardData
{
	public int mRewardId;
	public float mMinAngle;
	public float mMaxAngle;
	public ERewardType mRewardType;
	public int mRewardValue;
	public float mRewardRatio;
	public string mRewardTex;

    public int mRewardExgId;
	
	public ChestRewardData()
	{
		mRewardType = ERewardType.RT_None;
		mRewardTex = string.Empty;
	}
}
