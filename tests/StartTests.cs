using System;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartShowsTheFirstPageTheDaysSignInThenTheHomePageWithTheDefaultCarAndTheStartingGrant()
	{
		string prefs = TestGame.NewPrefsFile();
		GameHost host = TestGame.Start(prefs);
		UipFirstMain first = TestGame.Page<UipFirstMain>();
		Assert.True(first.IsVisible());

		// A new player: the starting grant, then the day's sign-in page on the way home.
		first.OnButtonClick(first.mStartBtn, 0);
		host.Run(1f);
		Assert.False(first.IsVisible());
		UipDaySignIn day = TestGame.Page<UipDaySignIn>();
		Assert.True(day.IsVisible());
		Assert.False(TestGame.Page<UipHome>().IsVisible());
		// Its skip button is never added to the page, so a click finds no control there.
		Action<string> log = EngineHost.Log;
		string said = null;
		EngineHost.Log = l => said = said ?? l;
		host.Type("click UipDaySignIn mSkip");
		EngineHost.Log = log;
		Assert.Equal("[host] no control mSkip to tap on page UipDaySignIn", said);
		day.OnButtonClick(day.mSignIn, 0);
		host.Run(0.5f);
		Assert.False(day.IsVisible());
		Assert.True(TestGame.Page<UipHome>().IsVisible());
		UipTopBar bar = TestGame.Page<UipTopBar>();
		Assert.True(bar.IsVisible());
		Assert.False(bar.mBackBtn.IsVisible());
		Assert.Equal("258000", bar.mMoneyLbl.GetText());
		Assert.Equal(5 * 4 + 2, PlayerInfoManager.Instance().GetPropCount(1) + PlayerInfoManager.Instance().GetPropCount(2) + PlayerInfoManager.Instance().GetPropCount(3) + PlayerInfoManager.Instance().GetPropCount(4));
		Assert.StartsWith("Signed in: 8000 gold and 2 ", TestGame.Page<UitSysTips>().mLabel.GetText());
		Assert.Equal(GarageManager.Default_Car_ID, GarageManager.Instance().GetSelectedCarId());
		TestGame.Quit(host);

		// The same day again: home at once, neither paid twice.
		host = TestGame.Start(prefs);
		first = TestGame.Page<UipFirstMain>();
		first.OnButtonClick(first.mStartBtn, 0);
		host.Run(1f);
		Assert.True(TestGame.Page<UipHome>().IsVisible());
		Assert.Equal(258000u, WalletManager.Instance().GetCurrMoney());
	}

	[Fact]
	public void EachRunCountsOneMoreEntry()
	{
		string prefs = TestGame.NewPrefsFile();
		GameHost host = TestGame.Start(prefs);
		int first = PlayerInfoManager.Instance().GetEnterGameTimeCount();
		TestGame.Quit(host);

		TestGame.Start(prefs);
		Assert.Equal(first + 1, PlayerInfoManager.Instance().GetEnterGameTimeCount());
	}

	[Fact]
	public void BackOnTheHomePageEndsTheGameOnlyOnOk()
	{
		string prefs = TestGame.NewPrefsFile();
		GameHost host = TestGame.StartAtHome(prefs);
		host.Type("ok");	// the device's notice at start: a typed line answers it before it is a key

		host.Type("Escape");
		host.Run(1f);
		Assert.NotNull(Device.Pending);
		host.Type("cancel");
		host.Run(1f);
		Assert.True(host.Running);
		Assert.True(TestGame.Page<UipHome>().IsVisible());

		host.Type("Escape");
		host.Run(1f);
		host.Type("ok");
		host.Run(1f);
		Assert.False(host.Running);

		// The last save, kept as the device ends the game: the next run reads the time played.
		TestGame.Start(prefs);
		Assert.True(PlayerInfoManager.Instance().GetTotalTime() >= 8);
	}
}
