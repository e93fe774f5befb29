using System;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartShowsTheFirstPageThenTheHomePageWithTheDefaultCar()
	{
		GameHost host = TestGame.Start(TestGame.NewPrefsFile());
		UipFirstMain first = TestGame.Page<UipFirstMain>();
		Assert.True(first.IsVisible());

		first.OnButtonClick(first.mStartBtn, 0);
		host.Run(1f);
		Assert.False(first.IsVisible());
		Assert.True(TestGame.Page<UipHome>().IsVisible());
		Assert.True(TestGame.Page<UipTopBar>().IsVisible());
		Assert.Equal(GarageManager.Default_Car_ID, GarageManager.Instance().GetSelectedCarId());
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
		GameHost host = TestGame.Start(prefs);
		UipFirstMain first = TestGame.Page<UipFirstMain>();
		first.OnButtonClick(first.mStartBtn, 0);
		host.Run(1f);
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
