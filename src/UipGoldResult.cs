/*
 * Shows the end-of-race results page for career (story), quick match and tutorial races. A
 * Show*Result method records the win flag, money counts and mode, fills in rank, times, stars and
 * badge, then calls Show. OnShow registers the page with the ranker, privilege, purchase,
 * test-drive, share and chest managers, which call back through the interface methods, and OnHide
 * unregisters it. On a win, OnShow starts a chained animation: the panel and buttons pop in, then
 * the rank text, then the money counter. Button presses go through DoButtonAction, which on a
 * first win dispatches the stage gift before restarting, advancing or leaving.
 */
using System;
using UnityEngine;

[Serializable]
public class UipGoldResult : UiPage, IChest, IDoubleReward, IPurchase, IRanker, IShareWX, ITestDrive, ITutorial
{
	public UiBox mBackGroundImage;
	public UiBox mItemEffect;
	public GoldResultMidPad mMidPad;
	public UiBox mRankText;
	public UiNumber mRank;
	public UiButton mBtnRestart;
	public UiButton mBtnNext;
	public UiButton mBtnMainMenu;
	public UiButton mBtnShareWX;
	public UiBox mWXReward;
	public UiLabel mLoseTips;
	public UiBox mChestBox;
	public UiAnimLabel mChestLabel;
	public UiBox mDoubleBox;
	public UiBox mChestLogo;
	public UiBox mChestCountBg;
	public UiLabel mChestCount;
	public UiButton mBtnOpenChest;
	public UiButton mBtnPurchase;
	public UiBox mDoubleBg1;
	public UiToggleBox mBtni;
	public Texture2D[] mAmazingTexture;
	public int mTestStarCnt = 3;
	/// <summary>
	/// Duration in seconds of each star's bounce from scale 8 down to 1 in SetStarCount.
	/// </summary>
	public float mTestScaleTime = 0.30f;
	public float mTestScalePriod = 0.35f;
	/// <summary>
	/// Stagger step: star i appears after mDelayTime * i seconds, and the rank text waits this long
	/// before popping in.
	/// </summary>
	public float mDelayTime = 0.1f;
	public float mScaleFrom = 4.0f;
	public float mAnimTime = 0.5f;
	/// <summary>
	/// True only after the seven-argument ShowResult. It selects CareerManager over
	/// QuickMatchManager data in DoNext, DoBackToMainMenu and ShowToast, and gates RemindLoseTip.
	/// </summary>
	bool mStroyMode;
	/// <summary>
	/// OnShow reads this, so each Show*Result method sets it before calling Show. It also decides
	/// whether the first button press dispatches a gift.
	/// </summary>
	bool mIsWin;
	/// <summary>
	/// Cleared in OnShow and set by ShowResult when a test-drive page was raised or the test drive
	/// was reset. While it is set, AnimCallBack skips the recommend page after a loss.
	/// </summary>
	bool mPopTestDrive;
	float mTotalTime = 1f;
	/// <summary>
	/// Seconds accumulated by Tick once the show animation has finished and mPlay is set.
	/// </summary>
	float mTimePass;
	bool mPlay;
	uint mGetMoneyCount;
	uint mPickMoneyCount;
	uint mAdditionMoneyCount;
	private UipTutorial mTalkTutorial;
	protected override void CreateChild()
	{
		AddControl(mBackGroundImage);
		AddControl(mItemEffect);
		AddControl(mMidPad);
		AddControl(mLoseTips);
		AddControl(mChestBox);
		AddControl(mChestLabel);
		AddControl(mBtnOpenChest);
		AddControl(mChestCountBg);
		AddControl(mChestCount);
		AddControl(mBtnPurchase);
		AddControl(mRankText);
		AddControl(mRank);
		AddControl(mBtnRestart);
		AddControl(mBtnNext);
		AddControl(mBtnMainMenu);
		AddControl(mBtnShareWX);
		AddControl(mWXReward);
	}

	protected override void Init()
	{
		// Only a player in their first game is registered for tutorial notifications;
		// OnTutorialAction checks the same flag again before acting.
		if (PlayerInfoManager.Instance().GetIsFirstInGame())
		{
			TutorialMaskManager.Instance().RegisterNotify((ITutorial)this);
		}
	}

	protected override void OnShow()
	{
		// Reset on every show; ShowResult may set it again after its own Show call, and
		// AnimCallBack reads it later.
		mPopTestDrive = false;
		Singleton<UiPageAnimationManager>.Instance().AnimPageFadeIn(this, "Show", UiPageAnimationManager.EaseType.linear);
		Singleton<UiPageAnimationManager>.Instance().AnimScalePopup(this, "Show", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 80, 60, 30, 30, 0.2f, 0.2f);
		mBackGroundImage.SetTexture(Singleton<UiManager>.Instance().GetBlackTexture());
		// A loss shows a tip from HelpTipsManager; a win hides the tip and starts the pop-in chain
		// that ends with the money counter.
		if (!mIsWin)
		{
			mLoseTips.SetText(HelpTipsManager.Instance().GetLoseTips());
			mLoseTips.Show();
		}
		else
		{
			mLoseTips.Hide();
			PlayWinGameAnim();
		}
		// The chest badge is refreshed from PlayerInfoManager each time the page is shown, after
		// the result methods have called ChestAddition on a win.
		ReFlashChest();
		mBtnOpenChest.SetVisible(true);
		// The purchase button and the double-reward box are driven by the same CanDoubleReward
		// check with opposite signs, so one shows when the other hides.
		mBtnPurchase.SetVisible(!WalletManager.Instance().CanDoubleReward());
		mDoubleBox.SetVisible(WalletManager.Instance().CanDoubleReward());
		// Each registration here is matched by an UnRegisterNotify call in OnHide.
		PlayerRankerManager.Instance().RegisterNotify(this);
		PrivilegeManager.Instance().RegisterNotify(this);
		PurchaseManager.Instance().RegisterNotify(this);
		TestDriveManager.Instance().RegisterNotify(this);
		ShareManager.Instance().RegisterNotify(this);
		ChestManager.Instance().RegisterNotify(this);
		// The share reward marker stays visible until today's share is done; OnFinishShare
		// re-evaluates it.
		mWXReward.SetVisible(!ShareManager.Instance().isShareToday());
	}

	protected override void OnHide()
	{
		PlayerRankerManager.Instance().UnRegisterNotify(this);
		PrivilegeManager.Instance().UnRegisterNotify(this);
		PurchaseManager.Instance().UnRegisterNotify(this);
		TestDriveManager.Instance().UnRegisterNotify(this);
		ShareManager.Instance().UnRegisterNotify(this);
		ChestManager.Instance().UnRegisterNotify(this);
	}

	public virtual void ShowContinueButton()
	{
	}

	public override void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
	{
		// Runs when the "Show" fade and scale started in OnShow complete. It starts the Tick timer
		// and the badge scale animation.
		if (animInfo.mAnimName == "Show")
		{
			mPlay = true;
			mMidPad.mAmazingBox.PlayScaleAnim();
			// The recommend page opens only for a returning player who lost and got no test-drive
			// prompt. Story data is tried first, then quick match data.
			if (!PlayerInfoManager.Instance().GetIsFirstInGame())
			{
				if (mIsWin)
				{
					return;
				}
				if (!mPopTestDrive)
				{
					UipRecommend uipRecommend = (UipRecommend)Singleton<UiManager>.Instance().GetUiPage(typeof(UipRecommend));
					CareerChildData lastCareerChildData = CareerManager.Instance().GetLastCareerChildData();
					if (lastCareerChildData == null)
					{
						lastCareerChildData = QuickMatchManager.Instance().GetLastCareerChildData();
					}
					if (uipRecommend && lastCareerChildData != null)
					{
						uipRecommend.ShowRecommend(lastCareerChildData);
					}
				}
			}
		}
	}

	protected override void Tick(float deltaTime)
	{
		if (mPlay)
		{
			mTimePass += deltaTime;
		}
	}

	/// <summary>
	/// Tutorial races always count as a win with three stars and the first badge texture. The money
	/// counter target is set later by PlayMoneyAnimm at the end of the win animation, and
	/// mGetMoneyCount keeps its earlier value.
	/// </summary>
	public virtual void ShowTutorialResult(float time, int rank, int getMoney, float bestTime)
	{
		mIsWin = true;
		mPickMoneyCount = (uint)getMoney;
		PlayerInfoManager.Instance().ChestAddition(1);
		mChestBox.Show();
		mChestLabel.Show();
		mStroyMode = false;
		mMidPad.mNotFinish.Hide();
		mRank.Show();
		int starCount = 3;
		mMidPad.mAmazingBox.SetTexture(mAmazingTexture[0]);
		SetStarCount((uint)starCount);
		this.mRank.SetCurValue(rank);
		mMidPad.mBestTime.SetTime(bestTime);
		mMidPad.mResultTime.Show();
		mMidPad.mResultTime.SetTime(time);
		Show();
	}

	/// <summary>
	/// Quick-match result. A win at rank 1 to 3 earns 4 - rank stars (rank 1 gives 3, rank 3 gives
	/// 1) and other ranks earn 0. A loss gets 0 stars and badge texture 3, while a win gets texture
	/// rank - 1.
	/// </summary>
	public virtual void ShowQuickResult(bool isWin, bool newRecord, float time, int rank, int getMoney, int pickMoney, float bestTime)
	{
		mStroyMode = false;
		mIsWin = isWin;
		mGetMoneyCount = (uint)getMoney;
		mPickMoneyCount = (uint)pickMoney;
		if (isWin)
		{
			PlayerInfoManager.Instance().ChestAddition(1);
			mChestBox.Show();
			mChestLabel.Show();
			mMidPad.mNotFinish.Hide();
			mRank.Show();
		}
		else
		{
			mChestBox.Hide();
			mChestLabel.Hide();
			mMidPad.mNotFinish.Show();
			mRank.Hide();
		}
		mRank.SetCurValue(rank);
		int starCount = 0;
		if (rank <= 3)
		{
			starCount = ((!isWin) ? 0 : (3 - rank + 1));
		}
		mMidPad.mAmazingBox.SetTexture(mAmazingTexture[(!isWin) ? 3 : (rank - 1)]);
		SetStarCount((uint)starCount);
		CareerChildData lastCareerChildData = QuickMatchManager.Instance().GetLastCareerChildData();
		// Toast on a first place unless the finished quick-match child has id 9.
		if (lastCareerChildData != null && 1 == rank && lastCareerChildData.mChildId != 9)
		{
			ShowToast();
		}
		mRank.SetCurValue(rank);
		mMidPad.mBestTime.SetTime(bestTime);
		mMidPad.mPickUpMoney.SetTargetNum((int)mPickMoneyCount);
		mMidPad.mResultTime.Show();
		mMidPad.mResultTime.SetTime(time);
		Show();
		// The car bag check uses the same quick-match data fetched above and runs after Show.
		QuickMatchManager.Instance().CheckCarBag(lastCareerChildData, mIsWin);
	}

	/// <summary>
	/// Career (story) result with the same star and badge rules as ShowQuickResult, plus career
	/// bookkeeping. A loss on career level 1 is recorded, and a loss may raise the test-drive page.
	/// </summary>
	public virtual void ShowResult(bool isWin, bool newRecord, float time, int rank, int getMoney, int pickMoney, float bestTime)
	{
		mStroyMode = true;
		mIsWin = isWin;
		mGetMoneyCount = (uint)getMoney;
		mPickMoneyCount = (uint)pickMoney;
		if (isWin)
		{
			PlayerInfoManager.Instance().ChestAddition(1);
			mChestBox.Show();
			mChestLabel.Show();
			mMidPad.mNotFinish.Hide();
			mRank.Show();
		}
		else
		{
			mChestBox.Hide();
			mChestLabel.Hide();
			mMidPad.mNotFinish.Show();
			mRank.Hide();
		}
		int starCount = 0;
		if (rank <= 3)
		{
			starCount = ((!isWin) ? 0 : (3 - rank + 1));
		}
		mMidPad.mAmazingBox.SetTexture(mAmazingTexture[(!isWin) ? 3 : (rank - 1)]);
		SetStarCount((uint)starCount);
		CareerChildData lastCareerChildData = CareerManager.Instance().GetLastCareerChildData();
		if (lastCareerChildData != null && 1 == lastCareerChildData.mCareerLevel && !isWin)
		{
			CareerManager.Instance().UpdateLoseFirstGame(lastCareerChildData.mChildId);
		}
		// The toast is skipped only when mCareerLevel and mMatchType both equal 4; level 4 with
		// match type 2, for example, still shows it.
		if (1 == rank && lastCareerChildData != null && (lastCareerChildData.mCareerLevel != 4 || lastCareerChildData.mMatchType != 4))
		{
			ShowToast();
		}
		mRank.SetCurValue(rank);
		mMidPad.mBestTime.SetTime(bestTime);
		mMidPad.mPickUpMoney.SetTargetNum((int)mPickMoneyCount);
		mMidPad.mResultTime.Show();
		mMidPad.mResultTime.SetTime(time);
		Show();
		CareerManager.Instance().CheckCarBag(lastCareerChildData, mIsWin);
		// Test-drive prompt after a loss if the manager asks for it. mPopTestDrive is set after
		// Show so that AnimCallBack does not also open the recommend page.
		if (!isWin && TestDriveManager.Instance().CheckRemindTestDrive(lastCareerChildData))
		{
			UipTestDrive uipTestDrive = (UipTestDrive)Singleton<UiManager>.Instance().GetUiPage(typeof(UipTestDrive));
			if ((bool)uipTestDrive)
			{
				uipTestDrive.ShowTestDrive(lastCareerChildData);
				mPopTestDrive = true;
			}
		}
		// A true result from ResetTestDrive also counts as a test-drive popup for AnimCallBack.
		if (TestDriveManager.Instance().ResetTestDrive())
		{
			mPopTestDrive = true;
		}
	}

	/// <summary>
	/// Minimal overload that updates only the win flag and hides the race time. Stars, rank, money
	/// and mStroyMode keep whatever an earlier call set.
	/// </summary>
	public virtual void ShowResult(bool isWin)
	{
		mIsWin = isWin;
		mMidPad.mResultTime.Hide();
		Show();
	}

	public virtual void SetGetMoney(int getMoney)
	{
		mGetMoneyCount = (uint)getMoney;
	}

	public virtual void SetPickMoney(int pickMoney)
	{
		mPickMoneyCount = (uint)pickMoney;
	}

	public virtual void SetRank(int rank)
	{
		this.mRank.SetCurValue(rank);
	}

	/// <summary>
	/// Only on a story-mode loss on career level 1, child 2, replaces the lose tip with message
	/// 1108.
	/// </summary>
	private void RemindLoseTip()
	{
		if (!mStroyMode || mIsWin)
		{
			return;
		}
		CareerChildData lastCareerChildData = CareerManager.Instance().GetLastCareerChildData();
		if (lastCareerChildData != null && 1 == lastCareerChildData.mCareerLevel && 2 == lastCareerChildData.mChildId)
		{
			mLoseTips.SetText(GameMessageManager.Instance().GetString(1108));
		}
	}

	/// <summary>
	/// Restart, next and main menu share one pattern. On a win whose stage gift has not been
	/// dispatched, the gift is marked dispatched first so later presses skip it, and the chosen
	/// action is stored in GiftDispatcher.mCallFunc before dispatching; otherwise the action runs
	/// at once. Chest, purchase and share buttons act directly, and the method always returns
	/// false.
	/// </summary>
	private bool DoButtonAction(UiControl button)
	{
		CareerChildData lastCareerChildData = CareerManager.Instance().GetLastCareerChildData();
		if (button == mBtnRestart)
		{
			if (mIsWin && lastCareerChildData != null && !lastCareerChildData.IsDispatchedGift())
			{
				lastCareerChildData.SetGiftDispatched(true);
				GiftDispatcher.Instance().mCallFunc = delegate
				{
					DoRestart();
				};
				GiftDispatcher.Instance().DispatchGiftByType((EGiftType)lastCareerChildData.mDispatchGiftType, this);
			}
			else
			{
				DoRestart();
			}
		}
		else if (button == mBtnNext)
		{
			if (mIsWin && lastCareerChildData != null && !lastCareerChildData.IsDispatchedGift())
			{
				lastCareerChildData.SetGiftDispatched(true);
				GiftDispatcher.Instance().mCallFunc = delegate
				{
					DoNext();
				};
				GiftDispatcher.Instance().DispatchGiftByType((EGiftType)lastCareerChildData.mDispatchGiftType, this);
			}
			else
			{
				DoNext();
			}
		}
		else if (button == mBtnMainMenu)
		{
			if (mIsWin && lastCareerChildData != null && !lastCareerChildData.IsDispatchedGift())
			{
				lastCareerChildData.SetGiftDispatched(true);
				GiftDispatcher.Instance().mCallFunc = delegate
				{
					DoBackToMainMenu();
				};
				GiftDispatcher.Instance().DispatchGiftByType((EGiftType)lastCareerChildData.mDispatchGiftType, this);
			}
			else
			{
				DoBackToMainMenu();
			}
		}
		else if (button == mBtnOpenChest)
		{
			DoOpenChest();
		}
		else if (button == mBtnPurchase)
		{
			DoPurchase();
		}
		else if (button == mBtnShareWX)
		{
			ShareManager.Instance().ShareToWX();
		}
		return false;
	}

	private void DoOpenChest()
	{
		ChestManager.Instance().ShowChestPage();
	}

	private void DoPurchase()
	{
		WalletManager.Instance().OrderDoubleReward();
	}

	/// <summary>
	/// In tutorial mode a restart is refused with toast message 1109; otherwise the match restarts.
	/// AcceptTestDrive also lands here.
	/// </summary>
	private void DoRestart()
	{
		if (EGameCtrlMode.Tutorial == Singleton<GameCtrlManager>.Instance().GetCurMode())
		{
			RemindTutorial(GameMessageManager.Instance().GetString(1109));
		}
		else
		{
			Singleton<GameCtrlManager>.Instance().RestartMatch();
		}
	}

	private void RemindTutorial(string str)
	{
		SystemCaller.Instance().CreateToast(str);
	}

	private void DoNext()
	{
		// Tutorial mode simply aborts the match.
		if (EGameCtrlMode.Tutorial == Singleton<GameCtrlManager>.Instance().GetCurMode())
		{
			Singleton<GameCtrlManager>.Instance().AbortMatch();
			return;
		}
		CareerChildData careerChildData = null;
		CareerChildData nextChildData = null;
		LevelData levelDataById = null;
		ChanllengeData chanllengeData = null;
		// On the story path, an unlocked next child becomes the challenge handed to
		// RaceReadyManager before the match is aborted. A locked child, or a locked next career,
		// opens the unlock-all purchase, whose product id depends on IsTel. Missing level data or
		// missing last data leaves the page as it is.
		if (mStroyMode)
		{
			careerChildData = CareerManager.Instance().GetLastCareerChildData();
			if (careerChildData != null)
			{
				nextChildData = CareerManager.Instance().GetNextChildData(careerChildData);
				if (nextChildData != null)
				{
					levelDataById = Singleton<LevelDataManager>.Instance().GetData(nextChildData.mMapId);
					if (levelDataById == null)
					{
						return;
					}
					if (!CareerManager.Instance().GetCareerChildIsLock(nextChildData.mCareerLevel, nextChildData.mChildId))
					{
						chanllengeData = CareerManager.Instance().CareerChanllengeForPage(nextChildData.mMatchType, nextChildData, levelDataById);
						Singleton<RaceReadyManager>.Instance().SetChanllengeData(chanllengeData);
						Singleton<GameCtrlManager>.Instance().AbortMatch();
					}
					else
					{
						if (PlayerRankerManager.Instance().IsTel())
						{
							CareerManager.Instance().PurchaseUnlockAllMap(1244);
						}
						else
						{
							CareerManager.Instance().PurchaseUnlockAllMap(10004);
						}
					}
				}
				else
				{
					CareerData nextCareerData = CareerManager.Instance().GetNextCareerData(careerChildData.mCareerLevel);
					if (nextCareerData != null && CareerManager.Instance().GetCareerIsLock(nextCareerData.mLevel))
					{
						if (PlayerRankerManager.Instance().IsTel())
						{
							CareerManager.Instance().PurchaseUnlockAllMap(1244);
						}
						else
						{
							CareerManager.Instance().PurchaseUnlockAllMap(10004);
						}
					}
					else
					{
						// On the last child of a career, the next career level is selected, capped
						// at 5 (level 3 gives 4, level 5 stays 5). Two pages are popped and the
						// main menu is set to open UipStory. This branch also runs when
						// GetNextCareerData returns null.
						PlayerInfoManager.Instance().SetSelectedFeet((careerChildData.mCareerLevel + 1 <= 5) ? (careerChildData.mCareerLevel + 1) : 5);
						Singleton<UiManager>.Instance().PopPrePage();
						Singleton<UiManager>.Instance().PopPrePage();
						Singleton<GameCtrlManager>.Instance().GetDataMainMenu().SetOpenPage(typeof(UipStory));
						Singleton<GameCtrlManager>.Instance().AbortMatch();
					}
				}
			}
			// The story path always returns here, so the quick-match path below never runs for it.
			return;
		}
		// The quick path mirrors the story path with QuickMatchManager, but its unlock purchase
		// still goes through CareerManager.
		careerChildData = QuickMatchManager.Instance().GetLastCareerChildData();
		if (careerChildData != null)
		{
			nextChildData = QuickMatchManager.Instance().GetNextChildData(careerChildData);
			if (nextChildData != null)
			{
				levelDataById = Singleton<LevelDataManager>.Instance().GetData(nextChildData.mMapId);
				if (levelDataById == null)
				{
					return;
				}
				if (!QuickMatchManager.Instance().GetCareerChildIsLock(nextChildData.mCareerLevel, nextChildData.mChildId))
				{
					chanllengeData = QuickMatchManager.Instance().QuickChanllengeForPage(nextChildData.mMatchType, nextChildData, levelDataById);
					Singleton<RaceReadyManager>.Instance().SetChanllengeData(chanllengeData);
					Singleton<GameCtrlManager>.Instance().AbortMatch();
				}
				else
				{
					if (PlayerRankerManager.Instance().IsTel())
					{
						CareerManager.Instance().PurchaseUnlockAllMap(1244);
					}
					else
					{
						CareerManager.Instance().PurchaseUnlockAllMap(10004);
					}
				}
			}
			else
			{
				// In a quick match with no next child, a win pops one page and opens UipFreeMatch;
				// win or lose, the match is aborted.
				if (mIsWin)
				{
					Singleton<UiManager>.Instance().PopPrePage();
					Singleton<GameCtrlManager>.Instance().GetDataMainMenu().SetOpenPage(typeof(UipFreeMatch));
				}
				Singleton<GameCtrlManager>.Instance().AbortMatch();
			}
		}
	}

	private void DoBackToMainMenu()
	{
		CareerChildData lastCareerChildData = null;
		CareerChildData nextChildData = null;
		// Aborts the match in every case except story mode with no last career data.
		if (mStroyMode)
		{
			lastCareerChildData = CareerManager.Instance().GetLastCareerChildData();
			if (lastCareerChildData != null)
			{
				nextChildData = CareerManager.Instance().GetNextChildData(lastCareerChildData);
				if (nextChildData != null)
				{
					Singleton<GameCtrlManager>.Instance().AbortMatch();
				}
				else
				{
					Singleton<GameCtrlManager>.Instance().AbortMatch();
				}
			}
		}
		else
		{
			Singleton<GameCtrlManager>.Instance().AbortMatch();
		}
		// Tutorial step 11 points the mask at the main menu button (see OnTutorialAction).
		// Pressing it clears and hides the mask and advances to step 12.
		if (11 == TutorialMaskManager.Instance().GetCurrStep())
		{
			TutorialMaskManager.Instance().GetUipTutorialMask().ClearGuestControl();
			TutorialMaskManager.Instance().GetUipTutorialMask().Hide();
			TutorialMaskManager.Instance().GoOnTutorial(12);
		}
	}

	/// <summary>
	/// Builds the toast text: message 1110 when the next child is locked, and in story mode also a
	/// new line and message 1126 when a test drive is available. The toast is created even if
	/// neither applies.
	/// </summary>
	private void ShowToast()
	{
		string text = string.Empty;
		CareerChildData careerChildData = null;
		CareerChildData nextChildData = null;
		if (mStroyMode)
		{
			careerChildData = CareerManager.Instance().GetLastCareerChildData();
			if (careerChildData != null)
			{
				nextChildData = CareerManager.Instance().GetNextChildData(careerChildData);
				if (nextChildData != null && CareerManager.Instance().GetCareerChildIsLock(nextChildData.mCareerLevel, nextChildData.mChildId))
				{
					text += GameMessageManager.Instance().GetString(1110);
				}
			}
			if (TestDriveManager.Instance().GetCurrentCanTestDrive())
			{
				text += "\n" + GameMessageManager.Instance().GetString(1126);
			}
		}
		else
		{
			careerChildData = QuickMatchManager.Instance().GetLastCareerChildData();
			if (careerChildData != null)
			{
				nextChildData = QuickMatchManager.Instance().GetNextChildData(careerChildData);
				if (nextChildData != null && QuickMatchManager.Instance().GetCareerChildIsLock(nextChildData.mCareerLevel, nextChildData.mChildId))
				{
					text += GameMessageManager.Instance().GetString(1110);
				}
			}
		}
		SystemCaller.Instance().CreateToast(text, 2, 1000);
	}

	/// <summary>
	/// All three stars are hidden first. Those up to starCnt start at scale 8 and, after mDelayTime
	/// * i, appear and bounce down to 1 over mTestScaleTime. With starCnt 2 and mDelayTime 0.1,
	/// stars 1 and 2 appear at 0.1 s and 0.2 s and star 3 stays hidden; values above 3 show all
	/// three.
	/// </summary>
	private void SetStarCount(uint starCnt)
	{
		for (int i = 1; i <= 3; i++)
		{
			UiBox uiBox = mMidPad.mGetStarList[i - 1];
			uiBox.Hide();
			if (i <= (int)starCnt)
			{
				uiBox.SetPivotScale(8f, 8f);
				uiBox.RunUiAction(UiSequence.Create(UiDelayTime.Create(mDelayTime * (float)i), UiShow.Create(), UiEaseBounceOut.Create(UiScaleTo.Create(mTestScaleTime, 1f))));
			}
		}
	}

	/// <summary>
	/// Start of the win chain: PlayDiAnim, OnPlayDiAnimCallBack, PlayRankTextAnim,
	/// OnPlayRankTextAnimmCallBack, then PlayMoneyAnimm.
	/// </summary>
	public virtual void PlayWinGameAnim()
	{
		mMidPad.mNotFinish.SetVisible(false);
		PlayDiAnim();
	}

	/// <summary>
	/// Shrinks the middle panel and five buttons to 0.3 and pops each back to 1 with an elastic
	/// ease and a 0.2 s fade-in after 0.1 s, each with its own sequence object. Press scaling is
	/// off meanwhile. Only the main-menu sequence carries the callback, so the chain continues
	/// once, when that button finishes.
	/// </summary>
	private void PlayDiAnim()
	{
		UiCallFunc uiCallFunc = UiCallFunc.Create(this);
		uiCallFunc.mCallFunc = delegate
		{
			OnPlayDiAnimCallBack();
		};
		UiSequence action = UiSequence.CreateWithTwoActions(UiDelayTime.Create(0.1f), UiEaseElasticOut.Create(UiSpawn.Create(UiScaleTo.Create(1f, 1f), UiFadeIn.Create(0.2f))));
		UiSequence uiSequence = UiSequence.CreateWithTwoActions(UiDelayTime.Create(0.1f), UiEaseElasticOut.Create(UiSpawn.Create(UiScaleTo.Create(1f, 1f), UiFadeIn.Create(0.2f))));
		UiSequence uiSequence2 = UiSequence.CreateWithTwoActions(UiDelayTime.Create(0.1f), UiEaseElasticOut.Create(UiSpawn.Create(UiScaleTo.Create(1f, 1f), UiFadeIn.Create(0.2f))));
		UiSequence uiSequence3 = UiSequence.CreateWithTwoActions(UiDelayTime.Create(0.1f), UiEaseElasticOut.Create(UiSpawn.Create(UiScaleTo.Create(1f, 1f), UiFadeIn.Create(0.2f))));
		UiSequence uiSequence4 = UiSequence.CreateWithTwoActions(UiDelayTime.Create(0.1f), UiEaseElasticOut.Create(UiSpawn.Create(UiScaleTo.Create(1f, 1f), UiFadeIn.Create(0.2f))));
		UiSequence action2 = UiSequence.Create(UiDelayTime.Create(0.1f), UiEaseElasticOut.Create(UiSpawn.Create(UiScaleTo.Create(1f, 1f), UiFadeIn.Create(0.2f))), uiCallFunc);
		mMidPad.SetPivotScale(0.3f, 0.3f);
		mBtnOpenChest.SetPivotScale(0.3f, 0.3f);
		mBtnPurchase.SetPivotScale(0.3f, 0.3f);
		mBtnRestart.SetPivotScale(0.3f, 0.3f);
		mBtnNext.SetPivotScale(0.3f, 0.3f);
		mBtnMainMenu.SetPivotScale(0.3f, 0.3f);
		mBtnOpenChest.mPressScaleAnim = false;
		mBtnPurchase.mPressScaleAnim = false;
		mBtnRestart.mPressScaleAnim = false;
		mBtnNext.mPressScaleAnim = false;
		mBtnMainMenu.mPressScaleAnim = false;
		mMidPad.RunUiAction(action);
		mBtnOpenChest.RunUiAction(uiSequence);
		mBtnPurchase.RunUiAction(uiSequence2);
		mBtnRestart.RunUiAction(uiSequence3);
		mBtnNext.RunUiAction(uiSequence4);
		mBtnMainMenu.RunUiAction(action2);
	}

	private void OnPlayDiAnimCallBack()
	{
		mBtnOpenChest.mPressScaleAnim = true;
		mBtnPurchase.mPressScaleAnim = true;
		mBtnRestart.mPressScaleAnim = true;
		mBtnNext.mPressScaleAnim = true;
		mBtnMainMenu.mPressScaleAnim = true;
		PlayRankTextAnim();
	}

	/// <summary>
	/// The rank text starts at scale 6, appears after mDelayTime and bounces to 1 over 0.3 s; the
	/// appended callback then starts the money counter.
	/// </summary>
	public virtual void PlayRankTextAnim()
	{
		UiCallFunc uiCallFunc = UiCallFunc.Create(this);
		uiCallFunc.mCallFunc = delegate
		{
			OnPlayRankTextAnimmCallBack();
		};
		mRankText.SetPivotScale(6f, 6f);
		UiSequence action = UiSequence.Create(UiDelayTime.Create(mDelayTime), UiShow.Create(), UiEaseBounceOut.Create(UiScaleTo.Create(0.3f, 1f)));
		mRankText.RunUiAction(UiSequence.CreateWithTwoActions(action, uiCallFunc));
	}

	private void OnPlayRankTextAnimmCallBack()
	{
		PlayMoneyAnimm();
	}

	/// <summary>
	/// Quick and story results already set this target before Show; for tutorial results this is
	/// the only place it is set.
	/// </summary>
	public virtual void PlayMoneyAnimm()
	{
		mMidPad.mPickUpMoney.SetTargetNum((int)mPickMoneyCount);
	}

	/// <summary>
	/// The badge shows the chest count with "+" appended above 99 (120 gives "120+"); a count of 0
	/// hides both badge and background.
	/// </summary>
	public virtual void ReFlashChest()
	{
		int num = (int)PlayerInfoManager.Instance().GetChestCount();
		string text = num.ToString();
		if (num > 99)
		{
			text += "+";
		}
		mChestCount.SetText(text);
		mChestCountBg.SetVisible(num > 0);
		mChestCount.SetVisible(num > 0);
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		// Only click type 0 triggers an action; other types are ignored.
		if (type == 0)
		{
			DoButtonAction(button);
		}
	}

	public virtual void UpdateRanker(G2C_TopList lisr)
	{
	}

	public virtual void UpdateWinnerList(G2C_WinnerList lisr)
	{
	}

	public virtual void GetIMSI(string str)
	{
		// Opens the chest page only when PlayerRankerManager reports IsGetCode.
		if (PlayerRankerManager.Instance().IsGetCode())
		{
			ChestManager.Instance().ShowChestPage();
		}
	}

	public virtual void UpdateRankerText(G2C_GetRankInfo info)
	{
	}

	public virtual void UpdateRankScore(int result)
	{
	}

	/// <summary>
	/// Step 10 opens the talk page with message 1196, passing 11 to SetupPage. Step 11 adds the
	/// control named "MainMenu" as the mask's guest control, points the arrow at it and shows the
	/// mask, which DoBackToMainMenu later clears.
	/// </summary>
	public virtual void OnTutorialAction(int step)
	{
		if (!PlayerInfoManager.Instance().GetIsFirstInGame())
		{
			return;
		}
		if (10 == step)
		{
			mTalkTutorial = (UipTutorial)Singleton<UiManager>.Instance().GetUiPage(typeof(UipTutorial));
			string talkWord = GameMessageManager.Instance().GetString(1196);
			mTalkTutorial.SetupPage(talkWord, 11);
		}
		else if (11 == step)
		{
			TutorialMaskManager.Instance().GetUipTutorialMask().AddGuestControl(GetControl("MainMenu"));
			TutorialMaskManager.Instance().GetUipTutorialMask().SetArrowPoint(GetControl("MainMenu"));
			TutorialMaskManager.Instance().GetUipTutorialMask().RefreshMask();
			TutorialMaskManager.Instance().GetUipTutorialMask().Show();
		}
	}

	public virtual void OnPurchaseDoubleReward(bool isFinished)
	{
		// Only the purchase button is updated here; the double-reward box keeps the visibility set
		// in OnShow.
		mBtnPurchase.SetVisible(!WalletManager.Instance().CanDoubleReward());
	}

	/// <summary>
	/// Success and failure both end the gift dispatch started in DoButtonAction.
	/// </summary>
	public virtual void onPurchaseSuccessed(int type)
	{
		GiftDispatcher.Instance().EndDispatchGift();
	}

	public virtual void onPurchaseFailed()
	{
		GiftDispatcher.Instance().EndDispatchGift();
	}

	public virtual void AcceptTestDrive()
	{
		DoRestart();
	}

	public virtual void OnFinishShare()
	{
		mWXReward.SetVisible(!ShareManager.Instance().isShareToday());
	}

	public virtual void OnRefreshChest()
	{
		ReFlashChest();
	}

	public virtual void OnUploadPhoneNum()
	{
	}

	public virtual void OnGiveUpUploadPhoneNum()
	{
	}
}
