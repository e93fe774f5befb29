/*
 * Drives the start-of-day rewards through the game's own pages and managers, then checks gold,
 * gems and prop counts after each step. Each test starts on a fresh prefs file. Where another day
 * is needed, the test rewrites saved settings such as "MouthSignDay", "Days", "SIGIN" or
 * "CheckIn_LastEnterGameTime", then quits and restarts on the same file so the new game sees them.
 * The helpers reach the monthly page through the home button, show the daily page directly, format
 * day offsets and total the props. Every click is followed by host.Run, so the pages have updated
 * before anything is asserted.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The jobs that come up at the start of a day: the monthly sign-in (home page button), the daily
/// sign-in page and the check-in reward. Other days come from the saved dates, moved through the
/// game's own settings API, never from the clock.
/// </summary>
public class SignInTests
{
	/// <summary>
	/// Goes through the home page's sign-in button as a player would, so the home page must be
	/// showing; half a second of game time passes before the page is fetched.
	/// </summary>
	static UipMouthSignIn OpenMonthly(GameHost host)
	{
		UipHome home = TestGame.Page<UipHome>();
		home.OnButtonClick(home.mExtentRightContainer.mSignIn, 0);
		host.Run(0.5f);
		return TestGame.Page<UipMouthSignIn>();
	}

	/// <summary>
	/// Fetches the daily page from the UI manager and shows it directly, because the tests need it
	/// outside its usual route on the way home.
	/// </summary>
	static UipDaySignIn ShowDaily(GameHost host)
	{
		UipDaySignIn day = (UipDaySignIn)Singleton<UiManager>.Instance().GetUiPage(typeof(UipDaySignIn));
		day.Show();
		host.Run(0.5f);
		return day;
	}

	/// <summary>
	/// Uses the "d" short date pattern, the same form the tests write into the saved sign-in days;
	/// Day(-1) is yesterday.
	/// </summary>
	static string Day(int offset)
	{
		return DateTime.Now.AddDays(offset).ToString("d");
	}

	/// <summary>
	/// Adds up the counts of prop ids 1 through 4, so a reward of several props is checked as one
	/// total.
	/// </summary>
	static int Props()
	{
		int n = 0;
		for (int id = 1; id <= 4; id++)
			n += PlayerInfoManager.Instance().GetPropCount(id);
		return n;
	}

	[Fact]
	public void TodaysSignInsArePaidOnceAndOfferedAgainWhenTheSavedDayIsMovedBack()
	{
		string prefs = TestGame.NewPrefsFile();
		GameHost host = TestGame.StartAtHome(prefs);
		WalletManager wallet = WalletManager.Instance();
		uint money = wallet.GetCurrMoney();

		List<string> log = new List<string>();
		Action<string> oldLog = EngineHost.Log;
		// Wraps the engine log so the lines written while the monthly page opens are captured and
		// still passed on; the old handler is restored right after, so later output is not
		// collected.
		EngineHost.Log = l => { log.Add(l); oldLog(l); };
		UipMouthSignIn month = OpenMonthly(host);
		EngineHost.Log = oldLog;
		Assert.True(month.IsVisible());
		// The fragment pad: none held of the fragment car's price.
		Assert.DoesNotContain(log, l => l.Contains("GetCarFragmentCnt Error"));
		// The expected bar text is "0  /  " followed by the price of the fragment car taken from
		// the craft data, with two spaces on each side of the slash.
		int carPrice = Singleton<CraftDataManager>.Instance().GetData(FragmentManager.Instance().GetTotalFragmentCarID()).mCarPrice;
		Assert.Equal("0  /  " + carPrice, month.mLeftPad.mLeftBottomBarFont.GetText());
		// One cell per day of the current month, for example 30 cells in a 30-day month.
		Assert.Equal(DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month), month.mSignInItem.Length);
		// On a fresh save the selectable cell is cell 0; the second test shows the selection
		// following the saved monthly count, not the date.
		Assert.True(month.mSignInItem[0].mSelImg.IsVisible());
		host.Type("click UipMouthSignIn mSignInItem[0].mSignInBtn");
		host.Run(0.5f);
		// The first monthly reward on an unpaid save is 10000 gold. The reward page shows it as
		// "1"; the doubled 20000 in the next test shows as "2".
		Assert.Equal(money + 10000, wallet.GetCurrMoney());
		Assert.Equal(1, MouthSignInManager.Instance().GetMouthSignCnt());
		Assert.True(month.mSignInItem[0].mAwardMask.IsVisible());
		// Skipped on the 31st, where Day + 1 would be 32; otherwise today counts as one signed day
		// in the range.
		if (DateTime.Now.Day < 31)
			Assert.Equal(1, MouthSignInManager.Instance().GetSignDaysBetween(DateTime.Now.Day, DateTime.Now.Day + 1));
		UipSignInReward reward = TestGame.Page<UipSignInReward>();
		Assert.True(reward.IsVisible());
		Assert.Equal("1", reward.mCountLbl.GetText());
		Assert.Equal("Gold", reward.mItemIcon.GetTexture().name);

		// The next cell, tapped the same day, is refused.
		month.OnButtonClick(month.mSignInItem[1].mSignInBtn, 0);
		host.Run(0.5f);
		Assert.Equal(money + 10000, wallet.GetCurrMoney());
		Assert.Equal(1, MouthSignInManager.Instance().GetMouthSignCnt());
		// After the refusal the selection mark does not move on to cell 1.
		Assert.False(month.mSignInItem[1].mSelImg.IsVisible());

		// OK on the reward ends the sign-in: back on the home page.
		reward.OnButtonClick(reward.mOKBtn, 0);
		host.Run(0.5f);
		Assert.False(reward.IsVisible());
		Assert.False(month.IsVisible());
		Assert.True(TestGame.Page<UipHome>().IsVisible());

		// The daily sign-in was on the way home (day one of a series); shown again today, it pays
		// nothing more.
		Assert.Equal(1, SignInManager.Instance().GetSeries());
		Assert.True(SignInManager.Instance().IsTodaySignin());
		int props = Props();
		UipDaySignIn day = ShowDaily(host);
		day.OnButtonClick(day.mSignIn, 0);
		host.Run(0.5f);
		Assert.Equal(money + 10000, wallet.GetCurrMoney());
		Assert.Equal(props, Props());
		Assert.Equal(1, SignInManager.Instance().GetSeries());

		// Move the saved sign-in days back one day; the next run offers both again, the daily one
		// on the way home (day two: 11000).
		PlayerSettingsManager.Instance().SetString("MouthSignDay", Day(-1));
		PlayerSettingsManager.Instance().SetString("Days", Day(-1));
		TestGame.Quit(host);

		host = TestGame.StartAtHome(prefs);
		wallet = WalletManager.Instance();
		Assert.Equal(2, SignInManager.Instance().GetSeries());
		// The restart alone pays the daily day-two 11000, before any page is touched; the first
		// run's 10000 is still there.
		Assert.Equal(money + 10000 + 11000, wallet.GetCurrMoney());
		// cnt is the cell expected next: 1 when yesterday falls in this month, and 0 on the first
		// of a month, where the count after signing is still expected to be 1.
		bool sameMonth = DateTime.Now.AddDays(-1).Month == DateTime.Now.Month;
		int cnt = sameMonth ? 1 : 0;
		Assert.Equal(1, MouthSignInManager.Instance().GetMouthSignCnt());
		month = OpenMonthly(host);
		Assert.True(month.mSignInItem[cnt].mSelImg.IsVisible());
		month.OnButtonClick(month.mSignInItem[cnt].mSignInBtn, 0);
		host.Run(0.5f);
		// Cell cnt pays the same 10000 as cell 0 did.
		Assert.Equal(money + 10000 + 11000 + 10000, wallet.GetCurrMoney());
		Assert.Equal(cnt + 1, MouthSignInManager.Instance().GetMouthSignCnt());
	}
	/// <summary>
	/// Returns a date inside this month that is not today: tomorrow on the 1st, otherwise
	/// yesterday. The monthly sign-in then neither starts a new month nor counts as done today.
	/// </summary>
	static string OtherDayThisMonth()
	{
		return Day(DateTime.Now.Day == 1 ? 1 : -1);
	}

	[Fact]
	public void MonthlyRewardDoublesForAPayingPlayerButNotGemsAndANewMonthStartsOver()
	{
		string prefs = TestGame.NewPrefsFile();
		GameHost host = TestGame.StartAtHome(prefs);
		UipTopBar bar = TestGame.Page<UipTopBar>();
		bar.OnButtonClick(bar.mAddMoneyBtn, 0);
		host.Run(0.5f);
		UipRecharge recharge = TestGame.Page<UipRecharge>();
		// Lets the device's billing answer the next order as paid, which makes this a paying
		// player; CanFristPurchase turning false confirms that the order went through.
		Device.PayNextOrderForTest();
		recharge.OnButtonClick(recharge.mBuyCoinItemList[0].mRechargeBtn, 0);
		host.Run(2f);
		Assert.False(WalletManager.Instance().CanFristPurchase());
		recharge.Hide();

		uint money = WalletManager.Instance().GetCurrMoney();
		UipMouthSignIn month = OpenMonthly(host);
		host.Type("click UipMouthSignIn mSignInItem[0].mSignInBtn");
		host.Run(0.5f);
		// Twice the 10000 of an unpaid save, and the reward page shows "2".
		Assert.Equal(money + 20000, WalletManager.Instance().GetCurrMoney());
		Assert.Equal("2", TestGame.Page<UipSignInReward>().mCountLbl.GetText());

		// Day five of the table pays 5 gems, which are never doubled.
		PlayerSettingsManager.Instance().SetInt("MouthSignCnt", 4);
		PlayerSettingsManager.Instance().SetString("MouthSignDay", OtherDayThisMonth());
		TestGame.Quit(host);
		host = TestGame.StartAtHome(prefs);
		money = WalletManager.Instance().GetCurrMoney();
		uint gems = WalletManager.Instance().GetCurrentGem();
		month = OpenMonthly(host);
		Assert.True(month.mSignInItem[4].mSelImg.IsVisible());
		Assert.True(month.mSignInItem[3].mAwardMask.IsVisible());
		month.OnButtonClick(month.mSignInItem[4].mSignInBtn, 0);
		host.Run(0.5f);
		Assert.Equal(gems + 5, WalletManager.Instance().GetCurrentGem());
		Assert.Equal(money, WalletManager.Instance().GetCurrMoney());
		Assert.Equal(5, MouthSignInManager.Instance().GetMouthSignCnt());

		// Last signed in a month ago: the count and the marked days start over.
		PlayerSettingsManager.Instance().SetString("MouthSignDay", DateTime.Now.AddMonths(-1).ToString("d"));
		TestGame.Quit(host);
		host = TestGame.StartAtHome(prefs);
		money = WalletManager.Instance().GetCurrMoney();
		month = OpenMonthly(host);
		Assert.Equal(0, MouthSignInManager.Instance().GetMouthSignCnt());
		// The range 1 to 31 covers the whole month, so no day is left marked.
		Assert.Equal(0, MouthSignInManager.Instance().GetSignDaysBetween(1, 31));
		Assert.False(month.mSignInItem[0].mAwardMask.IsVisible());
		Assert.True(month.mSignInItem[0].mSelImg.IsVisible());
		host.Type("click UipMouthSignIn mSignInItem[0].mSignInBtn");
		host.Run(0.5f);
		// Still doubled after the month starts over, because the paid state is kept.
		Assert.Equal(money + 20000, WalletManager.Instance().GetCurrMoney());
		Assert.Equal(1, MouthSignInManager.Instance().GetMouthSignCnt());
	}

	/// <summary>
	/// Each row sets a saved series and a last sign-in day, then signs in. Series 4 from yesterday
	/// becomes 5 and pays 20000 with 10 props. Series 7 becomes 8 but still pays 20000, the
	/// day-five amount. Series 3 from two days ago restarts at 1 and pays 8000 with 2 props.
	/// </summary>
	[Fact]
	public void DailySeriesGrowsDayByDayPaysAtMostDayFiveAndBreaksAfterAMissedDay()
	{
		GameHost host = TestGame.StartAtHome(TestGame.NewPrefsFile());
		WalletManager wallet = WalletManager.Instance();
		PlayerSettingsManager settings = PlayerSettingsManager.Instance();
		int[] savedSeries = { 4, 7, 3 };
		int[] daysAgo = { 1, 1, 2 };
		int[] series = { 5, 8, 1 };
		int[] paid = { 20000, 20000, 8000 };
		for (int i = 0; i < savedSeries.Length; i++)
		{
			settings.SetInt("SIGIN", savedSeries[i]);
			settings.SetString("Days", Day(-daysAgo[i]));
			uint money = wallet.GetCurrMoney();
			int props = Props();
			UipDaySignIn day = ShowDaily(host);
			day.OnButtonClick(day.mSignIn, 0);
			host.Run(0.5f);
			Assert.Equal(series[i], SignInManager.Instance().GetSeries());
			Assert.Equal(money + (uint)paid[i], wallet.GetCurrMoney());
			// The prop gain is keyed on the gold paid, since only these two payouts happen here:
			// 8000 comes with 2 props, 20000 with 10.
			Assert.Equal(props + (paid[i] == 8000 ? 2 : 10), Props());
			Assert.True(SignInManager.Instance().IsTodaySignin());
		}
	}

	[Fact]
	public void CheckInRewardComesAnHourAfterTheLastOneAndNotFromAFutureTime()
	{
		string prefs = TestGame.NewPrefsFile();
		GameHost host = TestGame.StartAtHome(prefs);
		int props = Props();
		// Two claims right after entering pay nothing, because no hour has passed since the entry
		// time saved at startup.
		FirstManager.Instance().GetRecheckInReward();
		FirstManager.Instance().GetRecheckInReward();
		Assert.Equal(props, Props());
		uint entered = PlayerSettingsManager.Instance().GetUInt("CheckIn_LastEnterGameTime");
		// The entry time is saved in seconds from TimeHelper's origin and must be within a minute
		// of now.
		Assert.True(Math.Abs(TimeHelper.GetTotalSecondsFromOrg() - (long)entered) < 60);

		// The next entry, an hour later, pays the check-in reward once.
		PlayerSettingsManager.Instance().SetUInt("CheckIn_LastEnterGameTime", entered - 3600);
		props = Props();
		TestGame.Quit(host);
		host = TestGame.StartAtHome(prefs);
		// The reward size varies between 2 and 4 props, so the dialog text is checked against
		// whatever was actually received.
		int got = Props() - props;
		Assert.InRange(got, 2, 4);
		// Picks the visible system dialog from all the loaded ones.
		UipSystemDialog dialog = (UipSystemDialog)Array.Find(UnityEngine.Object.FindObjectsOfType(typeof(UipSystemDialog)), d => ((UipSystemDialog)d).IsVisible());
		Assert.Equal("Check-in Reward", dialog.mTitle.GetText());
		Assert.StartsWith("Welcome back! You receive " + got + " ", dialog.mText.GetText());
		// A further claim in the same session adds nothing.
		FirstManager.Instance().GetRecheckInReward();
		Assert.Equal(props + got, Props());

		// A saved time ahead of the clock is taken back to now: no reward for it.
		PlayerSettingsManager.Instance().SetUInt("CheckIn_LastEnterGameTime", (uint)TimeHelper.GetTotalSecondsFromOrg() + 100000);
		props = Props();
		TestGame.Quit(host);
		host = TestGame.StartAtHome(prefs);
		Assert.Equal(props, Props());
		// The saved time is brought back to no later than now.
		Assert.True(PlayerSettingsManager.Instance().GetUInt("CheckIn_LastEnterGameTime") <= (uint)TimeHelper.GetTotalSecondsFromOrg());
	}
}
