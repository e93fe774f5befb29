using System;

/// <summary>
/// What a knock-out race is started with (GameCtrlData "Eliminate"): as a normal race, plus the warm-up time and the time between knock-outs.
/// </summary>
[Serializable]
public class EliminateGameData
{
	public int mTotalLap;
	public int mAiCount;
	public int[] mAiCarList;
	public int[] mAiCharaList;
	public float[] mAiParam;
	public float[] mAiParam2;
	public float mWarmUpTime;
	public float mCheckTime;
	public bool mIsStoryMode;
	public CareerChildData mCCD;
}
