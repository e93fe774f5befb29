using System;

/// <summary>
/// What a knock-out race is started with (GameCtrlData "Eliminate"): as a normal race, plus the warm-up time and the time between knock-outs.
/// </summary>
[Serializable]
public class EliminateGameData : NormalSpeedGameData
{
	public float mWarmUpTime;
	public float mCheckTime;
}
