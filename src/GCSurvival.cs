using System;

/// <summary>
/// A survival race: the host drives the laps alone against the clock (SurvivalGameData); when the
/// time allowed runs out before the last lap the race ends unfinished.
/// </summary>
[Serializable]
public class GCSurvival : GCNormalSpeed
{
	protected float mTotalTime;
	protected bool mTimeOut;

	public GCSurvival()
	{
		SetMode(EGameCtrlMode.Survival);
	}

	// The time limited race data, as the normal race's data without computer cars.
	protected virtual NormalSpeedGameData ToNormalSpeedData(int totalLap, bool storyMode, CareerChildData ccd)
	{
		NormalSpeedGameData data = new NormalSpeedGameData();
		data.mTotalLap = totalLap;
		data.mAiCount = 0;
		data.mAiCarList = new int[0];
		data.mAiCharaList = new int[0];
		data.mAiParam = new float[0];
		data.mAiParam2 = new float[0];
		data.mIsStoryMode = storyMode;
		data.mCCD = ccd;
		return data;
	}

	public override void OnGameLoaded()
	{
		// The normal race reads its level from the normal-speed slot.
		GameCtrlManager.NormalSpeedModeData slot = Singleton<GameCtrlManager>.Instance().GetDataNormalSpeedMode();
		GetModeLevel(out slot.mLevelData, out slot.mTotalRound);
		GameCtrlData gcData = Singleton<GameCtrlManager>.Instance().GetCurGameCtrlData();
		SurvivalGameData data = gcData.GetObject("Survival") as SurvivalGameData;
		if (data != null)
		{
			mTotalTime = data.mTotalTime;
			gcData.SetObject("NormalSpeed", ToNormalSpeedData(data.mTotalLap, data.mIsStoryMode, data.mCCD));
		}
		base.OnGameLoaded();
	}

	protected virtual void GetModeLevel(out LevelData levelData, out int totalRound)
	{
		GameCtrlManager.SurvivalModeData mode = Singleton<GameCtrlManager>.Instance().GetDataSurvivalMode();
		levelData = mode.mLevelData;
		totalRound = mode.mTotalRound;
	}

	public override void OnUpdate(float deltaTime)
	{
		base.OnUpdate(deltaTime);
		CheckTimeOut();
	}

	protected virtual void CheckTimeOut()
	{
		Race race = Singleton<RaceManager>.Instance().GetRace();
		Player host = Singleton<PlayerManager>.Instance().GetHostPlayer();
		if (mTimeOut || mTotalTime <= 0 || race == null || host == null || host.GetRaceInfo().IsFinish()) return;
		if (race.GetCurrentTime() < mTotalTime) return;
		mTimeOut = true;
		host.SetRaceIsFinished(false, race.GetCurrentTime());
		OnRaceFinish(host);
	}
}
