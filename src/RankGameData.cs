using System;

/// <summary>
/// What a ranked race is started with (GameCtrlData "Rank"): laps and whether traffic cars run.
/// </summary>
[Serializable]
public class RankGameData
{
	public int mTotalLap;
	public bool mUseHinder;
	public CareerChildData mCCD;
}
