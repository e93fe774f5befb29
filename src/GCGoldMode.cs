using System;

/// <summary>
/// The gold run: the host drives alone picking up gold until the time allowed (GoldGameData) is up.
/// </summary>
[Serializable]
public class GCGoldMode : GCSurvival
{
	public GCGoldMode()
	{
		SetMode(EGameCtrlMode.Gold);
	}

	protected override void GetModeLevel(out LevelData levelData, out int totalRound)
	{
		GameCtrlManager.GoldModeData mode = Singleton<GameCtrlManager>.Instance().GetDataGoldMode();
		levelData = mode.mLevelData;
		totalRound = mode.mTotalRound;
	}

	public override void OnGameLoaded()
	{
		GameCtrlData gcData = Singleton<GameCtrlManager>.Instance().GetCurGameCtrlData();
		GoldGameData data = gcData.GetObject("Gold") as GoldGameData;
		if (data != null)
			gcData.SetObject("Survival", new SurvivalGameData { mTotalLap = data.mTotalLap, mTotalTime = data.mTotalTime, mCCD = data.mCCD });
		base.OnGameLoaded();
	}

	// The gold run's result: the coins picked up are paid by the gold rule and shown on the gold result page.
	protected override void MatchResult()
	{
		int gold = Singleton<GoldModeManager>.Instance().GoldMatchResult(Singleton<PlayerManager>.Instance().GetHostPlayer().GetRecorder().GetMoneyCount());
		WalletManager.Instance().MoneyAddition(gold);
		UipGoldResult page = (UipGoldResult)Singleton<UiManager>.Instance().GetUiPage(typeof(UipGoldResult));
		page.SetPickMoney(gold);
		page.ShowResult(true);
		OnRaceWaitTimer(2);
	}
}
