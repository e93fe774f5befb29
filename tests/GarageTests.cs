/*
 * Walks the garage and driver pages of a fresh save. Gold is bought through the recharge page, and
 * a gem car is bought once a gem pack has been paid. That car's top speed is upgraded and the car
 * is selected; then a driver is bought, upgraded and selected. Each step is checked both on page
 * labels and in the managers, and a restart on the same prefs file must read back ownership,
 * levels, selection and both balances. The second test zeroes the gold and shows that buys,
 * upgrades and selections of unowned items are refused.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GarageTests
{
	/// <summary>
	/// Opens the car shop from home and taps next at most three times, until the car name label
	/// matches the display name in the car's data row. The final assert fails the test if the car
	/// isn't reached.
	/// </summary>
	static UipCarShop ShowCar(GameHost host, int carId)
	{
		UipHome home = TestGame.Page<UipHome>();
		home.OnButtonClick(home.mBottomPad.mGarageBtn, 0);
		host.Run(0.5f);
		UipCarShop shop = TestGame.Page<UipCarShop>();
		Assert.True(shop.IsVisible());
		string name = Singleton<CraftDataManager>.Instance().GetData(carId).GetDisplayName();
		for (int i = 0; i < 3 && shop.mLeftPad.mCarName.GetText() != name; i++)
			shop.OnButtonClick(shop.mNextBtn, 0);
		Assert.Equal(name, shop.mLeftPad.mCarName.GetText());
		return shop;
	}

	[Fact]
	public void ACarAndADriverAreBoughtUpgradedAndSelectedAndASecondRunKeepsThem()
	{
		string prefs = TestGame.NewPrefsFile();
		GameHost host = TestGame.StartAtHome(prefs);
		WalletManager wm = WalletManager.Instance();
		GarageManager gm = GarageManager.Instance();
		CharacterManager cm = CharacterManager.Instance();
		UipTopBar bar = TestGame.Page<UipTopBar>();
		bar.OnButtonClick(bar.mAddMoneyBtn, 0);
		host.Run(1f);
		UipRecharge recharge = TestGame.Page<UipRecharge>();
		// Set just before the tap whose order it must cover; later balances rest on that purchase
		// being paid.
		Device.PayNextOrderForTest();
		host.Type("click UipRecharge mBuyCoinItemList[0].mRechargeBtn");
		host.Run(2f);
		// The gold after the recharge is the base that every later gold cost in this test is taken
		// from.
		uint money = wm.GetCurrMoney();

		// Thunder costs gems: with none the page offers a gem pack, paid, and the next tap buys the car.
		// Not owned, it shows no upgrade price; not a fragment car, its fragments are not asked for.
		List<string> log = new List<string>();
		// The engine log is wrapped only for the ShowCar call, still passing each line on. It is
		// restored at once, so later output isn't collected.
		Action<string> oldLog = EngineHost.Log;
		EngineHost.Log = l => { log.Add(l); oldLog(l); };
		UipCarShop shop = ShowCar(host, 12003);
		EngineHost.Log = oldLog;
		Assert.DoesNotContain(log, l => l.Contains("GetCarFragmentCnt Error"));
		Assert.False(shop.mRightPad.mMaxSpeedPrice.IsVisible());
		CraftData thunder = Singleton<CraftDataManager>.Instance().GetData(12003);
		Assert.Equal(thunder.mCarPrice, shop.mLeftPad.mCarPrice.GetCurValue());
		shop.OnButtonClick(shop.mRightPad.mBuyBtn, 0);
		Assert.False(gm.IsBuyCar(12003));
		UipPurchaseConfirm confirm = TestGame.Page<UipPurchaseConfirm>();
		Assert.True(confirm.IsVisible());
		Device.PayNextOrderForTest();
		confirm.OnButtonClick(confirm.mOK, 0);
		// The long run lets the gem pack's payment finish before the second buy tap; gems are read
		// only after it.
		host.Run(16f);
		uint gems = wm.GetCurrentGem();
		shop.OnButtonClick(shop.mRightPad.mBuyBtn, 0);
		Assert.True(gm.IsBuyCar(12003));
		Assert.Equal(gems - (uint)thunder.mCarPrice, wm.GetCurrentGem());

		// Attribute 1 is top speed here. The level-1 row's mMaxSpeedSpend is both the label's
		// price and the gold the upgrade takes.
		int upCost = CarAttributeManager.Instance().GetCarAttributeLvInfo(12003, 1).mMaxSpeedSpend;
		Assert.Equal(upCost.ToString(), shop.mRightPad.mMaxSpeedPrice.GetText());
		shop.OnButtonClick(shop.mRightPad.mMaxSpeedUpgradeBtn, 0);
		shop.OnButtonClick(shop.mRightPad.mSelectBtn, 0);
		host.Run(0.5f);
		Assert.Equal(2, gm.GetAttrLevel(12003, 1));
		Assert.Equal("2", shop.mRightPad.mZuigaosudu.GetText());
		Assert.Equal(money - (uint)upCost, wm.GetCurrMoney());
		Assert.Equal(12003, gm.GetSelectedCarId());
		shop.OnButtonClick(shop.mBackBtn, 0);
		host.Run(0.5f);

		UipHome home = TestGame.Page<UipHome>();
		home.OnButtonClick(home.mBottomPad.mDriverBtn, 0);
		host.Run(0.5f);
		UipCharacter page = TestGame.Page<UipCharacter>();
		page.OnButtonClick(page.mNextBtn, 0);
		Character mia = cm.GetCharacter(2);
		Assert.Equal(mia.GetGoldPrice().ToString(), page.mRightPad.mPaymentDesc.GetText());
		page.OnButtonClick(page.mRightPad.mBuyCharacterBtn, 0);
		// Read before the upgrade tap, so it is the price of the level-1 to level-2 step that is
		// actually paid.
		int driverUpCost = mia.GetNextLevelGoldPrice();
		page.OnButtonClick(page.mRightPad.mUpgradeBtn, 0);
		page.OnButtonClick(page.mRightPad.mSelectBtn, 0);
		host.Run(0.5f);
		// Every gold cost since the recharge: the car upgrade, the driver's price and the driver
		// upgrade. For example, 10000 - 500 - 3000 - 800 = 5700.
		uint left = money - (uint)upCost - (uint)mia.GetGoldPrice() - (uint)driverUpCost;
		Assert.Equal(left, wm.GetCurrMoney());
		Assert.Equal(2, mia.GetCurLevel());
		Assert.Equal("Race gold +10%", page.mRightPad.mCurData[0].GetText());
		Assert.Same(mia, cm.GetCurCharacter());
		// What the race reads: the selected car's upgraded row and the driver's level-2 skill ratio.
		Assert.Equal(CarDataManager.Instance().GetCarData(12003, 2).MAX_SPEED, CarDataManager.Instance().GetNowCarParam(gm.GetSelectedCarId()).MAX_SPEED);
		// Compared to three decimal places, so float rounding in the ratio doesn't fail it.
		Assert.Equal(0.10f, cm.GetCurCharacterSkillRatio(ESkillType.ST_GoldAdd), 3);
		TestGame.Quit(host);

		TestGame.StartAtHome(prefs);
		// Manager instances are fetched again after the restart instead of reusing the first run's
		// references.
		gm = GarageManager.Instance();
		cm = CharacterManager.Instance();
		Assert.True(gm.IsBuyCar(12003));
		Assert.Equal(12003, gm.GetSelectedCarId());
		Assert.Equal(2, gm.GetAttrLevel(12003, 1));
		Assert.Equal(2u, cm.GetCurCharacter().GetCharacterID());
		Assert.Equal(2, cm.GetCurCharacter().GetCurLevel());
		Assert.Equal(left, WalletManager.Instance().GetCurrMoney());
		Assert.Equal(gems - (uint)thunder.mCarPrice, WalletManager.Instance().GetCurrentGem());
	}

	[Fact]
	public void WithTooLittleMoneyNothingIsBoughtOrUpgradedAndOnlyOwnedCarsAreSelected()
	{
		GameHost host = TestGame.StartAtHome(TestGame.NewPrefsFile());
		GarageManager gm = GarageManager.Instance();
		WalletManager.Instance().ChangeMoney(0);	// the starting grant and the day's sign-in spent

		// The starter car is free; its upgrade is not, and the wallet offers the gold exchange instead.
		UipCarShop shop = ShowCar(host, GarageManager.Default_Car_ID);
		shop.OnButtonClick(shop.mRightPad.mBuyBtn, 0);
		Assert.True(gm.IsBuyCar(GarageManager.Default_Car_ID));
		shop.OnButtonClick(shop.mRightPad.mMaxSpeedUpgradeBtn, 0);
		host.Run(0.5f);
		// The level stays 1 and the gold stays 0: the refused upgrade took nothing.
		Assert.Equal(1, gm.GetAttrLevel(GarageManager.Default_Car_ID, 1));
		Assert.True(TestGame.Page<UipBuyItems>().IsVisible());
		Assert.Equal(0u, WalletManager.Instance().GetCurrMoney());

		shop.OnButtonClick(shop.mNextBtn, 0);
		shop.OnButtonClick(shop.mNextBtn, 0);
		// Buy and select are tapped further along the list. The asserts show that 12003 stayed
		// unowned, the selection stayed on the starter car and no gems appeared.
		shop.OnButtonClick(shop.mRightPad.mBuyBtn, 0);
		shop.OnButtonClick(shop.mRightPad.mSelectBtn, 0);
		Assert.False(gm.IsBuyCar(12003));
		Assert.Equal(GarageManager.Default_Car_ID, gm.GetSelectedCarId());
		Assert.Equal(0u, WalletManager.Instance().GetCurrentGem());
		shop.OnButtonClick(shop.mBackBtn, 0);
		host.Run(0.5f);

		UipHome home = TestGame.Page<UipHome>();
		home.OnButtonClick(home.mBottomPad.mDriverBtn, 0);
		host.Run(0.5f);
		UipCharacter page = TestGame.Page<UipCharacter>();
		// Next moves to driver 2. With no gold it can't be bought, so select leaves driver 1
		// current.
		page.OnButtonClick(page.mNextBtn, 0);
		page.OnButtonClick(page.mRightPad.mBuyCharacterBtn, 0);
		page.OnButtonClick(page.mRightPad.mSelectBtn, 0);
		Assert.False(CharacterManager.Instance().IsOwnedCharacter(2));
		Assert.Equal(1u, CharacterManager.Instance().GetCurCharacter().GetCharacterID());
	}
}
