/*
 * Drives the wallet's paid paths end to end. Each test starts at home on a fresh prefs file and
 * opens a shop page or calls WalletManager directly. It first lets an order be answered unpaid,
 * then calls Device.PayNextOrderForTest so that only the following order pays. After each answer
 * it checks gold, gems, the first-purchase and double-reward flags or the lucky bag. Last, it
 * quits and starts again on the same file to show the paid state was saved.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The wallet and the shop: orders go to the device's billing, which answers unpaid unless the
/// test itself lets the next order pay.
/// </summary>
public class WalletTests
{
	/// <summary>
	/// Calls Instance() on each use. TestGame.Start clears the singleton fields, so the checks
	/// after a restart reach whatever wallet the new run returns.
	/// </summary>
	static WalletManager Wallet { get { return WalletManager.Instance(); } }

	[Fact]
	public void AGoldOrderFromTheTopBarAnsweredUnpaidGrantsNothingAndAPaidOneGrantsOnceAndIsKept()
	{
		string prefs = TestGame.NewPrefsFile();
		GameHost host = TestGame.StartAtHome(prefs);
		uint money = Wallet.GetCurrMoney();
		UipTopBar bar = TestGame.Page<UipTopBar>();
		bar.OnButtonClick(bar.mAddMoneyBtn, 0);
		host.Run(1f);
		UipRecharge shop = TestGame.Page<UipRecharge>();
		Assert.True(shop.IsVisible());
		UiRecharge pack = Assert.Single(shop.mBuyCoinItemList);
		// Gold in tens of thousands, as the shop's meal choice reads it.
		Assert.Equal("9", pack.mGoldValue.GetText());
		Assert.Equal("2", pack.mMoneyValue.GetText());
		// The page shows each pack's bonus.
		Assert.True(pack.mRechargeBonus.IsVisible());

		// Nothing has called PayNextOrderForTest yet, so the device answers this order unpaid.
		shop.OnButtonClick(pack.mRechargeBtn, 0);
		host.Run(1f);
		// The unpaid answer grants no gold, leaves the first-purchase offer open, counts no
		// purchase and shows no waiting page.
		Assert.Equal(money, Wallet.GetCurrMoney());
		Assert.True(Wallet.CanFristPurchase());
		Assert.Equal(0u, PurchaseManager.Instance().GetPurchaseCount());
		Assert.False(TestGame.Page<UipPurchase>().IsVisible());

		bar.OnButtonClick(bar.mAddMoneyBtn, 0);
		host.Run(1f);
		// Lets only the next order pay, so it must come before the click that places it.
		Device.PayNextOrderForTest();
		shop.OnButtonClick(pack.mRechargeBtn, 0);
		host.Run(1f);
		// The first purchase is doubled.
		Assert.Equal(money + 180000u, Wallet.GetCurrMoney());
		Assert.False(Wallet.CanFristPurchase());
		// The running total records the pack's own 90000, not the doubled 180000 that reached the
		// wallet.
		Assert.Equal(90000u, PurchaseManager.Instance().GetTotalReChargeGold());
		Assert.Equal((money + 180000u).ToString(), bar.mMoneyLbl.GetText());

		// The same bill again grants nothing: the order it answered is gone.
		GameObject.Find("UiCommunicator").SendMessage("OnBillingFinish", "IAP40001@" + IAPPair.PAID_STATE);
		host.Run(1f);
		Assert.Equal(money + 180000u, Wallet.GetCurrMoney());
		Assert.Equal(2u, PurchaseManager.Instance().GetPurchaseCount());

		// An order soon after a paid one waits its turn, then goes (and is answered unpaid).
		bar.OnButtonClick(bar.mAddMoneyBtn, 0);
		host.Run(1f);
		// Placed right after the paid order, so the purchase page is shown while it waits.
		shop.OnButtonClick(pack.mRechargeBtn, 0);
		host.Run(1f);
		Assert.True(TestGame.Page<UipPurchase>().IsVisible());
		// After the wait, the order has gone and been answered unpaid. The page closes and the
		// gold is unchanged.
		host.Run(15f);
		Assert.False(TestGame.Page<UipPurchase>().IsVisible());
		Assert.Equal(money + 180000u, Wallet.GetCurrMoney());
		TestGame.Quit(host);

		// Same prefs file as the quit run, so these values come from what Quit saved.
		TestGame.Start(prefs);
		Assert.Equal(money + 180000u, Wallet.GetCurrMoney());
		Assert.False(Wallet.CanFristPurchase());
		Assert.Equal(2u, PurchaseManager.Instance().GetPurchaseCount());
	}

	[Fact]
	public void GemsExchangeForGoldByTheTableAndAreRefusedWhenShort()
	{
		string prefs = TestGame.NewPrefsFile();
		GameHost host = TestGame.StartAtHome(prefs);
		UipTopBar bar = TestGame.Page<UipTopBar>();
		uint money = Wallet.GetCurrMoney();

		// Short of gems: nothing moves, and the gems to buy are offered.
		Wallet.ExChangeGoldMeal(1);
		host.Run(1f);
		Assert.Equal(money, Wallet.GetCurrMoney());
		Assert.Equal(0u, Wallet.GetCurrentGem());
		UipPurchaseConfirm confirm = TestGame.Page<UipPurchaseConfirm>();
		Assert.True(confirm.IsVisible());
		confirm.OnButtonClick(confirm.mOK, 0);
		host.Run(1f);
		Assert.Equal(0u, Wallet.GetCurrentGem());

		bar.OnButtonClick(bar.mAddGemBtn, 0);
		host.Run(1f);
		UipBuyGems gems = TestGame.Page<UipBuyGems>();
		// The pack list is a non-public field, read by reflection so each pack's labels can be
		// checked in order.
		List<UiBuyGem> packs = (List<UiBuyGem>)typeof(UipBuyGems).GetField("mGemItemList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(gems);
		Assert.Equal(new[] { "6", "30" }, packs.ConvertAll(p => p.mGemCntLbl.GetText()));
		Assert.Equal(new[] { "2", "10" }, packs.ConvertAll(p => p.mPriceLbl.GetText()));
		Device.PayNextOrderForTest();
		// Index 1 is the pack labelled 30 gems for 10.
		host.Type("click UipBuyGems mGemItemList[1].mClickBtn");
		host.Run(1f);
		Assert.Equal(60u, Wallet.GetCurrentGem());

		// The table's meal 1: 10 gems for 20000 gold.
		Wallet.ExChangeGoldMeal(1);
		host.Run(1f);
		// Meal 1 takes 10 of the 60 gems, leaving 50, and adds 20000 gold.
		Assert.Equal(50u, Wallet.GetCurrentGem());
		Assert.Equal(money + 20000u, Wallet.GetCurrMoney());
		Assert.Equal((money + 20000u).ToString(), bar.mMoneyLbl.GetText());
		// A meal the table does not have changes nothing.
		Wallet.ExChangeGoldMeal(9);
		Assert.Equal(50u, Wallet.GetCurrentGem());
		TestGame.Quit(host);

		TestGame.Start(prefs);
		Assert.Equal(50u, Wallet.GetCurrentGem());
		Assert.Equal(money + 20000u, Wallet.GetCurrMoney());
	}

	[Fact]
	public void TheDoubleRewardDoublesTheRaceGoldOnlyOncePaidAndStaysBought()
	{
		string prefs = TestGame.NewPrefsFile();
		GameHost host = TestGame.StartAtHome(prefs);
		// Placed unpaid, so the double reward stays unbought and a race's 100 gold stays 100.
		Wallet.OrderDoubleReward();
		host.Run(1f);
		Assert.False(Wallet.CanDoubleReward());
		Assert.Equal(100, PrivilegeManager.Instance().CalculateRaceReward(EAdditionReward.AR_GoldCoin, 100));

		Device.PayNextOrderForTest();
		Wallet.OrderDoubleReward();
		host.Run(1f);
		Assert.True(Wallet.CanDoubleReward());
		Assert.Equal(200, PrivilegeManager.Instance().CalculateRaceReward(EAdditionReward.AR_GoldCoin, 100));
		// Only gold is doubled; a prop reward of 100 stays 100.
		Assert.Equal(100, PrivilegeManager.Instance().CalculateRaceReward(EAdditionReward.AR_Prop, 100));
		TestGame.Quit(host);

		TestGame.Start(prefs);
		// The bought double reward is read back from the saved file after the restart.
		Assert.Equal(200, PrivilegeManager.Instance().CalculateRaceReward(EAdditionReward.AR_GoldCoin, 100));
	}

	[Fact]
	public void AGiftBagFromTheHomePageIsGrantedOnlyWhenPaidAndOnlyOnce()
	{
		string prefs = TestGame.NewPrefsFile();
		GameHost host = TestGame.StartAtHome(prefs);
		PlayerInfoManager player = PlayerInfoManager.Instance();
		UipHome home = TestGame.Page<UipHome>();
		int nitro = player.GetPropCount(1);

		home.OnButtonClick(home.mLuckyBagBtn, 0);
		host.Run(1f);
		UipGiftLucky page = TestGame.Page<UipGiftLucky>();
		Assert.True(page.IsVisible());
		Assert.Equal("Pay 2 for lucky gift bag", page.mPrice.GetText());
		// The unpaid answer leaves IsLuckyBag true, so the bag is still on offer, and the nitro
		// count unchanged.
		page.OnButtonClick(page.mBuyBtn, 0);
		host.Run(1f);
		Assert.True(player.IsLuckyBag());
		Assert.Equal(nitro, player.GetPropCount(1));

		home.OnButtonClick(home.mLuckyBagBtn, 0);
		host.Run(1f);
		Device.PayNextOrderForTest();
		page.OnButtonClick(page.mBuyBtn, 0);
		host.Run(1f);
		Assert.False(player.IsLuckyBag());
		// The paid bag adds 5 of prop 1 and marks the bag as no longer on offer.
		Assert.Equal(nitro + 5, player.GetPropCount(1));
		Assert.Equal("Lucky gift bag: you received 5 of each prop.", TestGame.Page<UitSysTips>().mLabel.GetText());
		Assert.Equal(2u, PurchaseManager.Instance().GetPurchaseCount());

		// Bought: the button opens nothing more.
		home.OnButtonClick(home.mLuckyBagBtn, 0);
		host.Run(1f);
		// The page stays hidden because IsLuckyBag is now false.
		Assert.False(page.IsVisible());
		TestGame.Quit(host);

		TestGame.Start(prefs);
		Assert.False(PlayerInfoManager.Instance().IsLuckyBag());
		Assert.Equal(nitro + 5, PlayerInfoManager.Instance().GetPropCount(1));
	}
}
