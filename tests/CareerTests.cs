// owner: career
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Career mode from the home page: chapters and stages as saved progress opens them, a stage
/// raced to its end, its result and rewards kept, the locked stage refused.
/// </summary>
public class CareerTests
{
	[Fact]
	public void AStageRacedFromHomeIsSavedAndRewardedAndTheNextRunShowsItFinishedAndTheNextOpen()
	{
		// A fresh prefs file whose path is reused below: each later StartAtHome on it reads what
		// the previous run saved, which is how this test checks that career progress, money and
		// best time survive a quit.
		string prefs = TestGame.NewPrefsFile();
		GameHost host = StartWithCar(prefs);
		// Read after StartWithCar has bought the car, so the car's price is not part of the sums
		// checked later.
		uint money = WalletManager.Instance().GetCurrMoney();
		UipSubCareer sub = OpenChapter(host);
		Assert.Equal("1 / 4", sub.mStageLabel.GetText());
		Assert.False(sub.mSelectMapBox.mLockBox.IsVisible());
		// Right moves to stage 2, shown locked on a fresh save; left goes back, so Race runs stage
		// 1.
		sub.OnButtonClick(sub.mRightSelectBtn, 0);
		Assert.True(sub.mSelectMapBox.mLockBox.IsVisible());
		sub.OnButtonClick(sub.mLeftSelectBtn, 0);

		UipRaceResult result = Race(host, sub);
		CareerManager cm = CareerManager.Instance();
		Assert.True(result.IsVisible());
		// Rank 1 is the win that the star count, unlock and reward below rest on.
		Assert.Equal(1, Singleton<PlayerRankManager>.Instance().GetHostPlayerRank());
		Assert.Equal("Next stage unlocked!", TestGame.Page<UitSysTips>().mLabel.GetText());
		Assert.Equal(3, cm.GetStarCount(1, 0));
		float best = cm.GetBestTime(1, 0);
		Assert.True(best > 0f);
		Assert.False(cm.GetCareerChildIsLock(1, 1));
		// The wallet grows by exactly 3000 over this race, and the second run expects the same
		// total, so the reward is paid once and saved.
		Assert.Equal(money + 3000u, WalletManager.Instance().GetCurrMoney());
		// One success recorded at index 0 and, on the next line, one play in total: the refused
		// attempts in the other test leave this counter at 0.
		Assert.Equal(1, cm.GetMatchResultSuccCount()[0]);
		Assert.Equal(1, cm.GetTotoalPlay());
		result.OnButtonClick(result.mBtnMainMenu, 0);
		// Lets the main-menu switch finish before quitting.
		host.Run(3f);
		TestGame.Quit(host);

		// Second run: stage 1 shows its stars and time, stage 2 is open.
		host = TestGame.StartAtHome(prefs);
		cm = CareerManager.Instance();
		Assert.Equal(money + 3000u, WalletManager.Instance().GetCurrMoney());
		// The exact float comes back from the saved file, not a rounded one.
		Assert.Equal(best, cm.GetBestTime(1, 0));
		Assert.Equal(1, cm.GetTotoalPlay());
		sub = OpenChapter(host);
		Assert.True(sub.mSelectMapBox.mRaceStar[2].IsVisible());
		// The select box shows the saved best time, equal to the value read from CareerManager.
		Assert.Equal(best, sub.mSelectMapBox.mRaceTime.GetTime());
		sub.OnButtonClick(sub.mRightSelectBtn, 0);
		Assert.Equal("2 / 4", sub.mStageLabel.GetText());
		Assert.False(sub.mSelectMapBox.mLockBox.IsVisible());
		// Stage indices are zero-based while the label is one-based: "2 / 4" is index 1, and index
		// 2 is still locked.
		Assert.True(cm.GetCareerChildIsLock(1, 2));

		// Stage 2 is a race, not the chapter's last: home pays no chapter clear.
		result = Race(host, sub);
		Assert.True(result.IsVisible());
		Assert.True(cm.GetStarCount(1, 1) > 0);
		Assert.False(cm.GetCareerChildIsLock(1, 2));
		result.OnButtonClick(result.mBtnMainMenu, 0);
		host.Run(3f);
		BackHome(host);
		Assert.False(TestGame.Page<UipTalking>().IsVisible());
		// Stage 2 adds 3500 on top of stage 1's 3000, and nothing more is paid on the way home.
		Assert.Equal(money + 3000u + 3500u, WalletManager.Instance().GetCurrMoney());
		Assert.True(cm.IsFirsitFinish(1));
		TestGame.Quit(host);

		// Third run: stage 3 is open, so is the pet button; winning stage 3 opens stage 4 and the stations.
		host = TestGame.StartAtHome(prefs);
		cm = CareerManager.Instance();
		UipHome home = TestGame.Page<UipHome>();
		// A fresh page reference for this run; it is checked again after the race, so the same
		// page object reflects the stations unlock.
		Assert.True(home.IsPetBtnActive());
		Assert.False(home.IsStationsBtnActive());
		sub = OpenChapter(host);
		sub.OnButtonClick(sub.mRightSelectBtn, 0);
		sub.OnButtonClick(sub.mRightSelectBtn, 0);
		Assert.Equal("3 / 4", sub.mStageLabel.GetText());
		Assert.False(sub.mSelectMapBox.mLockBox.IsVisible());
		result = Race(host, sub);
		Assert.True(result.IsVisible());
		Assert.Equal(1, Singleton<PlayerRankManager>.Instance().GetHostPlayerRank());
		Assert.False(cm.GetCareerChildIsLock(1, 3));
		Assert.True(home.IsStationsBtnActive());
		// Winning stage 3 opens stage 4 but not chapter 2.
		Assert.True(cm.GetCareerIsLock(2));

		// Stage 4, the chapter's duel, opens chapter 2; home then gives the closing talk and the
		// first-finish reward, paid once.
		result.OnButtonClick(result.mBtnMainMenu, 0);
		host.Run(3f);
		UipTopBar bar = TestGame.Page<UipTopBar>();
		// From the ready page, back leads to the stage page still on stage 3, so one right press
		// reaches stage 4.
		bar.OnButtonClick(bar.mBackBtn, 0);
		host.Run(0.5f);
		sub = TestGame.Page<UipSubCareer>();
		sub.OnButtonClick(sub.mRightSelectBtn, 0);
		Assert.Equal("4 / 4", sub.mStageLabel.GetText());
		result = Race(host, sub);
		Assert.Equal(1, Singleton<PlayerRankManager>.Instance().GetHostPlayerRank());
		Assert.False(cm.GetCareerIsLock(2));
		// Taken after the race so the 20000 checked below is the chapter reward alone, without the
		// race's own reward.
		money = WalletManager.Instance().GetCurrMoney();
		result.OnButtonClick(result.mBtnMainMenu, 0);
		host.Run(3f);
		BackHome(host);
		UipTalking talk = TestGame.Page<UipTalking>();
		Assert.True(talk.IsVisible());
		Assert.Equal("Alex", talk.mCharName.GetText());
		// The words are typed in from their first letter.
		host.Run(0.5f);
		Assert.NotEmpty(talk.mText.GetText());
		// The shown text must be a prefix of the whole line, mTotalStr, while it is still being
		// typed.
		Assert.StartsWith(talk.mText.GetText(), talk.mText.mTotalStr);
		Assert.Equal(money + 20000u, WalletManager.Instance().GetCurrMoney());
		Assert.Equal(5u, FragmentManager.Instance().GetCurFragmentCnt());
		// The first-finish flag is cleared once the reward is paid, which is what keeps it from
		// being paid again.
		Assert.False(cm.IsFirsitFinish(1));
		// At most three taps; the loop ends as soon as the talk hides, and the bound keeps a stuck
		// talk from running forever.
		for (int i = 0; i < 3 && talk.IsVisible(); i++)
		{
			talk.OnButtonClick(talk.mInvisibleBtn, 0);
			host.Run(0.5f);
		}
		Assert.False(talk.IsVisible());
	}

	[Fact]
	public void ALockedStageIsRefusedAndItsUnlockAllOfferGoesToThePurchaseWhichOpensOnlyWhenPaid()
	{
		GameHost host = StartWithCar(TestGame.NewPrefsFile());
		UipHome home = TestGame.Page<UipHome>();
		// On a fresh save the stations button does nothing: home stays and the stations page never
		// shows.
		home.OnButtonClick(home.mBottomPad.mStationsBtn, 0);
		host.Run(0.5f);
		Assert.True(home.IsVisible());
		Assert.False(TestGame.Page<UipStations>().IsVisible());

		UipSubCareer sub = OpenChapter(host);
		sub.OnButtonClick(sub.mRightSelectBtn, 0);
		// Stage 2 is locked, so challenge opens the purchase offer instead of the ready page, and
		// no play is counted.
		sub.OnButtonClick(sub.mSCRightPad.mBtnChanllenge, 0);
		host.Run(1f);
		UipBuyItems offer = TestGame.Page<UipBuyItems>();
		Assert.True(offer.IsVisible());
		Assert.False(TestGame.Page<UipRaceReady>().IsVisible());
		Assert.Equal(0, CareerManager.Instance().GetTotoalPlay());

		// OK without a paid order changes nothing: stage 2 and chapter 2 stay locked.
		offer.OnButtonClick(offer.mOKButton, 0);
		host.Run(2f);
		Assert.True(CareerManager.Instance().GetCareerChildIsLock(1, 1));
		Assert.True(CareerManager.Instance().GetCareerIsLock(2));
		Assert.True(sub.mSelectMapBox.mLockBox.IsVisible());

		sub.OnButtonClick(sub.mSCRightPad.mBtnChanllenge, 0);
		host.Run(1f);
		// Makes the next order succeed, so this OK unlocks stage 2 and chapter 2 while the
		// selection stays on stage 2.
		Device.PayNextOrderForTest();
		offer.OnButtonClick(offer.mOKButton, 0);
		host.Run(2f);
		Assert.False(CareerManager.Instance().GetCareerChildIsLock(1, 1));
		Assert.False(CareerManager.Instance().GetCareerIsLock(2));
		Assert.Equal("2 / 4", sub.mStageLabel.GetText());
		Assert.False(sub.mSelectMapBox.mLockBox.IsVisible());

		// Every chapter open: back on the story page, all five boxes are open.
		UipTopBar bar = TestGame.Page<UipTopBar>();
		bar.OnButtonClick(bar.mBackBtn, 0);
		host.Run(1f);
		UipStory story = TestGame.Page<UipStory>();
		Assert.True(story.IsVisible());
		Assert.All(story.mCareerBox, box => Assert.False(box.IsLocked()));
	}

	[Fact]
	public void BestTimeAndMedalsOnlyImproveTheLastStageOpensTheNextChapterAndTheChapterRewardIsPaidOnce()
	{
		string prefs = TestGame.NewPrefsFile();
		GameHost host = TestGame.StartAtHome(prefs);
		uint money = WalletManager.Instance().GetCurrMoney();
		CareerManager cm = CareerManager.Instance();
		CareerChildData first = cm.GetCareer(1).mChildData[0];
		CareerChildData last = cm.GetCareer(1).mChildData[3];
		// SaveCareer keeps the lowest time and the highest star count separately: 50 then 60 keeps
		// 50, 1 then 3 stars gives 3, and 40 with 2 stars lowers the time to 40 but keeps 3 stars.
		cm.SaveCareer(first, 50f, 1);
		cm.SaveCareer(first, 60f, 3);
		Assert.Equal(50f, cm.GetBestTime(1, 0));
		Assert.Equal(3, cm.GetStarCount(1, 0));
		cm.SaveCareer(first, 40f, 2);
		Assert.Equal(40f, cm.GetBestTime(1, 0));
		Assert.Equal(3, cm.GetStarCount(1, 0));

		// UnlockNextMap on a stage opens the next one; on the chapter's last (index 3) it opens
		// chapter 2, whose second stage stays locked.
		cm.UnlockNextMap(first);
		Assert.False(cm.GetCareerChildIsLock(1, 1));
		cm.UnlockNextMap(cm.GetCareer(1).mChildData[1]);
		cm.UnlockNextMap(cm.GetCareer(1).mChildData[2]);
		Assert.False(cm.GetCareerChildIsLock(1, 3));
		Assert.True(cm.GetCareerIsLock(2));
		cm.UnlockNextMap(last);
		Assert.False(cm.GetCareerIsLock(2));
		Assert.True(cm.GetCareerChildIsLock(2, 1));

		// Each win of the chapter's duel asks for the reminder; the reward is paid the first time only.
		UipHome home = TestGame.Page<UipHome>();
		// Hiding and showing home makes it handle the reminder; the wallet stays at money + 20000
		// after both rounds, so the second win pays nothing.
		for (int i = 0; i < 2; i++)
		{
			cm.RemindFinish(1);
			home.Hide();
			home.Show();
			host.Run(1f);
			Assert.False(cm.IsNeedRemindFinish());
			Assert.Equal(money + 20000u, WalletManager.Instance().GetCurrMoney());
		}

		// Chapter 2's last stage opens chapter 3, which the story page then opens.
		cm.UnlockNextMap(cm.GetCareer(2).mChildData[0]);
		// Chapter 2 has two stages ("1 / 2" below), so unlocking from its index 1 opens chapter 3.
		cm.UnlockNextMap(cm.GetCareer(2).mChildData[1]);
		Assert.False(cm.GetCareerIsLock(3));
		home.OnButtonClick(home.mBottomPad.mCareerBtn, 0);
		host.Run(2f);
		UipStory story = TestGame.Page<UipStory>();
		// The story page opens on the newest open chapter, chapter 3.
		Assert.Equal("City Ghosts", story.mCareerName.GetText());
		story.OnButtonClick(story.mGoBtn, 0);
		host.Run(1f);
		Assert.Equal("1 / 2", TestGame.Page<UipSubCareer>().mStageLabel.GetText());
		TestGame.Quit(host);

		// Start, not StartAtHome, reloads the save without the home page, so no reminder runs:
		// chapter 2's flag, set when its last stage opened chapter 3, is still pending while
		// chapter 1's stays cleared.
		TestGame.Start(prefs);
		cm = CareerManager.Instance();
		Assert.Equal(40f, cm.GetBestTime(1, 0));
		Assert.Equal(3, cm.GetStarCount(1, 0));
		Assert.False(cm.GetCareerIsLock(2));
		Assert.False(cm.GetCareer(1).mChildData[3].mIsLock);
		Assert.False(cm.IsFirsitFinish(1));
		Assert.True(cm.IsFirsitFinish(2));
	}

	/// <summary>
	/// Buys the garage's selected car and leaves the shop; every race here needs a bought car.
	/// </summary>
	static GameHost StartWithCar(string prefs)
	{
		GameHost host = TestGame.StartAtHome(prefs);
		UipHome home = TestGame.Page<UipHome>();
		home.OnButtonClick(home.mBottomPad.mGarageBtn, 0);
		host.Run(1f);
		UipCarShop shop = TestGame.Page<UipCarShop>();
		shop.OnButtonClick(shop.mRightPad.mBuyBtn, 0);
		shop.OnButtonClick(shop.mBackBtn, 0);
		host.Run(1f);
		Assert.True(GarageManager.Instance().IsSelectedCarBuy());
		return host;
	}

	/// <summary>Home's career button, the story page's go button: the stages of chapter 1.</summary>
	static UipSubCareer OpenChapter(GameHost host)
	{
		UipHome home = TestGame.Page<UipHome>();
		home.OnButtonClick(home.mBottomPad.mCareerBtn, 0);
		host.Run(2f);
		UipStory story = TestGame.Page<UipStory>();
		Assert.True(story.IsVisible());
		story.OnButtonClick(story.mGoBtn, 0);
		host.Run(1f);
		UipSubCareer sub = TestGame.Page<UipSubCareer>();
		Assert.True(sub.IsVisible());
		return sub;
	}

	/// <summary>The chosen stage's challenge, the ready page's go, then driven to the result page.</summary>
	static UipRaceResult Race(GameHost host, UipSubCareer sub)
	{
		// Runs the selected stage to its result page; the returned page may still be hidden, and
		// callers assert its visibility.
		sub.OnButtonClick(sub.mSCRightPad.mBtnChanllenge, 0);
		host.Run(1f);
		UipRaceReady ready = TestGame.Page<UipRaceReady>();
		Assert.True(ready.IsVisible());
		ready.OnButtonClick(ready.mGoOnBtn, 0);
		host.Run(5f);
		// Five seconds after go, some race mode is active, so the race really started.
		Assert.NotEqual(EGameCtrlMode.NotPlaying, Singleton<GameCtrlManager>.Instance().GetCurMode());
		UipRaceResult result = TestGame.Page<UipRaceResult>();
		// Up to 120 rounds of 50 driven frames; either speed-tips page that pops up is closed so
		// input reaches the car again.
		for (int i = 0; i < 120 && !result.IsVisible(); i++)
		{
			UipNormalSpeedTips tips = TestGame.Page<UipNormalSpeedTips>();
			if (tips.IsVisible())
				tips.OnButtonClick(tips.mOKBtn, 0);
			UipAgainstSpeedTips tips2 = TestGame.Page<UipAgainstSpeedTips>();
			if (tips2.IsVisible())
				tips2.OnButtonClick(tips2.mOKBtn, 0);
			for (int f = 0; f < 50; f++)
				Steer(host);
		}
		return result;
	}

	/// <summary>Holds the accelerator and steers toward the track a little ahead.</summary>
	static void Steer(GameHost host)
	{
		InputManager im = InputManager.Instance();
		Player hp = Singleton<PlayerManager>.Instance().GetHostPlayer();
		float turn = 0f;
		if (hp != null)
		{
			// Aims at the track point GetCPLocation gives for 25, relative to the car.
			Vector3 to = hp.GetCPLocation(25f, false) - hp.GetPosition();
			Vector3 dir = hp.GetDirection();
			// The y part of dir × to over the distance: facing +z with the target at +x gives (1·1
			// − 0)/1 = 1, a right turn; the 0.01 avoids dividing by zero on top of the point.
			turn = -(dir.x * to.z - dir.z * to.x) / (to.magnitude + 0.01f);
		}
		im.SetScreenInput(EScreenKey.Accelerate, true);
		// A ±0.05 dead zone leaves both steering keys off when the car is nearly aligned.
		im.SetScreenInput(EScreenKey.Left, turn < -0.05f);
		im.SetScreenInput(EScreenKey.Right, turn > 0.05f);
		// One frame per call, so Race's 50 calls are 50 frames.
		host.Run(GameHost.FrameStep);
	}

	/// <summary>
	/// From the ready page that the result's main menu reopens, back to the home page with the top
	/// bar's back button: one page at a time, the button itself not shown on home.
	/// </summary>
	static void BackHome(GameHost host)
	{
		UipTopBar bar = TestGame.Page<UipTopBar>();
		UiPage shown = TestGame.Page<UipRaceReady>();
		// Each press must hide the page shown and show the next of stage page, story and home, in
		// that order.
		foreach (Type back in new Type[] { typeof(UipSubCareer), typeof(UipStory), typeof(UipHome) })
		{
			Assert.True(shown.IsVisible() && bar.mBackBtn.IsVisible());
			bar.OnButtonClick(bar.mBackBtn, 0);
			host.Run(0.5f);
			Assert.False(shown.IsVisible());
			shown = Singleton<UiManager>.Instance().GetUiPage(back);
			Assert.True(shown.IsVisible());
		}
		// On home the back button is hidden, so there is no further page to go back to.
		Assert.False(bar.mBackBtn.IsVisible());
		// Gives home a second, in which the tests expect any chapter talk and its reward to
		// appear.
		host.Run(1f);
	}
}
