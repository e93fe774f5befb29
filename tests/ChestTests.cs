/*
 * Drives the chest flow end to end against a game server process. Gold and chests are granted, the
 * chest page is opened from the home page and the open is sent. The prize the server drew is read
 * back from the server's log, so the wallet can be checked against that prize's row. Fragments in
 * the same save then buy car 12002, and a restart on the same prefs file must read every change
 * back. Refusals and the prize rows are checked with the port held or with no server at all.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// Chests (opened through the game server's stand-in, which draws the prize from the chest table)
/// and car fragments. The device has a SIM here, as the chest page asks for one.
/// </summary>
public class ChestTests : IDisposable
{
	const string Imsi = "460001234567890";

	/// <summary>
	/// xUnit builds a new instance for every test, so the variable is set before each test and
	/// cleared by Dispose after it; tests in this class never run without it.
	/// </summary>
	public ChestTests() { Environment.SetEnvironmentVariable("GAME_IMSI", Imsi); }
	public void Dispose() { Environment.SetEnvironmentVariable("GAME_IMSI", null); }

	/// <summary>Frames in step with real time, so the server's answers arrive.</summary>
	static void RunReal(GameHost host, float seconds)
	{
		// Each pass advances 0.1 s of game time and then sleeps 10 ms, so replies arriving on the
		// wall clock can land between frames. 2f gives about 20 frames and about 200 ms of real
		// waiting.
		for (float t = 0; t < seconds; t += 0.1f)
		{
			host.Run(0.1f);
			Thread.Sleep(10);
		}
	}

	/// <summary>The text of the game's warning dialog shown, or null.</summary>
	static string Dialog()
	{
		// Scans every UipSystemDialog and returns the first visible one's text, so a test reads
		// whichever dialog is up without knowing which instance shows it.
		foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(UipSystemDialog)))
			if (((UipSystemDialog)o).IsVisible())
				return ((UipSystemDialog)o).mText.GetText();
		return null;
	}

	/// <summary>
	/// Taps the chest button on the home page and waits 2 s with real sleeps, because the page
	/// depends on the server's chest info.
	/// </summary>
	static UipChest OpenChestPage(GameHost host)
	{
		UipHome home = TestGame.Page<UipHome>();
		home.OnButtonClick(home.mExtentRightContainer.mChest, 0);
		RunReal(host, 2f);
		return TestGame.Page<UipChest>();
	}

	[Fact]
	public void AChestFromTheHomePageIsPaidAndPaysItsPrizeAndFragmentsBuyTheViperAndBothAreKept()
	{
		using (GameServerProcess server = GameServerProcess.Start(IPManager.Instance().GetPort()))
		{
			string prefs = TestGame.NewPrefsFile();
			GameHost host = TestGame.StartAtHome(prefs);
			WalletManager wallet = WalletManager.Instance();
			PlayerInfoManager player = PlayerInfoManager.Instance();
			// What a chest picked up in a race and the race's gold give.
			player.ChestAddition(3);
			wallet.MoneyAddition(50000);
			uint money = wallet.GetCurrMoney();

			UipChest page = OpenChestPage(host);
			Assert.True(page.IsVisible());
			Assert.Equal("3", page.mChestCountLbl.GetText());
			page.OnButtonClick(page.mOpenBtn, 0);
			RunReal(host, 5f);
			// The server logs the gold it was sent and the prize it drew. Matching on the exact
			// gold checks that the request carried the wallet's figure, and group 1 is the prize
			// row id.
			Match drawn = Regex.Match(string.Join("\n", server.Lines()), "chest open with " + money + @" gold: prize (\d+)");
			Assert.True(drawn.Success);
			ChestRewardData prize = ChestManager.Instance().GetRewardData(int.Parse(drawn.Groups[1].Value));
			// An open costs 20000 gold, and a money prize is added back. With, say, 60000 held and
			// a money prize of 5000, the expected balance is 60000 - 20000 + 5000 = 45000; any
			// other prize type leaves 40000.
			Assert.Equal((int)money - 20000 + (prize.mRewardType == ERewardType.RT_Money ? prize.mRewardValue : 0), (int)wallet.GetCurrMoney());
			// Gems are compared as absolute values, so this rests on a new save holding no gems.
			Assert.Equal(prize.mRewardType == ERewardType.RT_Gem ? prize.mRewardValue : 0, (int)wallet.GetCurrentGem());
			Assert.Equal(2u, player.GetChestCount());
			Assert.Equal(1u, ChestManager.Instance().GetOpenChestTimes());
			Assert.Equal("2", page.mChestCountLbl.GetText());
			page.OnButtonClick(page.mCloseBtn, 0);
			host.Run(1f);

			// The Viper is bought with 20 fragments in the car shop.
			UipHome home = TestGame.Page<UipHome>();
			home.OnButtonClick(home.mBottomPad.mGarageBtn, 0);
			host.Run(1f);
			UipCarShop shop = TestGame.Page<UipCarShop>();
			shop.ShowCar(12002);
			// The label shows held/needed fragments: none held of the 20 this car takes.
			Assert.Equal("0/20", shop.mFragment.mFragmentFont.GetText());
			shop.OnButtonClick(shop.mRightPad.mBuyBtn, 0);
			Assert.False(GarageManager.Instance().IsBuyCar(12002));
			// 25 fragments leave 5 over after the 20-fragment purchase.
			FragmentManager.Instance().AddFragmentCnt(25);
			shop.OnButtonClick(shop.mRightPad.mBuyBtn, 0);
			host.Run(0.5f);
			Assert.True(GarageManager.Instance().IsBuyCar(12002));
			Assert.Equal(5u, FragmentManager.Instance().GetCurFragmentCnt());
			// Gold is read again here because the whole shop visit is checked against the saved
			// value after the restart.
			money = wallet.GetCurrMoney();
			TestGame.Quit(host);

			// A fresh start on the same prefs file, so every value below must come from the save.
			TestGame.Start(prefs);
			Assert.Equal(2u, PlayerInfoManager.Instance().GetChestCount());
			Assert.Equal(1u, ChestManager.Instance().GetOpenChestTimes());
			Assert.Equal(money, WalletManager.Instance().GetCurrMoney());
			Assert.True(GarageManager.Instance().IsBuyCar(12002));
			Assert.Equal(5u, FragmentManager.Instance().GetCurFragmentCnt());
		}
	}

	[Fact]
	public void AChestIsRefusedWithoutAChestOrWithTooLittleGold()
	{
		// Without the server the chest page can't be had: its dialog says so.
		using (GameServerProcess.HoldPort(IPManager.Instance().GetPort()))
		{
			// HoldPort keeps the port taken with nothing answering, so the chest info request
			// fails and the warning dialog shows instead of the page.
			OpenChestPage(TestGame.StartAtHome(TestGame.NewPrefsFile()));
			Assert.Equal("The chest info could not be fetched. Please try again later.", Dialog());
		}
		using (GameServerProcess server = GameServerProcess.Start(IPManager.Instance().GetPort()))
		{
			GameHost host = TestGame.StartAtHome(TestGame.NewPrefsFile());
			UipChest page = OpenChestPage(host);
			Assert.True(page.IsVisible());

			page.OnButtonClick(page.mOpenBtn, 0);
			RunReal(host, 1f);
			// A new save holds no chests, so the open tap is refused before any request reaches
			// the server.
			Assert.Equal("You have no chests. Win races to find more.", Dialog());

			PlayerInfoManager.Instance().ChestAddition(1);
			// 19999 is one gold short of the 20000 an open costs, the boundary case.
			WalletManager.Instance().ChangeMoney(19999);
			page.OnButtonClick(page.mOpenBtn, 0);
			RunReal(host, 1f);
			UipBuyItems offer = TestGame.Page<UipBuyItems>();
			Assert.True(offer.IsVisible());
			// Confirming the offer must not open the chest. Gold, chest count and open count stay
			// unchanged, and the server never logs an open.
			offer.OnButtonClick(offer.mOKButton, 0);
			RunReal(host, 1f);
			Assert.Equal(19999u, WalletManager.Instance().GetCurrMoney());
			Assert.Equal(1u, PlayerInfoManager.Instance().GetChestCount());
			Assert.Equal(0u, ChestManager.Instance().GetOpenChestTimes());
			Assert.DoesNotContain(server.Lines(), l => l.Contains("chest open"));
		}
	}

	[Fact]
	public void EachChestPrizePaysWhatItsRowSays()
	{
		// No server here: prize rows 1 to 4 are paid directly through OnProcessChestReward, and
		// the asserts check their combined payout.
		TestGame.StartAtHome(TestGame.NewPrefsFile());
		ChestManager chests = ChestManager.Instance();
		PlayerInfoManager player = PlayerInfoManager.Instance();
		uint money = WalletManager.Instance().GetCurrMoney();
		int props1 = player.GetPropCount(1), props4 = player.GetPropCount(4);
		chests.OnProcessChestReward(1);
		chests.OnProcessChestReward(2);
		chests.OnProcessChestReward(3);
		chests.OnProcessChestReward(4);
		Assert.Equal(money + 20000u, WalletManager.Instance().GetCurrMoney());
		// The gem total is compared absolutely, so it rests on a new save holding no gems.
		Assert.Equal(10u, WalletManager.Instance().GetCurrentGem());
		Assert.Equal(props1 + 3, player.GetPropCount(1));
		Assert.Equal(props4 + 3, player.GetPropCount(4));
		// A fragment car only; a car not in the table is not exchanged.
		FragmentManager.Instance().AddFragmentCnt(100);
		Assert.False(FragmentManager.Instance().DoExchangeCar(12003));
		Assert.Equal(100u, FragmentManager.Instance().GetCurFragmentCnt());
		// More fragments taken than held are refused.
		FragmentManager.Instance().AddFragmentCnt(-101);
		Assert.Equal(100u, FragmentManager.Instance().GetCurFragmentCnt());
	}
}
