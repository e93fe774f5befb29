using System;

/// <summary>
/// What a gold race is started with (GameCtrlData "Gold"): laps and the time allowed.
/// </summary>
[Serializable]
public class GoldGameData
{
	public int mTotalLap;
	public float mTotalTime;
	public CareerChildData mCCD;
}
