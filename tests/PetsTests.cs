// owner: pets
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Pets from the home page's pet button: the gallery, the draws for gold, gems or free, the shop's
/// upgrade and selection, the free-pet timer, all kept across runs.
/// </summary>
public class PetsTests
{
	static WalletManager Wallet { get { return WalletManager.Instance(); } }
	static PetManager Pets { get { return PetManager.Instance(); } }

	/// <summary>The home page with the pet button open (the career's stage 1-3 open, as saved when
	/// stage 1-2 is won), then the pet button tapped.</summary>
	static GameHost PetMain(string prefs)
	{
		GameHost host = TestGame.StartAtHome(prefs);
		PlayerSettingsManager.Instance().SetBoolean("Career_1_2_LOCK", false);
		UipHome home = TestGame.Page<UipHome>();
		home.OnButtonClick(home.mBottomPad.mPetBtn, 0);
		host.Run(2f);
		Assert.True(TestGame.Page<UipPetMain>().IsVisible());
		return host;
	}

	static UipPetAward Award(GameHost host)
	{
		UipPetMain main = TestGame.Page<UipPetMain>();
		main.OnButtonClick(main.mGetPetElem, 0);
		host.Run(2f);
		Assert.True(TestGame.Page<UipPetAward>().IsVisible());
		return TestGame.Page<UipPetAward>();
	}

	/// <summary>The countdown's start as saved, moved back: the device's clock ran while the game was closed.</summary>
	static void ClockRuns(int seconds)
	{
		PlayerSettingsManager.Instance().SetUInt("FreePetTime", PlayerSettingsManager.Instance().GetUInt("FreePetTime") - (uint)seconds);
	}

	[Fact]
	public void APetIsDrawnUpgradedAndSetAsCurrentAndTheFreePetComesOnALaterRun()
	{
		string prefs = TestGame.NewPrefsFile();
		GameHost host = PetMain(prefs);
		UipPetMain main = TestGame.Page<UipPetMain>();
		main.OnButtonClick(main.mPetGuideBtn, 0);
		host.Run(1f);
		UipPetGuide guide = TestGame.Page<UipPetGuide>();
		Assert.True(guide.IsVisible());
		Assert.Equal(new[] { "Blaze", "Frost", "Pebble" }, Array.ConvertAll(guide.mUiPetItem, i => i.mPetNameFont.GetText()));
		Assert.All(guide.mUiPetItem, i => Assert.True(i.GetIsGrey()));
		// A pet not owned shows its skill, from level 1 up to its last level.
		guide.OnButtonClick(guide.mUiPetItem[2], 0);
		host.Run(1f);
		UipPetInfo info = TestGame.Page<UipPetInfo>();
		Assert.True(info.IsVisible());
		Assert.Equal("Acceleration +1% (up to +5%)", info.mPetAbilityLayout.mPetAbilityDescrbe.GetText());
		info.OnButtonClick(info.mCloseBtn, 0);
		host.Run(1f);
		guide.OnButtonClick(guide.mCloseBtn, 0);
		host.Run(1f);
		Assert.False(guide.IsVisible());

		// The starting grant pays for the gold draw (50000): Pebble, the only pet of the gold pool.
		uint money = Wallet.GetCurrMoney();
		UipPetAward award = Award(host);
		award.OnButtonClick(award.mJuniorElem.mAwardBtn, 0);
		host.Run(0.5f);
		Assert.Equal(money - 50000, Wallet.GetCurrMoney());
		Assert.True(Pets.IsOwnedPet(3));
		Assert.True(TestGame.Page<UipGetNewPet>().IsVisible());
		host.Run(5f);
		Assert.True(info.IsVisible());
		Assert.Equal("Pebble", info.mPetLeftLayout.mPetName.GetText());

		// Level up from the new pet's page: the shop shows it; level 1 to 2 costs the table's 2 x 500.
		info.OnButtonClick(info.mLvlUpLeftBtn, 0);
		host.Run(2f);
		UipPetShop shop = TestGame.Page<UipPetShop>();
		Assert.True(shop.IsVisible());
		Assert.Equal("Pebble", shop.mLeftPad.mPetName.GetText());
		Assert.Equal("1000", shop.mRightPad.mPriceLbl.GetText());
		shop.OnButtonClick(shop.mRightPad.mUpgradeBtn, 0);
		host.Run(1f);
		Assert.Equal(money - 51000, Wallet.GetCurrMoney());
		Assert.Equal(2, Pets.GetPetData(3).mCurLevel);
		Assert.Equal("Lv 2/5", shop.mLeftPad.mPetLevel.GetText());

		// Set as current: its acceleration skill (+2% at level 2) reaches the car's race data.
		int car = GarageManager.Instance().GetSelectedCarId();
		float before = CarDataManager.Instance().GetNowCarParam(car).SPEED_UP_DELTA;
		float driver = CharacterManager.Instance().GetCurCharacterSkillRatio(ESkillType.ST_AccelerAdd);
		shop.OnButtonClick(shop.mRightPad.mSelectBtn, 0);
		host.Run(1f);
		Assert.Equal(3u, Pets.GetCurPetID());
		Assert.Equal(0.02f, Pets.GetCurPetSkillRatio(ESkillType.ST_AccelerAdd), 5);
		Assert.Equal(before * (1 + driver + 0.02f) / (1 + driver), CarDataManager.Instance().GetNowCarParam(car).SPEED_UP_DELTA, 3);
		ClockRuns(3 * 3600);
		TestGame.Quit(host);

		// A second run keeps the pet, its level and the selection; the free pet's time is up.
		host = PetMain(prefs);
		Assert.Equal(3u, Pets.GetCurPetID());
		// The gallery badges the owned pet (rarity C) in colour and one not owned (S) in grey.
		main = TestGame.Page<UipPetMain>();
		guide = TestGame.Page<UipPetGuide>();
		for (int i = 0; i < 4; i++)
		{
			guide.mUiPetItemTemplet.mRarityIcon[i] = new Texture2D(1, 1);
			guide.mUiPetItemTemplet.mRarityGreyIcon[i] = new Texture2D(1, 1);
		}
		main.OnButtonClick(main.mPetGuideBtn, 0);
		host.Run(1f);
		Assert.Same(guide.mUiPetItemTemplet.mRarityIcon[3], guide.mUiPetItem[2].mLevelImg.GetTexture());
		Assert.Same(guide.mUiPetItemTemplet.mRarityGreyIcon[0], guide.mUiPetItem[0].mLevelImg.GetTexture());
		guide.OnButtonClick(guide.mCloseBtn, 0);
		host.Run(1f);
		Assert.Equal(2, Pets.GetPetData(3).mCurLevel);
		Assert.Equal(0f, Pets.GetFreePetTimeLeft());
		award = Award(host);
		award.OnButtonClick(award.mJuniorElem.mAwardBtn, 0);
		host.Run(0.5f);
		Assert.Equal(money - 51000, Wallet.GetCurrMoney());
		Assert.True(TestGame.Page<UipGetNewPet>().IsVisible());
		// The same pet again levels it up, and the next free pet is 3 hours away.
		Assert.Equal(3, Pets.GetPetData(3).mCurLevel);
		Assert.InRange(Pets.GetFreePetTimeLeft(), 10790f, 10800f);
		TestGame.Quit(host);

		TestGame.Start(prefs);
		Assert.Equal(3, Pets.GetPetData(3).mCurLevel);
		Assert.InRange(Pets.GetFreePetTimeLeft(), 10780f, 10800f);
	}

	[Fact]
	public void DrawsAndUpgradesAreRefusedWhenTheWalletIsShortAndTheSixthGemDrawIsAnSPet()
	{
		// Locked until the career opens stage 1-3.
		GameHost host = TestGame.StartAtHome(TestGame.NewPrefsFile());
		UipHome home = TestGame.Page<UipHome>();
		home.OnButtonClick(home.mBottomPad.mPetBtn, 0);
		host.Run(1f);
		Assert.True(home.IsVisible());
		Assert.False(TestGame.Page<UipPetMain>().IsVisible());
		TestGame.Quit(host);

		host = PetMain(TestGame.NewPrefsFile());
		Wallet.ChangeMoney(0);	// the starting grant and the day's sign-in spent
		UipPetMain main = TestGame.Page<UipPetMain>();
		// No pet yet: the shop does not open.
		main.OnButtonClick(main.mOwnPetElem, 0);
		host.Run(1f);
		Assert.True(main.IsVisible());
		Assert.False(TestGame.Page<UipPetShop>().IsVisible());

		UipPetAward award = Award(host);
		UipBuyItems offer = TestGame.Page<UipBuyItems>();
		award.OnButtonClick(award.mJuniorElem.mAwardBtn, 0);
		host.Run(1f);
		Assert.True(offer.IsVisible());
		Assert.Equal("You need 50000 gold.", offer.mText.GetText());
		offer.OnButtonClick(offer.mCancelButton, 0);
		host.Run(1f);
		award.OnButtonClick(award.mSeniorElem.mAwardBtn, 0);
		host.Run(1f);
		Assert.True(offer.IsVisible());
		Assert.Equal("You need 100 gems.", offer.mText.GetText());
		offer.OnButtonClick(offer.mCancelButton, 0);
		host.Run(1f);
		Assert.Equal(0u, Pets.GetPetCount());
		Assert.False(TestGame.Page<UipGetNewPet>().IsVisible());

		// Five gem draws from the S and A pool, the sixth an S pet; a pet drawn again levels up.
		Wallet.GemAddition(600);
		for (int i = 1; i <= 6; i++)
		{
			award.OnButtonClick(award.mSeniorElem.mAwardBtn, 0);
			host.Run(6f);
			Assert.Equal((uint)(600 - 100 * i), Wallet.GetCurrentGem());
			Assert.Equal(i < 6 ? (uint)(5 - i) : 5u, Pets.GetSRarityPetTimes());
		}
		Assert.False(Pets.IsOwnedPet(3));
		Assert.True(Pets.IsOwnedPet(1));
		int levels = 0;
		foreach (PetData pet in Pets.GetMyPetList())
		{
			levels += pet.mCurLevel;
		}
		// Six draws make six levels, less one if the S pet was drawn six times (its max is 5).
		Assert.InRange(levels, 5, 6);

		// An upgrade short of gold is refused and gold is offered.
		UipPetInfo info = TestGame.Page<UipPetInfo>();
		info.OnButtonClick(info.mLvlUpLeftBtn, 0);
		host.Run(2f);
		UipPetShop shop = TestGame.Page<UipPetShop>();
		Assert.True(shop.IsVisible());
		PetData shown = Pets.GetPetData(1);
		int level = shown.mCurLevel;
		shop.OnButtonClick(shop.mRightPad.mUpgradeBtn, 0);
		host.Run(1f);
		Assert.Equal(level, shown.mCurLevel);
		Assert.Equal(0u, Wallet.GetCurrMoney());
		Assert.Equal(level < 5, offer.IsVisible());
	}

	[Fact]
	public void TheFreePetTimerKeepsCountingAcrossRuns()
	{
		string prefs = TestGame.NewPrefsFile();
		GameHost host = TestGame.Start(prefs);
		ClockRuns(2 * 3600);
		TestGame.Quit(host);
		host = TestGame.Start(prefs);
		Assert.InRange(Pets.GetFreePetTimeLeft(), 3580f, 3600f);
		TestGame.Quit(host);
		TestGame.Start(prefs);
		Assert.InRange(Pets.GetFreePetTimeLeft(), 3570f, 3600f);
	}
}
