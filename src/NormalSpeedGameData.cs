using System;

/// <summary>
/// What a normal speed race is started with (GameCtrlData "NormalSpeed"): laps, computer cars (car, character, speed and catch-up per car) and the career child it is for.
/// </summary>
[Serializable]
public class NormalSpeedGameData
{
	public int mTotalLap;
	public int mAiCount;
	public int[] mAiCarList;
	public int[] mAiCharaList;
	public float[] mAiParam;
	public float[] mAiParam2;
	public bool mIsStoryMode;
	public CareerChildData mCCD;
}
