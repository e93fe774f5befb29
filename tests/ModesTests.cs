// owner: modes
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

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

	static T Field<T>(object o, string name)
	{
		for (Type t = o.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (f != null) return (T)f.GetValue(o);
		}
		throw new MissingFieldException(name);
	}
	internal static Player Host() { return PlayerManager.Instance().GetHostPlayer(); }

	/// <summary>On the race-ready page: buys the selected car from the shop it sends to when it is
	/// not owned, then Go; closes the first-race tips once they are up.</summary>
	static void Go(GameHost host)
	{
		UipRaceReady ready = TestGame.Page<UipRaceReady>();
		Assert.True(ready.IsVisible());
		if (!GarageManager.Instance().IsSelectedCarBuy())
		{
			ready.OnButtonClick(Field<UiButton>(ready, "mGoOnBtn"), 0);
			UipSystemDialog dialog = (UipSystemDialog)Array.Find(UnityEngine.Object.FindObjectsOfType(typeof(UipSystemDialog)), o => ((UipSystemDialog)o).IsVisible());
			dialog.OnButtonClick(dialog.mOKButton, 0);
			host.Run(1f);
			UipCarShop shop = TestGame.Page<UipCarShop>();
			shop.OnButtonClick(shop.mRightPad.mBuyBtn, 0);
			host.Run(1f);
			shop.OnButtonClick(shop.mBackBtn, 0);
			host.Run(1f);
		}
		ready.OnButtonClick(Field<UiButton>(ready, "mGoOnBtn"), 0);
		host.Run(3f);
	}

	/// <summary>Holds the accelerator and steers toward the checkpoint after the host's last one.</summary>
	internal static void Drive(GameHost host, float seconds, Func<bool> until = null)
	{
		host.Type("hold UpArrow");
		for (float t = 0; t < seconds && Host() != null && (until == null || !until()); t += GameHost.FrameStep)
		{
			Player p = Host();
			CheckPoint[] cps = LevelManager.Instance().GetCurrentLevel().GetCheckpointList();
			int next = (p.GetRaceInfo().GetCurCheckPointID() + 1) % cps.Length;
			Vector3 to = cps[next].GetPoint() - p.GetPosition();
			if (to.magnitude < 25f) to = cps[(next + 1) % cps.Length].GetPoint() - p.GetPosition();
			float side = Vector3.Cross(p.GetRotation() * Vector3.forward, to.normalized).y;
			host.Type((side > 0.05f ? "hold" : "release") + " RightArrow");
			host.Type((side < -0.05f ? "hold" : "release") + " LeftArrow");
			host.Run(GameHost.FrameStep);
		}
		foreach (string k in new[] { "UpArrow", "LeftArrow", "RightArrow" }) host.Type("release " + k);
	}

	/// <summary>The page of that type shown now (pages of a scene left behind are not counted).</summary>
	internal static T Shown<T>() where T : UiPage
	{
		return (T)Array.Find(UnityEngine.Object.FindObjectsOfType(typeof(T)), o => ((T)o).IsVisible());
	}

	internal static string Pages()
	{
		List<string> l = new List<string>();
		foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(UiPage))) if (((UiPage)o).IsVisible()) l.Add(o.GetType().Name);
		return string.Join(",", l);
	}

	/// <summary>Home, the free match page, the given mode's button (null: the page's first mode),
	/// the first map's challenge, the ready page's Go.</summary>
	internal static GameHost FreeMatch(string prefs, string modeBtn)
	{
		GameHost host = TestGame.StartAtHome(prefs);
		if (Device.Pending != null) host.Type("ok");
		UipHome home = TestGame.Page<UipHome>();
		home.OnButtonClick(home.mExtentRightContainer.mFreeModeBtn, 0);
		host.Run(2f);
		UipFreeMatch fm = TestGame.Page<UipFreeMatch>();
		Assert.True(fm.IsVisible());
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

	/// <summary>Survival from the free match page: the host drives alone against the stage's time;
	/// laps done in time win and record the best time, a host still driving when the time runs out
	/// is not finished and gets nothing but what it picked up.</summary>
	[Fact]
	public void ASurvivalRaceIsWonInTimeAndLostWhenTheTimeRunsOut()
	{
		string prefs = TestGame.NewPrefsFile();
		GameHost host = FreeMatch(prefs, "mBtnSurvival");
		Assert.Equal(EGameCtrlMode.Survival, GameCtrlManager.Instance().GetCurMode());
		Assert.Single(PlayerManager.Instance().GetAllPlayerArray());
		CareerChildData ccd = QuickMatchManager.Instance().GetCareer(2).mChildData[0];
		float limit = ccd.mTime[(int)ETimeType.END];
		UipRaceResult result = TestGame.Page<UipRaceResult>();
		host.Run(4f);
		Drive(host, limit, () => result.IsVisible());
		host.Run(4f);
		Assert.True(result.IsVisible());
		float time = Host().GetRaceInfo().GetTotalFinishTime();
		Assert.InRange(time, 10f, limit);
		Assert.Equal(1, result.mRank.GetCurValue());
		Assert.False(result.mMidPad.mNotFinish.IsVisible());
		Assert.Equal(time, QuickMatchManager.Instance().GetBestTime(2, 0), 2);
		Assert.Equal(3, QuickMatchManager.Instance().GetStarCount(2, 0));
		NoException();
		TestGame.Quit(host);

		// Second run: the accelerator is never held; the time runs out.
		host = FreeMatch(prefs, "mBtnSurvival");
		uint money = WalletManager.Instance().GetCurrMoney();
		result = TestGame.Page<UipRaceResult>();
		for (int k = 0; k < 300 && !result.IsVisible(); k++) host.Run(1f);
		Assert.True(result.IsVisible());
		Assert.False(Host().GetRaceInfo().IsFinish());
		Assert.Equal(limit, Host().GetRaceInfo().GetTotalFinishTime(), 0);
		Assert.True(result.mMidPad.mNotFinish.IsVisible());
		Assert.Equal(money + (uint)Host().GetMoney(), WalletManager.Instance().GetCurrMoney());
		Assert.Equal(time, QuickMatchManager.Instance().GetBestTime(2, 0), 2);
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
		Drive(host, 120f, () => result.IsVisible());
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
	internal static UipRaceResult CareerRace(GameHost host, UipSubCareer sub, bool gas)
	{
		if (sub != null)
		{
			sub.OnButtonClick(sub.mSCRightPad.mBtnChanllenge, 0);
			host.Run(1f);
			UipRaceReady ready = TestGame.Page<UipRaceReady>();
			Assert.True(ready.IsVisible());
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
}
public class ModesScratch : IDisposable
{
	readonly List<string> mLog = new List<string>();
	readonly Action<string> mOldLog = EngineHost.Log;
	public ModesScratch() { EngineHost.Log = s => mLog.Add(s); }
	public void Dispose() { EngineHost.Log = mOldLog; System.IO.File.WriteAllLines("/tmp/modes/log.txt", mLog); }

	[Fact]
	public void Scratch()
	{
		GameHost host = TestGame.StartAtHome(TestGame.NewPrefsFile());
		UipHome home = TestGame.Page<UipHome>();
		home.OnButtonClick(home.mBottomPad.mGarageBtn, 0);
		host.Run(1f);
		UipCarShop shop = TestGame.Page<UipCarShop>();
		shop.OnButtonClick(shop.mRightPad.mBuyBtn, 0);
		shop.OnButtonClick(shop.mBackBtn, 0);
		host.Run(1f);
		home.OnButtonClick(home.mBottomPad.mCareerBtn, 0);
		host.Run(2f);
		UipStory story = TestGame.Page<UipStory>();
		story.OnButtonClick(story.mGoBtn, 0);
		host.Run(1f);
		UipSubCareer sub = TestGame.Page<UipSubCareer>();
		UipRaceResult result = ModesTests.CareerRace(host, sub, true);
		mLog.Add("PAGES " + ModesTests.Pages() + " rank " + PlayerRankManager.Instance().GetHostPlayerRank());
		result.OnButtonClick(result.mBtnMainMenu, 0);
		host.Run(3f);
		mLog.Add("PAGES " + ModesTests.Pages());
		for (int i = 0; i < 4 && !home.IsVisible(); i++)
		{
			foreach (UiPage page in new UiPage[] { TestGame.Page<UipRaceReady>(), TestGame.Page<UipSubCareer>(), TestGame.Page<UipStory>() })
				if (page.IsVisible()) page.Hide();
			Singleton<UiManager>.Instance().PopPrePage();
			host.Run(0.5f);
		}
		home.OnButtonClick(home.mBottomPad.mCareerBtn, 0);
		host.Run(2f);
		story = TestGame.Page<UipStory>();
		story.OnButtonClick(story.mGoBtn, 0);
		host.Run(1f);
		sub = TestGame.Page<UipSubCareer>();
		mLog.Add("PAGES " + ModesTests.Pages());
		sub.OnButtonClick(sub.mRightSelectBtn, 0);
		result = ModesTests.CareerRace(host, sub, false);
		mLog.Add("PAGES " + ModesTests.Pages() + " rank " + PlayerRankManager.Instance().GetHostPlayerRank() + " car " + ModesTests.Host().GetPlayerCraft().GetType());
		UipTestDrive td = ModesTests.Shown<UipTestDrive>();
		td.OnButtonClick(td.mAcceptBtn, 0);
		host.Run(5f);
		mLog.Add("PAGES " + ModesTests.Pages() + " mode " + GameCtrlManager.Instance().GetCurMode());
		result = ModesTests.CareerRace(host, null, true);
		mLog.Add("PAGES " + ModesTests.Pages() + " rank " + PlayerRankManager.Instance().GetHostPlayerRank() + " pending " + Device.Pending);
	}
}
