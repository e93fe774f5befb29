// owner: modes
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;
using static RaceTests;

/// <summary>
/// The race modes other than the career's normal speed race, each started from its own page.
/// </summary>
public class ModesTests : IDisposable
{
	readonly List<string> mLog = new List<string>();
	readonly Action<string> mOldLog = EngineHost.Log;

	public ModesTests() { EngineHost.Log = s => mLog.Add(s); }
	public void Dispose() { EngineHost.Log = mOldLog; }

	void NoException() { string e = mLog.Find(l => l.Contains("Exception")); Assert.True(e == null, e); }

	/// <summary>On the race-ready page: buys the selected car from the shop it sends to when it is
	/// not owned, then Go; closes the first-race tips once they are up.</summary>
	static void Go(GameHost host)
	{
		BuyAndGo(host);
		host.Run(3f);
	}

	/// <summary>The page of that type shown now (pages of a scene left behind are not counted).</summary>
	static T Shown<T>() where T : UiPage
	{
		return (T)Array.Find(UnityEngine.Object.FindObjectsOfType(typeof(T)), o => ((T)o).IsVisible());
	}

	static string Pages()
	{
		List<string> l = new List<string>();
		foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(UiPage))) if (((UiPage)o).IsVisible()) l.Add(o.GetType().Name);
		return string.Join(",", l);
	}

	/// <summary>Home, the free match page, the given mode's button (null: the page's first mode),
	/// the first map's challenge, the ready page's Go.</summary>
	static GameHost FreeMatch(string prefs, string modeBtn)
	{
		GameHost host = TestGame.StartAtHome(prefs);
		if (Device.Pending != null) host.Type("ok");
		UipHome home = TestGame.Page<UipHome>();
		home.OnButtonClick(home.mExtentRightContainer.mFreeModeBtn, 0);
		host.Run(2f);
		UipFreeMatch fm = TestGame.Page<UipFreeMatch>();
		Assert.True(fm.IsVisible());
		Assert.Equal("City", fm.mSelectMapBox.mMapName.GetText());
		if (modeBtn != null) fm.OnButtonClick(Field<UiBoxButton>(fm, modeBtn), 0);
		host.Run(1f);
		fm.OnButtonClick(Field<UiBoxButton>(fm, "mBtnChanllenge"), 0);
		host.Run(1f);
		Go(host);
		return host;
	}

	/// <summary>Knock-out from the free match page: after the warm-up the last car goes out at each
	/// check, the knocked-out place shown; with two left the race ends and the result pays what the
	/// host picked up.</summary>
	[Fact]
	public void AKnockOutRaceTakesOutTheLastCarAtEachCheckUntilTwoAreLeft()
	{
		GameHost host = FreeMatch(TestGame.NewPrefsFile(), "mBtnEliminate");
		Assert.Equal(EGameCtrlMode.Eliminate, GameCtrlManager.Instance().GetCurMode());
		UipEliminateTips tips = TestGame.Page<UipEliminateTips>();
		for (int i = 0; i < 10 && !tips.IsVisible(); i++) host.Run(1f);
		tips.OnButtonClick(tips.mOKBtn, 0);
		host.Run(4f);
		uint money = WalletManager.Instance().GetCurrMoney();
		Race race = RaceManager.Instance().GetRace();
		float start = race.GetCurrentTime();

		// Who went out when, and the place the page showed for each.
		List<Player> outs = new List<Player>();
		List<float> when = new List<float>();
		List<int> shown = new List<int>();
		UipEliminate page = TestGame.Page<UipEliminate>();
		UipRaceResult result = TestGame.Page<UipRaceResult>();
		for (int k = 0; k < 600 && !result.IsVisible(); k++)
		{
			List<Player> ranks = new List<Player>(PlayerRankManager.Instance().GetRankEnablePlayerList());
			Drive(host, 0.2f);
			foreach (Player p in ranks)
				if (!p.IsEnable() && !outs.Contains(p))
				{
					outs.Add(p);
					when.Add(race.GetCurrentTime() - start);
					shown.Add(page.mEliminateRank.GetCurValue());
					Assert.Equal(ranks[ranks.Count - 1], p);
				}
		}
		host.Run(4f);
		Assert.True(result.IsVisible());
		Assert.Equal(2, outs.Count);
		Assert.Equal(new[] { 4, 3 }, shown);
		Assert.InRange(when[0], 39f, 41f);
		Assert.InRange(when[1], 59f, 61f);
		Assert.DoesNotContain(Host(), outs);
		Assert.Equal(2, PlayerManager.Instance().GetEnablePlayerList().Length);
		Assert.InRange(result.mRank.GetCurValue(), 1, 2);
		uint paid = result.mMidPad.mPickUpMoney.GetTargetValue();
		Assert.True(paid >= (uint)Host().GetMoney());
		Assert.Equal(money + paid, WalletManager.Instance().GetCurrMoney());
		NoException();
	}

	/// <summary>A host still last at the first check is the one knocked out: the race ends there, failed,
	/// no car else goes out, and nothing is recorded for the map.</summary>
	[Fact]
	public void AKnockOutHostLastAtTheFirstCheckEndsTheRaceFailed()
	{
		GameHost host = FreeMatch(TestGame.NewPrefsFile(), "mBtnEliminate");
		UipEliminateTips tips = TestGame.Page<UipEliminateTips>();
		for (int i = 0; i < 10 && !tips.IsVisible(); i++) host.Run(1f);
		tips.OnButtonClick(tips.mOKBtn, 0);
		uint money = WalletManager.Instance().GetCurrMoney();
		UipRaceResult result = TestGame.Page<UipRaceResult>();
		for (int k = 0; k < 100 && !result.IsVisible(); k++) host.Run(1f);
		Assert.True(result.IsVisible());
		Assert.InRange(RaceManager.Instance().GetRace().GetCurrentTime(), 39f, 42f);
		Assert.Equal(4, PlayerManager.Instance().GetEnablePlayerList().Length);
		Assert.True(result.mMidPad.mNotFinish.IsVisible());
		Assert.Equal(money + result.mMidPad.mPickUpMoney.GetTargetValue(), WalletManager.Instance().GetCurrMoney());
		Assert.Equal(-1f, QuickMatchManager.Instance().GetBestTime(3, 0));
		NoException();
	}

	/// <summary>Survival from the free match page: the host drives alone against the stage's time;
	/// a host still driving when the time runs out is not finished, gets nothing but what it picked
	/// up and records nothing; laps done in time win and record the best time and the stars.</summary>
	[Fact]
	public void ASurvivalRaceIsLostWhenTheTimeRunsOutAndWonInTime()
	{
		// First run: the accelerator is never held; the time runs out.
		string prefs = TestGame.NewPrefsFile();
		GameHost host = FreeMatch(prefs, "mBtnSurvival");
		Assert.Equal(EGameCtrlMode.Survival, GameCtrlManager.Instance().GetCurMode());
		Assert.Single(PlayerManager.Instance().GetAllPlayerArray());
		CareerChildData ccd = QuickMatchManager.Instance().GetCareer(2).mChildData[0];
		float limit = ccd.mTime[(int)ETimeType.END];
		uint money = WalletManager.Instance().GetCurrMoney();
		UipRaceResult result = TestGame.Page<UipRaceResult>();
		for (int k = 0; k < 300 && !result.IsVisible(); k++) host.Run(1f);
		Assert.True(result.IsVisible());
		Assert.False(Host().GetRaceInfo().IsFinish());
		Assert.Equal(limit, Host().GetRaceInfo().GetTotalFinishTime(), 0);
		Assert.True(result.mMidPad.mNotFinish.IsVisible());
		Assert.Equal(money + (uint)Host().GetMoney(), WalletManager.Instance().GetCurrMoney());
		Assert.Equal(-1f, QuickMatchManager.Instance().GetBestTime(2, 0));
		Assert.Equal(0, QuickMatchManager.Instance().GetStarCount(2, 0));
		NoException();
		TestGame.Quit(host);

		// Second run: driven to the line in time.
		host = FreeMatch(prefs, "mBtnSurvival");
		result = TestGame.Page<UipRaceResult>();
		host.Run(4f);
		Drive(host, limit, until: () => result.IsVisible());
		host.Run(4f);
		Assert.True(result.IsVisible());
		float time = Host().GetRaceInfo().GetTotalFinishTime();
		Assert.InRange(time, 10f, limit);
		Assert.Equal(1, result.mRank.GetCurValue());
		Assert.False(result.mMidPad.mNotFinish.IsVisible());
		Assert.Equal(time, QuickMatchManager.Instance().GetBestTime(2, 0), 2);
		Assert.Equal(3, QuickMatchManager.Instance().GetStarCount(2, 0));
		NoException();
	}

	/// <summary>Free match: the second map stays locked (its challenge offers the unlock-all purchase,
	/// which billing leaves unpaid, and starts no race) until the first map is raced and won; in the
	/// next run the second map is open and its challenge leads to the race.</summary>
	[Fact]
	public void AFreeMatchRacesAnUnlockedMapAndAWinOpensTheNextMap()
	{
		string prefs = TestGame.NewPrefsFile();
		GameHost host = TestGame.StartAtHome(prefs);
		if (Device.Pending != null) host.Type("ok");
		UipHome home = TestGame.Page<UipHome>();
		home.OnButtonClick(home.mExtentRightContainer.mFreeModeBtn, 0);
		host.Run(2f);
		UipFreeMatch fm = TestGame.Page<UipFreeMatch>();
		Assert.True(fm.mRightSelectBtn.IsVisible());
		fm.OnButtonClick(fm.mRightSelectBtn, 0);
		host.Run(1f);
		fm.OnButtonClick(Field<UiBoxButton>(fm, "mBtnChanllenge"), 0);
		host.Run(1f);
		Assert.True(TestGame.Page<UipBuyItems>().IsVisible());
		Assert.False(TestGame.Page<UipRaceReady>().IsVisible());
		Assert.True(QuickMatchManager.Instance().GetCareerChildIsLock(1, 1));
		TestGame.Page<UipBuyItems>().Hide();
		fm.OnButtonClick(fm.mLeftSelectBtn, 0);
		host.Run(1f);
		fm.OnButtonClick(Field<UiBoxButton>(fm, "mBtnChanllenge"), 0);
		host.Run(1f);
		Go(host);
		Assert.Equal(EGameCtrlMode.NormalSpeed, GameCtrlManager.Instance().GetCurMode());
		Assert.Equal(1, LevelManager.Instance().GetCurrentLevel().GetLevelData().GetLevelID());
		UipAgainstSpeedTips tips = TestGame.Page<UipAgainstSpeedTips>();
		for (int i = 0; i < 10 && !tips.IsVisible(); i++) host.Run(1f);
		if (tips.IsVisible()) tips.OnButtonClick(tips.mOKBtn, 0);
		host.Run(4f);
		uint money = WalletManager.Instance().GetCurrMoney();
		UipRaceResult result = TestGame.Page<UipRaceResult>();
		Drive(host, 120f, until: () => result.IsVisible());
		host.Run(4f);
		Assert.True(result.IsVisible());
		int rank = PlayerRankManager.Instance().GetHostPlayerRank();
		Assert.InRange(rank, 1, 3);
		Assert.Equal(rank, result.mRank.GetCurValue());
		Assert.Equal(0u, result.mMidPad.mLvlMoney.GetTargetValue());
		Assert.Equal(money + result.mMidPad.mPickUpMoney.GetTargetValue(), WalletManager.Instance().GetCurrMoney());
		Assert.Equal(Host().GetRaceInfo().GetTotalFinishTime(), QuickMatchManager.Instance().GetBestTime(1, 0), 2);
		Assert.False(QuickMatchManager.Instance().GetCareerChildIsLock(1, 1));
		NoException();
		TestGame.Quit(host);

		host = TestGame.StartAtHome(prefs);
		home = TestGame.Page<UipHome>();
		home.OnButtonClick(home.mExtentRightContainer.mFreeModeBtn, 0);
		host.Run(2f);
		fm = TestGame.Page<UipFreeMatch>();
		fm.OnButtonClick(fm.mRightSelectBtn, 0);
		host.Run(1f);
		fm.OnButtonClick(Field<UiBoxButton>(fm, "mBtnChanllenge"), 0);
		host.Run(1f);
		Assert.False(TestGame.Page<UipBuyItems>().IsVisible());
		Go(host);
		Assert.Equal(2, LevelManager.Instance().GetCurrentLevel().GetLevelData().GetLevelID());
		NoException();
	}

	/// <summary>The chosen career stage's challenge (sub null: a race already starting), the ready
	/// page's go, then driven (or left to crawl) to the result page.</summary>
	static UipRaceResult CareerRace(GameHost host, UipSubCareer sub, bool gas)
	{
		if (sub != null)
		{
			sub.OnButtonClick(sub.mSCRightPad.mBtnChanllenge, 0);
			host.Run(1f);
			UipRaceReady ready = TestGame.Page<UipRaceReady>();
			Assert.True(ready.IsVisible(), Pages());
			ready.OnButtonClick(ready.mGoOnBtn, 0);
		}
		host.Run(5f);
		for (int i = 0; i < 5000 && Shown<UipRaceResult>() == null; i++)
		{
			UipNormalSpeedTips tips = TestGame.Page<UipNormalSpeedTips>();
			if (tips.IsVisible()) tips.OnButtonClick(tips.mOKBtn, 0);
			UipAgainstSpeedTips tips2 = TestGame.Page<UipAgainstSpeedTips>();
			if (tips2.IsVisible()) tips2.OnButtonClick(tips2.mOKBtn, 0);
			// Without gas it crawls: the accelerator held a third of the time.
			if ((gas || i % 3 == 0) && Host() != null && LevelManager.Instance().GetCurrentLevel() != null) Drive(host, 0.2f); else host.Run(0.2f);
		}
		host.Run(4f);
		return Shown<UipRaceResult>();
	}

	/// <summary>Home, garage: the first car bought; career, chapter 1: its stages.</summary>
	static UipSubCareer Chapter(GameHost host, bool buyCar)
	{
		UipHome home = TestGame.Page<UipHome>();
		UipGiftLucky gift = Shown<UipGiftLucky>();
		if (gift != null) gift.OnButtonClick(gift.mCloseBtn, 0);
		if (buyCar)
		{
			home.OnButtonClick(home.mBottomPad.mGarageBtn, 0);
			host.Run(1f);
			UipCarShop shop = TestGame.Page<UipCarShop>();
			shop.OnButtonClick(shop.mRightPad.mBuyBtn, 0);
			shop.OnButtonClick(shop.mBackBtn, 0);
			host.Run(1f);
		}
		home.OnButtonClick(home.mBottomPad.mCareerBtn, 0);
		host.Run(2f);
		UipStory story = TestGame.Page<UipStory>();
		story.OnButtonClick(story.mGoBtn, 0);
		host.Run(1f);
		return TestGame.Page<UipSubCareer>();
	}

	/// <summary>Test drive: stage 1-2 lost in the player's own car offers the configured car; accepted,
	/// the stage restarts with that car, and after it the offer to buy a new car (the car bag, which
	/// billing leaves unpaid) is shown. The test drive is offered once: the next run's loss offers
	/// nothing.</summary>
	[Fact]
	public void ALostStageOffersATestDriveInACarNotOwnedThenTheOfferToBuy()
	{
		string prefs = TestGame.NewPrefsFile();
		GameHost host = TestGame.StartAtHome(prefs);
		if (Device.Pending != null) host.Type("ok");
		UipSubCareer sub = Chapter(host, true);
		UipRaceResult result = CareerRace(host, sub, true);
		Assert.Equal(1, PlayerRankManager.Instance().GetHostPlayerRank());
		Assert.Null(Shown<UipTestDrive>());
		Assert.False(CareerManager.Instance().GetCareerChildIsLock(1, 1));
		result.OnButtonClick(result.mBtnMainMenu, 0);
		host.Run(3f);
		TestGame.Quit(host);

		host = TestGame.StartAtHome(prefs);
		sub = Chapter(host, false);
		sub.OnButtonClick(sub.mRightSelectBtn, 0);
		result = CareerRace(host, sub, false);
		Assert.Equal(4, PlayerRankManager.Instance().GetHostPlayerRank());
		Assert.Equal(GarageManager.Default_Car_ID, Host().GetPlayerCraft().GetNativeData().GetID());
		Assert.False(GarageManager.Instance().IsBuyCar(12003));
		UipTestDrive offer = Shown<UipTestDrive>();
		Assert.NotNull(offer);
		uint money = WalletManager.Instance().GetCurrMoney();

		offer.OnButtonClick(offer.mAcceptBtn, 0);
		result = CareerRace(host, null, true);
		Assert.Equal(12003, Host().GetPlayerCraft().GetNativeData().GetID());
		Assert.NotNull(result);
		Assert.Equal(1, PlayerRankManager.Instance().GetHostPlayerRank());
		Assert.Equal(money + result.mMidPad.mLvlMoney.GetTargetValue() + result.mMidPad.mPickUpMoney.GetTargetValue(), WalletManager.Instance().GetCurrMoney());
		UipBuyNewCar buy = Shown<UipBuyNewCar>();
		Assert.NotNull(buy);
		buy.OnButtonClick(buy.mBuyBtn, 0);
		host.Run(1f);
		Assert.Contains(mLog, l => l.StartsWith("[device] order") && l.EndsWith("not paid"));
		Assert.False(GarageManager.Instance().IsBuyCar(12002));
		Assert.False(GarageManager.Instance().IsBuyCar(12003));
		Assert.False(TestDriveManager.Instance().GetCurrentCanTestDrive());
		NoException();
		TestGame.Quit(host);

		// Next run: the offered car is remembered, so stage 1-2 offers no test drive any more.
		TestGame.Start(prefs);
		Assert.False(TestDriveManager.Instance().CanTestDrive(CareerManager.Instance().GetCareer(1).mChildData[1]));
		Assert.False(TestDriveManager.Instance().CheckRemindTestDrive(CareerManager.Instance().GetCareer(1).mChildData[1]));
	}

	/// <summary>Runs frames, taking some real time, until done (the server's stand-in answers in real time).</summary>
	static void RunUntil(GameHost host, Func<bool> done)
	{
		System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
		while (!done() && watch.ElapsedMilliseconds < 10000)
		{
			host.Run(0.1f);
			System.Threading.Thread.Sleep(10);
		}
		host.Run(0.2f);
	}

	/// <summary>Rank race from the stations page against the server's stand-in (the contest's map, laps
	/// and time limit come from it): the score is the host's base score plus 1000 a whole second under
	/// the limit, shown and uploaded; the rank list then ranks the player first with it.</summary>
	[Fact]
	public void ARankRaceScoresTheTimeUnderTheLimitAndRanksThePlayer()
	{
		using (GameServerProcess server = GameServerProcess.Start(18600))
		{
			NetworkManager.SetGSAddr(null);
			G.GameClient_GS = null;
			GameHost host = TestGame.StartAtHome(TestGame.NewPrefsFile());
			if (Device.Pending != null) host.Type("ok");
			UipHome home = TestGame.Page<UipHome>();
			Chapter(host, true);
			home.ShowStations();
			UipStations stations = TestGame.Page<UipStations>();
			RunUntil(host, () => PlayerRankerManager.Instance().IsGotRankingInfo());
			Assert.Equal("City", stations.mRightPad.mRightTitleTxt.GetText());
			stations.OnButtonClick(stations.mRightPad.mBattleBtn, 0);
			UipRecordUserInfo record = TestGame.Page<UipRecordUserInfo>();
			RunUntil(host, () => record.IsVisible());
			record.mMobileEdit.SetText("13800138000");
			record.OnButtonClick(record.mOKBtn, 0);
			host.Run(1f);
			stations.OnButtonClick(stations.mRightPad.mBattleBtn, 0);
			host.Run(1f);
			UipRaceReady ready = TestGame.Page<UipRaceReady>();
			Assert.True(ready.IsVisible());
			uint money = WalletManager.Instance().GetCurrMoney();
			ready.OnButtonClick(ready.mGoOnBtn, 0);
			host.Run(5f);
			Assert.Equal(EGameCtrlMode.Rank, GameCtrlManager.Instance().GetCurMode());
			Assert.Equal((int)GameServerStandIn.RankMapId, LevelManager.Instance().GetCurrentLevel().GetLevelData().GetLevelID());
			Drive(host, 150f, until: () => Shown<UipRankResult>() != null);
			UipRankResult result = Shown<UipRankResult>();
			Assert.NotNull(result);
			float time = Host().GetRaceInfo().GetTotalFinishTime();
			Assert.Equal((int)GameServerStandIn.RankLaps, Host().GetRaceInfo().GetCurLap());
			int score = Host().GetBaseScore() + ((int)GameServerStandIn.RankTimeLimit - (int)(time * 100)) / 100 * 1000;
			Assert.True(score > Host().GetBaseScore());
			Assert.Equal(score, result.mCurScore.GetCurValue());
			Assert.Equal(0, result.mBestScore.GetCurValue());
			Assert.Equal(money + (uint)result.mMoney.GetCurValue(), WalletManager.Instance().GetCurrMoney());
			RunUntil(host, () => server.Lines().Contains("top list: 1 players, rank 1"));
			Assert.Contains("score " + score + " from " + PlayerRankerManager.Instance().GetPlayerName() + " 13800138000", server.Lines());
			Assert.Equal((uint)score, PlayerRankerManager.Instance().GetBestScore());
			NoException();
		}
	}

	/// <summary>Raid from the home page's raid button, with the server's stand-in: the page shows the raid
	/// the server runs (map, car); Go leads to the ready page, whose Go asks the server to start the
	/// raid and, granted, runs it as a gold run: the host alone until the 60 s allowed are up, then the
	/// gold result, which pays the coins picked up, and its main menu button back to the raid page.
	/// Each raid started is counted and kept.</summary>
	[Fact]
	public void ARaidStartedFromItsPageRunsTheServersGoldRunToItsTime()
	{
		using (GameServerProcess server = GameServerProcess.Start(18600))
		{
			NetworkManager.SetGSAddr(null);
			G.GameClient_GS = null;
			string prefs = TestGame.NewPrefsFile();
			GameHost host = TestGame.StartAtHome(prefs);
			if (Device.Pending != null) host.Type("ok");
			UipHome home = TestGame.Page<UipHome>();
			Chapter(host, true);
			home.OnButtonClick(home.mBottomPad.mRaidBtn, 0);
			UipRaid raid = TestGame.Page<UipRaid>();
			RunUntil(host, () => RaidManager.Instance().GetMapId() != 0);
			Assert.True(raid.IsVisible());
			Assert.Equal((int)GameServerStandIn.RaidMapId, RaidManager.Instance().GetMapId());
			Assert.Equal(CraftDataManager.Instance().GetData((int)GameServerStandIn.RaidCarId).GetDisplayName(), raid.mCarNameTxt.GetText());
			Assert.Equal("Harbor", raid.mMapName.GetText());
			// The raid's car, not owned: the offer to buy it, named.
			host.Type("click UipRaid mCarBtn");
			Assert.Contains(raid.mCarNameTxt.GetText(), TestGame.Page<UipSystemDialog>().mText.GetText());
			host.Type("click UipSystemDialog mCancelButton");
			host.Type("click UipRaid mGoOnBtn");
			host.Run(1f);
			UipRaceReady ready = TestGame.Page<UipRaceReady>();
			Assert.True(ready.IsVisible());
			Assert.Equal("Raid", ready.mRRRightPad.mTitle.GetText());
			uint money = WalletManager.Instance().GetCurrMoney();
			ready.OnButtonClick(ready.mGoOnBtn, 0);
			RunUntil(host, () => GameCtrlManager.Instance().GetCurMode() != EGameCtrlMode.NotPlaying);
			Assert.Contains("raid start", server.Lines());
			Assert.Equal(EGameCtrlMode.Gold, GameCtrlManager.Instance().GetCurMode());
			Assert.Equal(1u, RaidManager.Instance().GetTotalRaidPlayCount());
			host.Run(5f);
			Assert.Equal((int)GameServerStandIn.RaidMapId, LevelManager.Instance().GetCurrentLevel().GetLevelData().GetLevelID());
			Assert.Single(PlayerManager.Instance().GetAllPlayerArray());
			// Three coins met on the way (the stand-in's physics meets none by itself).
			CraftBase craft = Host().GetPlayerCraft();
			GameObject car = new GameObject("collider");
			car.transform.parent = craft.GetNativeObj().transform;
			craft.GetNativeObj().AddComponent<CraftBehaviour>().Initialize(craft);
			for (int i = 0; i < 3; i++)
			{
				GameObject coin = new GameObject("TMoney");
				coin.AddComponent<TagObjectBehaviour>().Initialize(TagObjectManager.Instance().GetTagObject("TMoney"));
				coin.GetComponent<TagObjectBehaviour>().OnTriggerEnter(car.AddComponent<BoxCollider>());
			}
			Drive(host, 90f, until: () => Shown<UipGoldResult>() != null);
			host.Run(4f);
			UipGoldResult result = Shown<UipGoldResult>();
			Assert.NotNull(result);
			Assert.Null(Shown<UipRaceResult>());
			Assert.Equal(60f, Host().GetRaceInfo().GetTotalFinishTime(), 0);
			// The coins picked up are paid 10 each (the host is not in the raid car, which doubles them).
			Assert.NotEqual(RaidManager.Instance().GetCarId(), GarageManager.Instance().GetSelectedCarId());
			Assert.Equal(30u, result.mMidPad.mPickUpMoney.GetTargetValue());
			Assert.Equal(money + 30u, WalletManager.Instance().GetCurrMoney());
			// The win shows its rank, not the loss's "not finished".
			Assert.True(result.mRankText.IsVisible());
			Assert.False(result.mMidPad.mNotFinish.IsVisible());
			result.OnButtonClick(result.mBtnMainMenu, 0);
			host.Run(3f);
			Assert.True(Shown<UipRaid>() != null, Pages());
			NoException();
			TestGame.Quit(host);
			TestGame.Start(prefs);
			Assert.Equal(1u, RaidManager.Instance().GetTotalRaidPlayCount());
		}
	}

	/// <summary>A fresh first run: Start begins the tutorial race; each lesson stops the race until
	/// its input (a tap on the steering hint, then the nitro, missile, shadow and shield buttons);
	/// the race is driven to the line; the result's talk leads to Main Menu, the menus' talks to the
	/// garage, where the selected car is bought, and to the first career race, whose start ends the
	/// first run; the next run goes straight home.</summary>
	[Fact]
	public void ATutorialRaceOnTheFirstRunWaitsForEachLessonsInputAndIsNotOfferedAgain()
	{
		string prefs = TestGame.NewPrefsFile();
		GameHost host = TestGame.Start(prefs, false);
		UipFirstMain first = TestGame.Page<UipFirstMain>();
		first.OnButtonClick(first.mStartBtn, 0);
		TutorialMaskManager tm = TutorialMaskManager.Instance();
		for (int i = 0; i < 20 && tm.GetCurrStep() < 5; i++)
		{
			UipNormalSpeedTips tips = TestGame.Page<UipNormalSpeedTips>();
			if (tips.IsVisible()) tips.OnButtonClick(tips.mOKBtn, 0);
			host.Run(1f);
		}
		Assert.Equal(EGameCtrlMode.Tutorial, GameCtrlManager.Instance().GetCurMode());
		UipInRace inRace = TestGame.Page<UipInRace>();
		Assert.Equal(5, tm.GetCurrStep());
		Assert.True(tm.GetUipTutorialMask().IsVisible());
		Assert.Equal(0f, Time.timeScale);
		host.Type("hold UpArrow");
		host.Run(1f);
		Assert.Equal(5, tm.GetCurrStep());
		host.Type("tap 480 288");
		host.Run(0.1f);
		Assert.Equal(1f, Time.timeScale);
		foreach (UiControl button in new UiControl[] { inRace.mAccBtn, inRace.mAttackBtn, inRace.mShadowBtn, inRace.mShieldBtn })
		{
			int step = tm.GetCurrStep();
			for (int i = 0; i < 10 && tm.GetCurrStep() == step; i++) host.Run(0.5f);
			Assert.Equal(step + 1, tm.GetCurrStep());
			Assert.True(tm.GetUipTutorialMask().IsVisible());
			Assert.Equal(0f, Time.timeScale);
			host.Run(1f);
			Assert.Equal(step + 1, tm.GetCurrStep());
			inRace.OnTouchCtrlDown(button);
			inRace.OnTouchCtrlUp(button);
			host.Run(0.1f);
			// With none of the prop owned, the game offers to buy it: refused, the race resumes.
			UipBuyItems buy = TestGame.Page<UipBuyItems>();
			if (buy.IsVisible()) buy.OnButtonClick(buy.mCancelButton, 0);
			host.Run(0.1f);
			UipGamePause pause = TestGame.Page<UipGamePause>();
			if (pause.IsVisible()) pause.OnButtonClick(pause.mResumeBtn, 0);
			host.Run(0.5f);
			Assert.False(tm.GetUipTutorialMask().IsVisible());
			Assert.Equal(1f, Time.timeScale);
		}
		Drive(host, 150f);
		host.Run(5f);
		UipRaceResult result = TestGame.Page<UipRaceResult>();
		Assert.True(result.IsVisible());
		Assert.Equal(10, tm.GetCurrStep());
		Talk(host, 11);
		result.OnButtonClick(result.mBtnMainMenu, 0);
		host.Run(3f);
		Assert.Equal(12, tm.GetCurrStep());
		Assert.Equal(EGameCtrlMode.NotPlaying, GameCtrlManager.Instance().GetCurMode());

		// The first run goes on through the menus the talks point to; starting the career race
		// (step 27) ends it and saves the flag.
		first = TestGame.Page<UipFirstMain>();
		first.OnButtonClick(first.mStartBtn, 0);
		host.Run(1f);
		UipDaySignIn day = TestGame.Page<UipDaySignIn>();
		day.OnButtonClick(day.mSignIn, 0);	// the day's sign-in page, on the way home
		host.Run(1f);
		UipHome home = TestGame.Page<UipHome>();
		Assert.True(home.IsVisible());
		Talk(host, 13);
		home.OnButtonClick(home.mBottomPad.mGarageBtn, 0);
		host.Run(1f);
		Assert.Equal(14, tm.GetCurrStep());
		// The garage points at the buy button while the selected car is not owned, then at Back.
		UipCarShop shop = TestGame.Page<UipCarShop>();
		Assert.True(tm.GetUipTutorialMask().ContainGuestControl(shop.mRightPad.mBuyBtn));
		host.Type("click UipCarShop mRightPad.mBuyBtn");
		Assert.True(GarageManager.Instance().IsSelectedCarBuy());
		Assert.True(tm.GetUipTutorialMask().ContainGuestControl(shop.mBackBtn));
		shop.OnButtonClick(shop.mBackBtn, 0);
		host.Run(1f);
		Talk(host, 19);
		home.OnButtonClick(home.mBottomPad.mCareerBtn, 0);
		host.Run(2f);
		Talk(host, 21);
		UipStory story = TestGame.Page<UipStory>();
		story.OnButtonClick(story.mGoBtn, 0);
		host.Run(2f);
		Talk(host, 23);
		UipSubCareer sub = TestGame.Page<UipSubCareer>();
		sub.OnButtonClick(sub.mSCRightPad.mBtnChanllenge, 0);
		host.Run(1f);
		Talk(host, 25);
		Talk(host, 26);
		Assert.True(PlayerInfoManager.Instance().GetIsFirstInGame());
		UipRaceReady ready = TestGame.Page<UipRaceReady>();
		ready.OnButtonClick(Field<UiButton>(ready, "mGoOnBtn"), 0);
		Assert.Equal(27, tm.GetCurrStep());
		Assert.False(PlayerInfoManager.Instance().GetIsFirstInGame());
		host.Run(3f);
		Assert.NotEqual(EGameCtrlMode.NotPlaying, GameCtrlManager.Instance().GetCurMode());
		NoException();
		TestGame.Quit(host);

		// Next run: Start goes home, no tutorial race.
		host = TestGame.Start(prefs, false);
		first = TestGame.Page<UipFirstMain>();
		first.OnButtonClick(first.mStartBtn, 0);
		host.Run(1f);
		Assert.True(TestGame.Page<UipHome>().IsVisible());
		Assert.Equal(EGameCtrlMode.NotPlaying, GameCtrlManager.Instance().GetCurMode());
		Assert.Equal(0, TutorialMaskManager.Instance().GetCurrStep());
	}

	/// <summary>Closes the guide's talk as a player does (a tap shows all of it, the next closes
	/// it): the tutorial moves on to the given step.</summary>
	static void Talk(GameHost host, int next)
	{
		UipTutorial talk = TestGame.Page<UipTutorial>();
		Assert.True(talk.IsVisible());
		talk.OnButtonClick(talk.mInvisibleBtn, 0);
		if (talk.IsVisible()) talk.OnButtonClick(talk.mInvisibleBtn, 0);
		host.Run(0.5f);
		Assert.Equal(next, TutorialMaskManager.Instance().GetCurrStep());
	}
}
