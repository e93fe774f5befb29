/*
 * Shows the result of a finished race and routes the player onward. The ShowTutorialResult,
 * ShowQuickResult, ShowAgainstResult and ShowResult entry points fill the rank, stars, banner,
 * times and money counters, then call Show, which runs OnShow and the fade/scale animation named
 * "Show". The mIsWin and mStroyMode flags they set steer the rest: OnShow branching, the
 * post-animation recommendation, the Next and Main Menu flows, and whether career or quick-match
 * data is read. On a win, PlayDiAnim, PlayRankTextAnim and PlayMoneyAnimm run as a chain through
 * action callbacks. OnShow registers the page as a listener with six managers, and OnHide
 * unregisters it from those and from the tutorial manager.
 */
using System;
using UnityEngine;

[Serializable]
	public class UipRaceResult : UiPage, IChest, IDoubleReward, IPurchase, IRanker, IShareWX, ITestDrive, ITutorial
	{
		/// <summary>
		/// Set to the black texture in OnShow each time the page opens.
		/// </summary>
		public UiBox mBackGroundImage;
		public UiBox mItemEffect;
		/// <summary>
		/// Holds the banner, star list, best/result times, not-finished marker and the money and
		/// fragment counters that the entry points and PlayMoneyAnimm fill.
		/// </summary>
		public RaceResultMidPad mMidPad;

		/// <summary>
		/// Together with mRank, this is hidden when the win animation starts and revealed by
		/// PlayRankTextAnim.
		/// </summary>
		public UiBox mRankText;
		public UiNumber mRank;

		public UiButton mBtnRestart;
		public UiButton mBtnNext;
		public UiButton mBtnMainMenu;
		/// <summary>
		/// Calls ShareManager.ShareToWX. mWXReward stays visible until ShareManager reports a share
		/// made today, and it is refreshed again in OnFinishShare.
		/// </summary>
		public UiButton mBtnShareWX;
		public UiBox mWXReward;
		/// <summary>
		/// Visible only after a loss, when OnShow fills it with a tip from HelpTipsManager.
		/// </summary>
		public UiLabel mLoseTips;

		//Chest Variable
		public UiBox mChestBox;
		public UiAnimLabel mChestLabel;
		/// <summary>
		/// Shown exactly when WalletManager.CanDoubleReward is true, while mBtnPurchase is shown in
		/// the opposite case.
		/// </summary>
		public UiBox mDoubleBox;
		public UiBox mChestLogo;
		public UiBox mChestCountBg;
		public UiLabel mChestCount;
		public UiButton mBtnOpenChest;

		public UiButton mBtnPurchase;
		public UiBox mDoubleBg1;
		public UiToggleBox mBtni;

		// One slot per rank banner (1st to 3rd) and the loss banner, as the page's prefab holds them.
		public Texture2D[] mAmazingTexture = new Texture2D[4];

		public int mTestStarCnt = 3;
		/// <summary>
		/// Duration of each star's bounce from scale 8 down to 1 in SetStarCount.
		/// </summary>
		public float mTestScaleTime = 0.3f;
		public float mTestScalePriod = 0.35f;

		//Play Come In Motion
		public float mDelayTime = 0.1f;
		public float mScaleFrom = 4f;
		public float mAnimTime = 0.5f;

		/// <summary>
		/// True for the career entry points (ShowResult and ShowAgainstResult) and false for quick
		/// and tutorial results. It selects CareerManager or QuickMatchManager in DoNext,
		/// DoBackToMainMenu, ShowToast and RemindLoseTip.
		/// </summary>
		private bool mStroyMode;
		
		private bool mIsWin;

		/// <summary>
		/// Cleared by OnShow during Show(). The career entry points set it only after Show() has
		/// returned, so a test-drive offer made for this result still survives to AnimCallBack and
		/// stops the recommend page from opening.
		/// </summary>
		private bool mPopTestDrive = false;
		
		private float mTotalTime = 1.0f;
		private float mTimePass = 0f;
		
		/// <summary>
		/// Becomes true when the "Show" animation completes, and from then on Tick accumulates
		/// frame time into mTimePass.
		/// </summary>
		private bool mPlay;
		
		/// <summary>
		/// The four counts are stored by the entry points and pushed into the mid-pad counters by
		/// PlayMoneyAnimm at the end of the win animation chain.
		/// </summary>
		private uint mGetMoneyCount;
		private uint mPickMoneyCount;
		private uint mAdditionMoneyCount;
		private uint mGetFragmentCount;
		
		/// <summary>
		/// Fetched at tutorial step 10 to show the tutorial dialogue.
		/// </summary>
		private UipTutorial mTalkTutorial;

		/// <summary>
		/// Registers the child controls with the page so it manages them.
		/// </summary>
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
		
		/// <summary>
		/// Listens for tutorial steps only during the first game, so that OnTutorialAction can
		/// drive steps 10 and 11 here.
		/// </summary>
		protected override void Init()
		{
			if (PlayerInfoManager.Instance().GetIsFirstInGame())
			    TutorialMaskManager.Instance().RegisterNotify(this);
		}

		/// <summary>
		/// Runs from Show() inside each entry point, after that entry point has already set mIsWin.
		/// </summary>
		protected override void OnShow()
		{
		    mPopTestDrive = false;
		    // Both animations use the name "Show", which AnimCallBack matches when they finish.
		    UiPageAnimationManager.Instance().AnimPageFadeIn(this, "Show", UiPageAnimationManager.EaseType.linear);
		    UiPageAnimationManager.Instance().AnimScalePopup(this, "Show", 
		    	UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 80, 60, 30, 30, 0.2f, 0.2f);
		    
		    mBackGroundImage.SetTexture(UiManager.Instance().GetBlackTexture());
		    
		    // A loss shows a lose tip. A win hides the tip and starts the chained win animation
		    // instead.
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
			
			mBtnOpenChest.SetVisible(true);
			ReFlashChest();
			
			// The purchase button and the double-reward box are complementary, so exactly one of
			// them is visible.
			mBtnPurchase.SetVisible(!WalletManager.Instance().CanDoubleReward());
			mDoubleBox.SetVisible(WalletManager.Instance().CanDoubleReward());
			
			// Each registration here has a matching UnRegisterNotify in OnHide, so manager
			// callbacks stop once the page hides.
			PlayerRankerManager.Instance().RegisterNotify(this);
			PrivilegeManager.Instance().RegisterNotify(this);
			PurchaseManager.Instance().RegisterNotify(this);
			TestDriveManager.Instance().RegisterNotify(this);
			ShareManager.Instance().RegisterNotify(this);
			ChestManager.Instance().RegisterNotify(this);
			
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
			TutorialMaskManager.Instance().UnRegisterNotify(this);
		}
		
		public virtual void ShowContinueButton()
		{
		}
		
		/// <summary>
		/// When the show animation ends, this starts the timer and the banner scale animation. The
		/// recommend page opens only for a loss outside the first game when no test drive has been
		/// offered. It uses the last career child data and falls back to quick-match data, and it
		/// does nothing if neither exists.
		/// </summary>
		public override void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
		{
		    if (animInfo.mAnimName == "Show")
		    {
				mPlay = true;
			    mMidPad.mAmazingBox.PlayScaleAnim();

				if (PlayerInfoManager.Instance().GetIsFirstInGame())
					return;
				
				if (mIsWin)
					return;
				
				if (mPopTestDrive)
					return;

				UipRecommend uipRecommend = (UipRecommend)UiManager.Instance().GetUiPage(typeof(UipRecommend));
				CareerChildData data = CareerManager.Instance().GetLastCareerChildData();
				if (data == null)
					data = QuickMatchManager.Instance().GetLastCareerChildData();
				if (uipRecommend && data != null)
				    uipRecommend.ShowRecommend(data);
			}
		}
		
		protected override void Tick(float deltaTime)
		{
			if (mPlay)
				mTimePass += deltaTime;
		}
		
		/// <summary>
		/// A tutorial race always counts as a win with 3 stars and the first banner texture.
		/// getMoney is stored as the picked-up amount, and one chest addition is granted.
		/// </summary>
		public virtual void ShowTutorialResult(float time, int rank, int getMoney, float bestTime, int getFragment)
		{
			mIsWin = true;

			mPickMoneyCount = (uint)getMoney;
			mGetFragmentCount = (uint)getFragment;
			PlayerInfoManager.Instance().ChestAddition(1);
			
			mChestBox.Show();
			mChestLabel.Show();
			
			mStroyMode = false;
			
			mMidPad.mNotFinish.Hide();
			mRank.Show();

			int getStarCnt = 3;
			
			mMidPad.mAmazingBox.SetTexture(mAmazingTexture[0]);
			SetStarCount((uint)getStarCnt);

			mRank.SetCurValue(rank);
			mMidPad.mBestTime.SetTime(bestTime);
			mMidPad.mResultTime.Show();
			mMidPad.mResultTime.SetTime(time);
			mMidPad.mLvlMoney.SetTargetNum(0);
			
			Show();
		}
		
		/// <summary>
		/// Quick-match entry point. It sets mStroyMode false, so later Next and Main Menu actions
		/// use QuickMatchManager data.
		/// </summary>
		public virtual void ShowQuickResult(bool isWin, bool newRecord, float time, int rank, int getMoney, int pickMoney, float bestTime, int getFragment)
		{
			mStroyMode = false;
			mIsWin = isWin;
			
			mGetMoneyCount = (uint)getMoney;
			mPickMoneyCount = (uint)pickMoney;
			mGetFragmentCount = (uint)getFragment;
			
			if (isWin)
			{
				// Each win grants one chest addition and shows the chest widgets. A loss hides the
				// rank and shows the not-finished marker instead.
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
			// Stars follow rank only on a win: rank 1 gives 4 - 1 = 3 stars, rank 2 gives 2, rank
			// 3 gives 1, and rank 4 or a loss gives 0.
			int getStarCnt = 0;
			if (rank <= 3)
				getStarCnt = isWin ? (4 - rank) : 0;
			// On a win the banner index is rank - 1, so rank 2 uses slot 1. A loss always uses
			// slot 3.
			mMidPad.mAmazingBox.SetTexture(mAmazingTexture[isWin ? (rank - 1) : 3]);
			SetStarCount((uint)getStarCnt);
			
			CareerChildData curData = QuickMatchManager.Instance().GetLastCareerChildData();
			if (curData != null)
			{
				// A first place shows the unlock/test-drive toast, except when the last
				// quick-match child id is 9.
				if (1 == rank)
				{
					if (9 != curData.mChildId)
						ShowToast();
				}
			}

			mRank.SetCurValue(rank);
			mMidPad.mBestTime.SetTime(bestTime);
			mMidPad.mLvlMoney.SetTargetNum(0);
			mMidPad.mPickUpMoney.SetTargetNum((int)mPickMoneyCount);
			mMidPad.mResultTime.Show();
			mMidPad.mResultTime.SetTime(time);
			
			Show();
			
			// Runs after Show(), with the same data that was used for the toast check.
			QuickMatchManager.Instance().CheckCarBag(curData, mIsWin);
		}
		
		/// <summary>
		/// Career entry point that takes the star count from the caller instead of deriving it from
		/// rank. Apart from that it follows ShowResult step for step.
		/// </summary>
		public virtual void ShowAgainstResult(bool isWin, bool newRecord, float time, int rank, int getMoney, int pickMoney, float bestTime, int starCnt, int getFragment)
		{
			mStroyMode = true;
			mIsWin = isWin;
			
			mGetMoneyCount = (uint)getMoney;
			mPickMoneyCount = (uint)pickMoney;
			mGetFragmentCount = (uint)getFragment;
			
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
			
			mMidPad.mAmazingBox.SetTexture(mAmazingTexture[isWin ? (rank - 1) : 3]);

			SetStarCount((uint)starCnt);
			
			CareerChildData curData = CareerManager.Instance().GetLastCareerChildData();
			if (curData != null)
			{
				// A loss at career level 1 is reported to CareerManager under the child id.
				if (1 == curData.mCareerLevel&&!isWin)
					CareerManager.Instance().UpdateLoseFirstGame(curData.mChildId);
				if (1 == rank)
				{
					// First place shows the toast unless the race has career level 4 and match
					// type 4.
					if (!(curData.mCareerLevel == 4 && curData.mMatchType == 4))
						ShowToast();
				}
			}
			
			mRank.SetCurValue(rank);
			mMidPad.mBestTime.SetTime(bestTime);
			mMidPad.mLvlMoney.SetTargetNum(0);
			mMidPad.mPickUpMoney.SetTargetNum((int)mPickMoneyCount);
			mMidPad.mResultTime.Show();
			mMidPad.mResultTime.SetTime(time);
			
			Show();
			
			CareerManager.Instance().CheckCarBag(curData, mIsWin);
			
			// A loss may offer a test drive. mPopTestDrive is set only if the test-drive page
			// exists, and it then suppresses the recommend page in AnimCallBack.
			if (!isWin && TestDriveManager.Instance().CheckRemindTestDrive(curData))
			{
				UipTestDrive uip = (UipTestDrive)UiManager.Instance().GetUiPage(typeof(UipTestDrive));
				if (uip)
				{
					uip.ShowTestDrive(curData);
					mPopTestDrive = true;
				}
			}
			
			// A true result from ResetTestDrive also suppresses the recommend page, whether the
			// race was won or lost.
			if (TestDriveManager.Instance().ResetTestDrive())
				mPopTestDrive = true;
		}
		
		/// <summary>
		/// Career entry point. Stars and banner are derived from rank exactly as in
		/// ShowQuickResult, but data, toast and car-bag checks go through CareerManager.
		/// </summary>
		public virtual void ShowResult(bool isWin, bool newRecord, float time, int rank, int getMoney, int pickMoney, float bestTime, int getFragment)
		{
			mStroyMode = true;
			mIsWin = isWin;
			
			mGetMoneyCount = (uint)getMoney;
			mPickMoneyCount = (uint)pickMoney;
			mGetFragmentCount = (uint)getFragment;
			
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
			
			int getStarCnt = 0;
			if (rank <= 3)
				getStarCnt = isWin ? (4 - rank) : 0;
			mMidPad.mAmazingBox.SetTexture(mAmazingTexture[isWin ? (rank - 1) : 3]);

			SetStarCount((uint)getStarCnt);
			
			CareerChildData curData = CareerManager.Instance().GetLastCareerChildData();
			if (curData != null)
			{
				if (1 == curData.mCareerLevel&&!isWin)
					CareerManager.Instance().UpdateLoseFirstGame(curData.mChildId);
				if (1 == rank)
				{
					if (!(curData.mCareerLevel == 4 && curData.mMatchType == 4))
						ShowToast();
				}
			}
			
			mRank.SetCurValue(rank);
			mMidPad.mBestTime.SetTime(bestTime);
			mMidPad.mLvlMoney.SetTargetNum(0);
			mMidPad.mPickUpMoney.SetTargetNum((int)mPickMoneyCount);
			mMidPad.mResultTime.Show();
			mMidPad.mResultTime.SetTime(time);
			
			Show();
			
			CareerManager.Instance().CheckCarBag(curData, mIsWin);
			
			if (!isWin && TestDriveManager.Instance().CheckRemindTestDrive(curData))
			{
				UipTestDrive uip = (UipTestDrive)UiManager.Instance().GetUiPage(typeof(UipTestDrive));
				if (uip)
				{
					uip.ShowTestDrive(curData);
					mPopTestDrive = true;
				}
			}
			
			if (TestDriveManager.Instance().ResetTestDrive())
				mPopTestDrive = true;
		}
		
		/// <summary>
		/// Shows the page with the result time hidden. mIsWin, mStroyMode and the counters keep
		/// whatever values the previous entry point left.
		/// </summary>
		public virtual void ShowResult(bool isWin)
		{
		    mMidPad.mResultTime.Hide();
		    Show();
		}
		
		/// <summary>
		/// This and SetPickMoney take effect only when PlayMoneyAnimm next runs.
		/// </summary>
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
			mRank.SetCurValue(rank);
		}
		
		/// <summary>
		/// In career mode after a loss, replaces the lose tip with message 1108 for career level 1,
		/// child 2.
		/// </summary>
		private void RemindLoseTip()
		{
			if (mStroyMode)
			{
				if (!mIsWin)
				{
					CareerChildData curData = CareerManager.Instance().GetLastCareerChildData();
					if (curData != null)
					{
						if (1 == curData.mCareerLevel&&2 == curData.mChildId)
							mLoseTips.SetText(GameMessageManager.Instance().GetString(1108));
					}
				}
			}
		}

		/// <summary>
		/// The last career child data is read whatever mStroyMode is. The return value is always
		/// false.
		/// </summary>
		private bool DoButtonAction(UiControl button)
		{
			CareerChildData curData = CareerManager.Instance().GetLastCareerChildData();
			if (button == mBtnRestart)
			{
				// For a won race whose gift has not yet been dispatched, the data is marked
				// dispatched first, so the gift appears at most once per data. The requested
				// action is then handed to GiftDispatcher as its callback instead of running now.
				// Level 1, child 0 may use the cheat gift type when CheatManager asks for it.
				if (mIsWin && curData != null && !curData.IsDispatchedGift())
				{
					curData.SetGiftDispatched(true);
					GiftDispatcher.Instance().mCallFunc = DoRestart;
					if (CheatManager.Instance().IsPopHighCarGift() && curData.mCareerLevel == 1 && curData.mChildId == 0)
						GiftDispatcher.Instance().DispatchGiftByType(CheatManager.Instance().GetPopGiftType(), this);
					else
						GiftDispatcher.Instance().DispatchGiftByType((EGiftType)curData.mDispatchGiftType, this);
				}
				else
					DoRestart();
			}
			else if (button == mBtnNext)
			{
				if (mIsWin && curData != null && !curData.IsDispatchedGift())
				{
					curData.SetGiftDispatched(true);
					GiftDispatcher.Instance().mCallFunc = DoNext;
					if (CheatManager.Instance().IsPopHighCarGift() && curData.mCareerLevel == 1 && curData.mChildId == 0)
						GiftDispatcher.Instance().DispatchGiftByType(CheatManager.Instance().GetPopGiftType(), this);
					else
						GiftDispatcher.Instance().DispatchGiftByType((EGiftType)curData.mDispatchGiftType, this);
				}
				else
					DoNext();
			}
			else if (button == mBtnMainMenu)
			{
				// Same gift flow as Restart and Next, but it is skipped during the first game.
				if (mIsWin && curData != null && !curData.IsDispatchedGift() && !PlayerInfoManager.Instance().GetIsFirstInGame())
				{
					curData.SetGiftDispatched(true);
					GiftDispatcher.Instance().mCallFunc = DoBackToMainMenu;
					if (CheatManager.Instance().IsPopHighCarGift() && curData.mCareerLevel == 1 && curData.mChildId == 0)
						GiftDispatcher.Instance().DispatchGiftByType(CheatManager.Instance().GetPopGiftType(), this);
					else
						GiftDispatcher.Instance().DispatchGiftByType((EGiftType)curData.mDispatchGiftType, this);
				}
				else
					DoBackToMainMenu();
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
		/// A tutorial race cannot be restarted, so message 1109 is shown as a toast instead.
		/// </summary>
		private void DoRestart()
		{
		    if (EGameCtrlMode.Tutorial == GameCtrlManager.Instance().GetCurMode())
		        RemindTutorial(GameMessageManager.Instance().GetString(1109));
		    else
                GameCtrlManager.Instance().RestartMatch();
		}
		
		private void RemindTutorial(string str)
		{
		    SystemCaller.Instance().CreateToast(str);
		}
		
		/// <summary>
		/// A tutorial race simply aborts. Otherwise the next child is resolved from career or
		/// quick-match data depending on mStroyMode.
		/// </summary>
		private void DoNext()
		{
		    if (EGameCtrlMode.Tutorial == GameCtrlManager.Instance().GetCurMode())
		    {
		        GameCtrlManager.Instance().AbortMatch();
		        return;
		    }
		    
		    CareerChildData curData = null;
		    CareerChildData nextData = null;
			LevelData nextLevelData = null;
			ChanllengeData cData = null;
		    
		    if (mStroyMode)
		    {
				curData = CareerManager.Instance().GetLastCareerChildData();
		        if (curData != null)
		        {
		            nextData = CareerManager.Instance().GetNextChildData(curData);
		            if (nextData != null)
		            {
						nextLevelData = LevelDataManager.Instance().GetData(nextData.mMapId);
						if (nextLevelData != null)
						{
							// If the next child is unlocked, its challenge data is built, stored
							// in RaceReadyManager and the match is aborted. If it is locked, an
							// unlock purchase is started, with an id chosen by IsTel. If the next
							// map has no LevelData, nothing happens.
							if (!CareerManager.Instance().GetCareerChildIsLock(nextData.mCareerLevel, nextData.mChildId))
							{
								cData = CareerManager.Instance().CareerChanllengeForPage(nextData.mMatchType, nextData, nextLevelData);
								RaceReadyManager.Instance().SetChanllengeData(cData);
								GameCtrlManager.Instance().AbortMatch();
							}
							else
							{
								if (PlayerRankerManager.Instance().IsTel())
									CareerManager.Instance().PurchaseUnlockAllMap(1244);
								else
									CareerManager.Instance().PurchaseUnlockAllMap(10004);
							}
						}
		            }
		            else
		            {
		                // If this was the last child of its level and the next career level is
		                // locked, the method offers the unlock purchase and returns without
		                // leaving the match.
		                CareerData nextCareerData = CareerManager.Instance().GetNextCareerData(curData.mCareerLevel);
		                if (nextCareerData != null)
		                {
							if (CareerManager.Instance().GetCareerIsLock(nextCareerData.mLevel))
							{
								if (PlayerRankerManager.Instance().IsTel())
									CareerManager.Instance().PurchaseUnlockAllMap(1244);
								else
									CareerManager.Instance().PurchaseUnlockAllMap(10004);
								return;
							}
		                }
	                    // Selects the next career level, capped at 5: level 2 selects 3, and level
	                    // 5 stays 5. It then pops two pages and sets the main menu to open the
	                    // story page.
	                    PlayerInfoManager.Instance().SetSelectedFeet(curData.mCareerLevel + 1 <= 5 ? curData.mCareerLevel + 1 : 5);
						UiManager.Instance().PopPrePage();
						UiManager.Instance().PopPrePage();
						GameCtrlManager.Instance().GetDataMainMenu().SetOpenPage(typeof(UipStory));
						GameCtrlManager.Instance().AbortMatch();
		            }
		        }
		    }
		    else
		    {
		        curData = QuickMatchManager.Instance().GetLastCareerChildData();
		        if (curData != null)
		        {
		            nextData = QuickMatchManager.Instance().GetNextChildData(curData);
		            if (nextData != null)
		            {
						nextLevelData = LevelDataManager.Instance().GetData(nextData.mMapId);
						if (nextLevelData != null)
						{
							if (!QuickMatchManager.Instance().GetCareerChildIsLock(nextData.mCareerLevel, nextData.mChildId))
							{
								cData = QuickMatchManager.Instance().QuickChanllengeForPage(nextData.mMatchType, nextData, nextLevelData);
								RaceReadyManager.Instance().SetChanllengeData(cData);
								GameCtrlManager.Instance().AbortMatch();
							}
							else
							{
								if (PlayerRankerManager.Instance().IsTel())
									CareerManager.Instance().PurchaseUnlockAllMap(1244);
								else
									CareerManager.Instance().PurchaseUnlockAllMap(10004);
							}
						}
		            }
		            else
		            {
		                // If the quick match has no next child, a win pops one page and opens the
		                // free-match page. The match is aborted in both cases.
		                if (mIsWin)
						{
							UiManager.Instance().PopPrePage();
							GameCtrlManager.Instance().GetDataMainMenu().SetOpenPage(typeof(UipFreeMatch));
						}
						GameCtrlManager.Instance().AbortMatch();
		            }
		        }
		    }
		}
		
		/// <summary>
		/// The match is aborted in every path except career mode with no last career child data.
		/// </summary>
		private void DoBackToMainMenu()
		{
		    CareerChildData curData = null;
		    CareerChildData nextData = null;
		    if (mStroyMode)
		    {
				curData = CareerManager.Instance().GetLastCareerChildData();
		        if (curData != null)
		        {
		            nextData = CareerManager.Instance().GetNextChildData(curData);
		            if (nextData != null)
		                GameCtrlManager.Instance().AbortMatch();
		            else
		                GameCtrlManager.Instance().AbortMatch();
		        }
		    }
		    else
			    GameCtrlManager.Instance().AbortMatch();
			// At tutorial step 11, which OnTutorialAction set up to point at the main-menu button,
			// the mask is cleared and hidden and the tutorial continues at step 12.
			if (TutorialMaskManager.Instance().GetCurrStep() == 11)
			{
				TutorialMaskManager.Instance().GetUipTutorialMask().ClearGuestControl();
				TutorialMaskManager.Instance().GetUipTutorialMask().Hide();
				TutorialMaskManager.Instance().GoOnTutorial(12);
			}
		}
		
		/// <summary>
		/// Builds the toast text: message 1110 when the next child is locked, and in career mode a
		/// newline plus message 1126 when a test drive is available. The newline is added even when
		/// the text before it is empty.
		/// </summary>
		private void ShowToast()
		{
			string str = string.Empty;
			if (mStroyMode)
			{
				CareerChildData curData = CareerManager.Instance().GetLastCareerChildData();
				CareerChildData nextData = null;
				if (curData != null)
				{
					nextData = CareerManager.Instance().GetNextChildData(curData);
					if (nextData != null && CareerManager.Instance().GetCareerChildIsLock(nextData.mCareerLevel, nextData.mChildId))
						str = str + GameMessageManager.Instance().GetString(1110);
				}
				if (TestDriveManager.Instance().GetCurrentCanTestDrive())
					str = str + "\n" + GameMessageManager.Instance().GetString(1126);
			}
			else
			{
				CareerChildData curData = QuickMatchManager.Instance().GetLastCareerChildData();
				CareerChildData nextData = null;
				if (curData != null)
				{
					nextData = QuickMatchManager.Instance().GetNextChildData(curData);
					if (nextData != null && QuickMatchManager.Instance().GetCareerChildIsLock(nextData.mCareerLevel, nextData.mChildId))
						str = str + GameMessageManager.Instance().GetString(1110);
				}
			}
			SystemCaller.Instance().CreateToast(str, 2, 1000);
		}
		
		/// <summary>
		/// All three stars are hidden first, so counts above 3 behave as 3. Example with the
		/// defaults and starCnt 2: star 1 appears at 0.1s and star 2 at 0.2s, each bouncing from
		/// scale 8 down to 1, while star 3 stays hidden.
		/// </summary>
		private void SetStarCount(uint starCnt)
		{
			for (int i = 1; i <= 3; ++i)
			{
				UiBox star = mMidPad.mGetStarList[i - 1];
				star.Hide();
				if (i <= starCnt)
				{
					star.SetPivotScale(8f, 8f);
					star.RunUiAction(UiSequence.Create(
						UiDelayTime.Create(mDelayTime * i),
						UiShow.Create(),
						UiEaseBounceOut.Create(UiScaleTo.Create(mTestScaleTime, 1))));
				}
			}
		}

		/// <summary>
		/// The rank widgets are hidden here so that PlayRankTextAnim can pop them in at the end of
		/// the control animation.
		/// </summary>
		public virtual void PlayWinGameAnim()
		{
		    mRankText.SetVisible(false);
		    mRank.SetVisible(false);
		    
		    PlayDiAnim();
		}
		
		/// <summary>
		/// Six controls start at scale 0.3 and, after 0.1s, scale elastically to 1 while fading in.
		/// Only the main-menu sequence carries the callback, and since all sequences share the same
		/// timing it fires as the others finish.
		/// </summary>
		private void PlayDiAnim()
		{
			UiCallFunc callBack = UiCallFunc.Create(this);
			callBack.mCallFunc = OnPlayDiAnimCallBack;
			UiSequence setp1 = UiSequence.CreateWithTwoActions(UiDelayTime.Create(0.1f), 
				(UiEaseElasticOut.Create(UiSpawn.Create(UiScaleTo.Create(1f, 1f), UiFadeIn.Create(0.2f)))));
			UiSequence setp2 = UiSequence.CreateWithTwoActions(UiDelayTime.Create(0.1f),
				(UiEaseElasticOut.Create(UiSpawn.Create(UiScaleTo.Create(1f, 1f), UiFadeIn.Create(0.2f)))));
			UiSequence setp3 = UiSequence.CreateWithTwoActions(UiDelayTime.Create(0.1f),
				(UiEaseElasticOut.Create(UiSpawn.Create(UiScaleTo.Create(1f, 1f), UiFadeIn.Create(0.2f)))));
			UiSequence setp4 = UiSequence.CreateWithTwoActions(UiDelayTime.Create(0.1f),
				(UiEaseElasticOut.Create(UiSpawn.Create(UiScaleTo.Create(1f, 1f), UiFadeIn.Create(0.2f)))));
			UiSequence setp5 = UiSequence.CreateWithTwoActions(UiDelayTime.Create(0.1f), 
				(UiEaseElasticOut.Create(UiSpawn.Create(UiScaleTo.Create(1f, 1f), UiFadeIn.Create(0.2f)))));
			UiSequence setp6 = UiSequence.Create(
				UiDelayTime.Create(0.1f), 
				(UiEaseElasticOut.Create(UiSpawn.Create(UiScaleTo.Create(1f, 1f), UiFadeIn.Create(0.2f)))),
				callBack);
			
			mMidPad.SetPivotScale(0.3f, 0.3f);
			mBtnOpenChest.SetPivotScale(0.3f, 0.3f);
			mBtnPurchase.SetPivotScale(0.3f, 0.3f);
			mBtnRestart.SetPivotScale(0.3f, 0.3f);
			mBtnNext.SetPivotScale(0.3f, 0.3f);
			mBtnMainMenu.SetPivotScale(0.3f, 0.3f);
			
			// Press-scale feedback is off while these actions run and is restored in
			// OnPlayDiAnimCallBack.
			mBtnOpenChest.mPressScaleAnim = false;
			mBtnPurchase.mPressScaleAnim = false;
			mBtnRestart.mPressScaleAnim = false;
			mBtnNext.mPressScaleAnim = false;
			mBtnMainMenu.mPressScaleAnim = false;
			
			mMidPad.RunUiAction(setp1);
			mBtnOpenChest.RunUiAction(setp2);
			mBtnPurchase.RunUiAction(setp3);
			mBtnRestart.RunUiAction(setp4);
			mBtnNext.RunUiAction(setp5);
			mBtnMainMenu.RunUiAction(setp6);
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
		/// Rank text and number both scale from 6 down to 1 after mDelayTime. Only the number's
		/// sequence ends with the callback that starts the money counters.
		/// </summary>
		public virtual void PlayRankTextAnim()
		{
			UiCallFunc callBack = UiCallFunc.Create(this);
			callBack.mCallFunc = OnPlayRankTextAnimmCallBack;
			mRankText.SetPivotScale(6f, 6f);
			mRank.SetPivotScale(6f, 6f);
			UiSequence action = UiSequence.Create(
				UiDelayTime.Create(mDelayTime),
				UiShow.Create(),
				UiEaseBounceOut.Create(UiScaleTo.Create(0.3f, 1)));				
			UiSequence action1 = UiSequence.Create(
				UiDelayTime.Create(mDelayTime),
				UiShow.Create(),
				UiEaseBounceOut.Create(UiScaleTo.Create(0.3f, 1)));				
			mRankText.RunUiAction(action);
			mRank.RunUiAction(UiSequence.CreateWithTwoActions(action1, callBack));
		}
		
		private void OnPlayRankTextAnimmCallBack()
		{
			PlayMoneyAnimm();
		}
		
		/// <summary>
		/// Last step of the win chain. The level-money counter, which the entry points left at 0,
		/// now targets the stored amount.
		/// </summary>
		public virtual void PlayMoneyAnimm()
		{
			mMidPad.mLvlMoney.SetTargetNum((int)mGetMoneyCount);
			mMidPad.mPickUpMoney.SetTargetNum((int)mPickMoneyCount);
			mMidPad.mPickUpFragment.SetTargetNum((int)mGetFragmentCount);
		}

		/// <summary>
		/// Counts above 99 get a plus sign, so 150 shows as "150+". A count of 0 hides both the
		/// number and its background.
		/// </summary>
		public virtual void ReFlashChest()
		{
			int chestCount = (int)PlayerInfoManager.Instance().GetChestCount();
			
			string count = chestCount.ToString();
			if (chestCount > 99)
				count = count + "+";
			mChestCount.SetText(count);

			mChestCountBg.SetVisible((chestCount > 0));
			mChestCount.SetVisible((chestCount > 0));
		}
		
		/// <summary>
		/// Only the click action is handled.
		/// </summary>
		public override void OnButtonClick(UiButton button, int type)
		{
		    if (type == (int)UiButton.eAction.UIACTION_CLICK)
		        DoButtonAction(button);
		}

		public virtual void UpdateRanker(G2C_TopList lisr)
		{
		}

		public virtual void UpdateWinnerList(G2C_WinnerList lisr)
		{
		}

		/// <summary>
		/// Opens the chest page only when PlayerRankerManager reports that the code has been
		/// obtained.
		/// </summary>
		public virtual void GetIMSI(string str)
		{
			if (PlayerRankerManager.Instance().IsGetCode())
				ChestManager.Instance().ShowChestPage();
		}

		public virtual void UpdateRankerText(G2C_GetRankInfo info)
		{
		}

		public virtual void UpdateRankScore(int result)
		{
		}

		/// <summary>
		/// The braceless outer if covers the whole step chain, so both steps react only during the
		/// first game. Step 10 shows dialogue 1196 and hands over step 11. Step 11 masks the screen
		/// around the MainMenu control, which DoBackToMainMenu then advances to step 12.
		/// </summary>
		public virtual void OnTutorialAction(int step)
		{
			if (PlayerInfoManager.Instance().GetIsFirstInGame())
			if (step == 10)
			{
				mTalkTutorial = (UipTutorial)UiManager.Instance().GetUiPage(typeof(UipTutorial));
				string sentence = GameMessageManager.Instance().GetString(1196);
				mTalkTutorial.SetupPage(sentence, 11);
			}
			else if (step == 11)
			{
				TutorialMaskManager.Instance().GetUipTutorialMask().AddGuestControl(GetControl("MainMenu"));
				TutorialMaskManager.Instance().GetUipTutorialMask().SetArrowPoint(GetControl("MainMenu"));
				TutorialMaskManager.Instance().GetUipTutorialMask().RefreshMask();
				TutorialMaskManager.Instance().GetUipTutorialMask().Show();
			}
		}

		/// <summary>
		/// Refreshes only the purchase button. mDoubleBox keeps the state it had in OnShow.
		/// </summary>
		public virtual void OnPurchaseDoubleReward(bool isFinished)
		{
			mBtnPurchase.SetVisible(!WalletManager.Instance().CanDoubleReward());
		}

		/// <summary>
		/// Both purchase outcomes end the gift dispatch that DoButtonAction may have started.
		/// </summary>
		public virtual void onPurchaseSuccessed(int type)
		{
			GiftDispatcher.Instance().EndDispatchGift();
		}

		public virtual void onPurchaseFailed()
		{
			GiftDispatcher.Instance().EndDispatchGift();
		}

		/// <summary>
		/// Accepting a test drive restarts the race, which DoRestart refuses in tutorial mode.
		/// </summary>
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
