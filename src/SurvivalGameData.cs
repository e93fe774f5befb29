using System;

/// <summary>
/// What a survival race is started with (GameCtrlData "Survival"): laps and the time allowed.
/// </summary>
[Serializable]
public class SurvivalGameData
{
	public int mTotalLap;
	public float mTotalTime;
	public bool mIsStoryMode;
	public CareerChildData mCCD;
}
