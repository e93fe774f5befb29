/*
 * Runs the home screen page. On show it subscribes to the player, achievement, task, chest and
 * activity managers, fills the badge counts, the gift list and the selected car preview, and
 * starts the entrance and idle animations. On hide it unsubscribes and releases the car view.
 * Clicks go from OnButtonClick to DoButtonAction, which opens another page through
 * UiManager.ShowNextPage, shows a dialog or toast, or toggles the extend panels. Manager callbacks
 * update the same badges OnShow filled and then recompute the extend hint. In the first session,
 * tutorial steps 12, 13, 18 and 19 are advanced across OnShow, OnTutorialAction, ShowGarage and
 * openStoryMenu.
 */
using UnityEngine;

[System.Serializable]
public class UipHome : UiPageValteLin , IAchievement , IActivity, IChest, ITask , IWallet , IPropertyUpdate , IOwnCar , ITutorial , IPageHideCallback
{
#region const
	/// <summary>
	/// PlayerSettingsManager key that records whether the pet unlock toast was already shown.
	/// ShowUnLockPetToast reads it with a default of false and sets it to true after toasting, so
	/// the toast appears at most once for the stored settings.
	/// </summary>
	private const string Show_UnLockPet_Toast = "Show_UnLockPet_Toast";
	/// <summary>
	/// PlayerSettingsManager key used the same way for the stations unlock toast: read with a
	/// default of false, then set to true once ShowUnLockStationsToast has shown it.
	/// </summary>
	private const string Show_UnLock_Stations_Toast = "Show_UnLock_Stations_Toast";

	/// <summary>
	/// Property ids that PlayerInfoManager notifies with; 1 to 4 are the race props, 5 the chests.
	/// </summary>
	enum ePropType
	{
		/// <summary>
		/// Compared with propType in OnChangeProperty. Any other value falls through the switch and
		/// changes nothing.
		/// </summary>
		Chest = 5,
	}
#endregion
	
#region UIDefine
    public UiBox mUiBg;
    public UiBox mDecorate1;
    public UiBox mDecorate2;
	
    /// <summary>
    /// Target passed to UiRotateTo for mDecorate1. The idle loop swings between this value and its
    /// negation, so -35 gives a swing from -35 to 35 and back, each half taking mDecRotateTime.
    /// </summary>
    public float mDecorateRotate = -35;
    public float mDecRotateTime = 3;
    /// <summary>
    /// Same swing for mDecorate2: with -15 it moves between -15 and 15, each half taking
    /// mDecRotateTime2.
    /// </summary>
    public float mDecorateRotate2 = -15;
    public float mDecRotateTime2 = 3;

    /// <summary>
    /// Horizontal offset of each shake step of the custom service widget. Six 0.1 s moves alternate
    /// +step and -step, so with 10 the widget ends each shake back where it started.
    /// </summary>
    public float mAnimLeftRightStep = 10;
	
    public UiButton mSuperGiftBtn;
	
    public UiButton mRoleQiangGiftBtn;
    public UiButton mRoleLittleBearGiftBtn;

    public UiButton mNewPlayerGiftBtn;
    public UiButton mCarGiftBtn;
    public UiButton mHighCarGiftBtn;
    public UiButton mItemGiftBtn;
    public UiButton mRoleGiftBtn;
    public UiButton mLuckyBagBtn;

    public UiButton mChargeGiftBtn;
    public UiButton mPromoteBtn;

    public UiButton mExtendBtn;
    public UiBox mExtendBg;
    public UiLabel mExtendLbl;

    /// <summary>
    /// Extend panels. OnShow collapses them to zero width or height and hides them, and mExtendBtn
    /// opens and closes them.
    /// </summary>
    public ExtentRightContainer mExtentRightContainer;
    public ExtentDownContainer mExtentDownContainer;
    public HomeLeftPad mLeftPad;
    public HomeRightPad mRightPad;
    public HomeBottomPad mBottomPad;

    public UiBox mRaidBg;
    public UiLabel mRaidTip;
	
    public UiViewportBox mCarView;
	
    /// <summary>
    /// All craft data, fetched on every OnShow. A null result logs an error and ends OnShow early.
    /// </summary>
    private CraftData[] mCraftDataList;
    /// <summary>
    /// Selected car id from GarageManager. OnShow treats 0 as no selection and stops there.
    /// </summary>
    private int mSelecetCarId;
	
    /// <summary>
    /// Tutorial talk page, fetched from UiManager when step 12 is reached in OnShow or step 18 in
    /// OnTutorialAction.
    /// </summary>
    private UipTutorial mTalkTutorial;
	
    private bool mTestFalse;
	
    /// <summary>
    /// Tracks whether the extend panels are open. DoButtonAction reads it to choose between opening
    /// and closing, then flips it.
    /// </summary>
    private bool mIsExtend = false;
#endregion
	
    /// <summary>
    /// Registers the child controls with the page through AddControl.
    /// </summary>
    protected override void CreateChild()
    {
        AddControl(mUiBg);

        AddControl(mDecorate1);
        AddControl(mDecorate2);

        AddControl(mCarView);
		
        AddControl(mExtendBtn);
        AddControl(mExtendBg);
        AddControl(mExtendLbl);
        AddControl(mExtentRightContainer);
        AddControl(mExtentDownContainer);
		
        AddControl(mRightPad);
        AddControl(mBottomPad);

        AddControl(mRaidBg);
        AddControl(mRaidTip);
    }

    protected override void Init()
    {

    }

    public virtual void OnChangeCarCount(int curValue)
    {

    }

    /// <summary>
    /// Only clicks of type 0 are dispatched. Any other type is ignored.
    /// </summary>
    public override void OnButtonClick(UiButton button, int type)
    {
        if (type == 0)
            DoButtonAction(button);
    }

    /// <summary>
    /// Static, so every UipHome instance shares it. The welcome sound in OnShow therefore plays
    /// only on the first show after the process starts.
    /// </summary>
    [System.NonSerialized]
	private static bool mFirstHome = true;
	
    /// <summary>
    /// Registrations, the chest, raid and gift refreshes and the extend hint run first. The early
    /// returns for missing craft data or a missing selected car then skip everything below: car
    /// preview, badges, tutorial, entrance animations and lock UI.
    /// </summary>
    protected override void OnShow()
    {
        Singleton<PopMessageManager>.Instance().PopGiftBag();
        PlayerInfoManager.Instance().RegisterNotify(this);
        AchievementManager.Instance().RegisterNotify(this);
        TaskManager.Instance().RegisterNotify(this);
        ChestManager.Instance().RegisterNotify(this);
        ActivityManager.Instance().RegisterNotify(this);

        ReFlashChest();
        ReFlashRaidTip();
        ReFlashGiftList();
        RefreshExtendButtonMsg();

        mCraftDataList = Singleton<CraftDataManager>.Instance().GetAllData();

        if (mCraftDataList == null)
        {
            Debug.LogError("Missing CarData");
            return;
        }

        mSelecetCarId = GarageManager.Instance().GetSelectedCarId();

        if (mSelecetCarId == 0)
        {
            Debug.LogError("Missing SelectedCar");
            return;
        }

        // Stays 0 when CharacterManager has no current character, and 0 is then passed to
        // ShowCharacter.
        int characterId = 0;
        Character currentCharacter = CharacterManager.Instance().GetCurCharacter();
        if (currentCharacter != null)
        {
            characterId = (int)(currentCharacter.GetCharacterID());
        }

        // The preview with car, character, pet and drive animation is shown only for an owned car.
        // Otherwise the view is hidden.
        if (GarageManager.Instance().IsBuyCar(mSelecetCarId))
        {
            mCarView.Show();
            mCarView.ShowCraft(mSelecetCarId);
            mCarView.ShowCharacter(characterId);
            mCarView.ShowPet((int)PetManager.Instance().GetCurPetID());
			mCarView.PlayCharacterAnim(ECharacterAnimType.Drive);
        }
        else
        {
            mCarView.Hide();
        }
		
		if(CareerManager.Instance().IsNeedRemindFinish())CareerManager.Instance().RemindFirstFinish();
		
		// Each badge gets the count as text and is visible only when the count is above zero. With
		// 3 acceptable achievements it shows "3"; with 0 the label and its background are hidden.
		int count = 0;
		
		count = (int)AchievementManager.Instance().GetCanAcceptCnt();
		mExtentDownContainer.mAchievementCount.SetText(count.ToString());
		mExtentDownContainer.mAchievementCount.SetVisible(count > 0);
		mExtentDownContainer.mAchievementCountBg.SetVisible(count > 0);
		
		count = (int)TaskManager.Instance().GetCanAcceptCnt();
		mExtentDownContainer.mMissionCount.SetText(count.ToString());
		mExtentDownContainer.mMissionCount.SetVisible(count > 0);
		mExtentDownContainer.mMissionCountBg.SetVisible(count > 0);
		
		count = (int)ActivityManager.Instance().GetWaitAcceptCount();
		mExtentDownContainer.mActivityCnt.SetText(count.ToString());
		mExtentDownContainer.mActivityCnt.SetVisible(count > 0);
		mExtentDownContainer.mActivityBg.SetVisible(count > 0);
		
		// Runs only in the first session, and registers for OnTutorialAction. At step 12 the talk
		// page is set up with a message chosen by IsTel and with 13 as the next step, which
		// OnTutorialAction then handles by highlighting the car shop control.
		if(PlayerInfoManager.Instance().GetIsFirstInGame ())
		{
			TutorialMaskManager.Instance().RegisterNotify(this);
            if (12 == TutorialMaskManager.Instance().GetCurrStep())
            {
							
                mTalkTutorial = (UipTutorial)Singleton<UiManager>.Instance().GetUiPage(typeof(UipTutorial));
                string talkText = string.Empty;
                if (PlayerRankerManager.Instance().IsTel())
                    talkText = GameMessageManager.Instance().GetString(1241);
                else
                    talkText = GameMessageManager.Instance().GetString(1176);

                mTalkTutorial.SetupPage(talkText, 13);
            }
		}
		
		// Each pad starts transparent and offset (left at x -200, right at x 300, bottom at y
		// 200). UiSpawn runs a 1.0 s move to 0 and a 0.8 s fade-in together, wrapped in
		// UiEaseElasticOut with 0.35.
		mLeftPad.SetAlpha(0);
		mLeftPad.SetX(-200);
		mLeftPad.RunUiAction
			(UiEaseElasticOut.Create(UiSpawn.Create(
				UiMoveTo.Create(1.0f, new Vector2(0, 0)),
			    UiFadeIn.Create(0.8f)),0.35f));
		
		mRightPad.SetAlpha(0);
		mRightPad.SetX(300);
		mRightPad.RunUiAction
			(UiEaseElasticOut.Create(UiSpawn.Create(
				UiMoveTo.Create(1.0f, new Vector2(0, 0)),
				UiFadeIn.Create(0.8f)),0.35f));
		
		mBottomPad.SetAlpha(0);
		mBottomPad.SetY(200);
		mBottomPad.RunUiAction
			(UiEaseElasticOut.Create(UiSpawn.Create(
				UiMoveTo.Create(1.0f, new Vector2(0, 0)),
				UiFadeIn.Create(0.8f)),0.35f));

		if(mFirstHome)
		{
			Singleton<SoundManager>.Instance().PlaySound(ESndGameSound.Home_Welcome);
			mFirstHome = false;
		}
		
		// One cycle is a bounce-eased rotation to mDecorateRotate followed by a plain rotation to
		// its negation. UiRepeatForever loops it while the page is shown.
		UiIntervalAction rotateB = 
			UiSequence.Create(
				UiEaseBounceIn.Create(UiRotateTo.Create(mDecRotateTime, mDecorateRotate)),
				UiRotateTo.Create(mDecRotateTime, -mDecorateRotate)
				);
		mDecorate1.RunUiAction(
			UiRepeatForever.Create(rotateB) );
		
		UiIntervalAction rotateB2 = 
			UiSequence.Create(
				UiEaseBounceIn.Create(UiRotateTo.Create(mDecRotateTime2, mDecorateRotate2)),
				UiRotateTo.Create(mDecRotateTime2, -mDecorateRotate2)
				);
		mDecorate2.RunUiAction(UiRepeatForever.Create(rotateB2) );
		
		// Shake of right, left, right, left, right, left, 0.1 s each, so it lasts 0.6 s in total
		// with no net movement.
		UiSequence animLeftRight = UiSequence.Create(
				UiMoveBy.Create(0.1f, new Vector2(mAnimLeftRightStep, 0)),//right
				UiMoveBy.Create(0.1f, new Vector2(-mAnimLeftRightStep, 0)),//left
				UiMoveBy.Create(0.1f, new Vector2(mAnimLeftRightStep, 0)),//right
				UiMoveBy.Create(0.1f, new Vector2(-mAnimLeftRightStep, 0)),//left
				UiMoveBy.Create(0.1f, new Vector2(mAnimLeftRightStep, 0)),//right
				UiMoveBy.Create(0.1f, new Vector2(-mAnimLeftRightStep, 0))//left
				);
		
		// The whole shake is bounce-eased and followed by a 1 s pause, so each repeat of the
		// custom service widget takes about 1.6 s.
		UiSequence action = UiSequence.Create(
			UiEaseBounceOut.Create(animLeftRight),
			UiDelayTime.Create(1.0f));
		
		mRightPad.mCustomService.RunUiAction(UiRepeatForever.Create(action));

        // The containers start collapsed on every show, whatever state they were left in.
        mExtentRightContainer.SetWidth(0);
        mExtentRightContainer.HideAnimation();
		
        mExtentDownContainer.SetHeight(0);
        mExtentDownContainer.HideAnimation();
        // Run on every show. Each unlock toast is guarded by its settings key, so repeats stay
        // silent.
        UpdateLockPetUi();
        UpdateLockStationsUi();
    }
	
    /// <summary>
    /// Besides unregistering, this clears the activity hide callback and empties the gift list,
    /// which ReFlashGiftList rebuilds on the next OnShow. The car view is released here and only
    /// destroyed in OnPageDestroy.
    /// </summary>
    protected override void OnHide()
    {
        PlayerInfoManager.Instance().UnRegisterNotify(this);
        WalletManager.Instance().UnRegisterNotify(this);
        GarageManager.Instance().UnRegisterNotify(this);
        AchievementManager.Instance().UnRegisterNotify(this);
        TaskManager.Instance().UnRegisterNotify(this);
        ChestManager.Instance().UnRegisterNotify(this);
        ActivityManager.Instance().UnRegisterNotify(this);
        ActivityManager.Instance().SetPageHideCallBack(null);
        TutorialMaskManager.Instance().UnRegisterNotify(this);
        mRightPad.mGiftList.DelAllControl();

        mCarView.Release();
    }

    /// <summary>
    /// The pet button counts as active when GetCareerChildIsLock(1, 2) returns false.
    /// </summary>
    public virtual bool IsPetBtnActive()
    {
        return !CareerManager.Instance().GetCareerChildIsLock(1,2);
    }

    /// <summary>
    /// The stations button counts as active when GetCareerChildIsLock(1, 3) returns false.
    /// </summary>
    public virtual bool IsStationsBtnActive()
    {
        return !CareerManager.Instance().GetCareerChildIsLock(1, 3);
    }

    public virtual void ShowUnLockPetToast()
    {
        // Returns at once once the key is true. Otherwise it toasts message 1259 and stores true
        // so later calls do nothing.
        if (PlayerSettingsManager.Instance().GetBoolean(Show_UnLockPet_Toast, false)) return;
        SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1259));
        PlayerSettingsManager.Instance().SetBoolean(Show_UnLockPet_Toast, true);
	}
	
	/// <summary>
	/// Same once-only pattern as the pet toast, using message 1260 and its own key.
	/// </summary>
	public virtual void ShowUnLockStationsToast()
    {
		if (PlayerSettingsManager.Instance().GetBoolean(Show_UnLock_Stations_Toast, false)) return;
		SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1260));
		PlayerSettingsManager.Instance().SetBoolean(Show_UnLock_Stations_Toast, true);
	}
	
	/// <summary>
	/// When unlocked, it hides the lock icon and queues ShowUnLockPetToast as a UiCallFunc action
	/// on mUiBg, so the toast runs through the action system instead of inline. When locked, it
	/// shows the lock icon.
	/// </summary>
	public virtual void UpdateLockPetUi()
    {
		if(IsPetBtnActive())
        {
			mBottomPad.mPetLock.Hide();
			UiCallFunc callFunc = UiCallFunc.Create(this);
			callFunc.mCallFunc = ShowUnLockPetToast;
			mUiBg.RunUiAction(callFunc);
		}
        else
        {
			mBottomPad.mPetLock.Show();
		}
	}
	
	/// <summary>
	/// Like UpdateLockPetUi, except the toast call is queued behind a 2 s delay, in a sequence that
	/// runs on mUiBg.
	/// </summary>
	public virtual void UpdateLockStationsUi()
    {
		if(IsStationsBtnActive())
        {
			mBottomPad.mStationsLock.Hide();
			UiCallFunc callFunc = UiCallFunc.Create(this);
			callFunc.mCallFunc = ShowUnLockStationsToast;
			mUiBg.RunUiAction(
				UiSequence.CreateWithTwoActions(
					UiDelayTime.Create(2),
					callFunc)
			);
		}
        else
        {
			mBottomPad.mStationsLock.Show();
		}
	}
	
    /// <summary>
    /// Clears the list, then adds each available gift button in a fixed order. The charge and
    /// promote buttons are always added last. The background then uses h = min(content height,
    /// mBotBgMaxHeight): it is visible only if h &gt; mBotBgOffset, and its height is h + offset.
    /// With content 120, max 100 and offset 20, h is 100, so it is visible at height 120. With
    /// content 10, h is 10, so it is hidden at height 30.
    /// </summary>
    public virtual void ReFlashGiftList()
	{
		mRightPad.mGiftList.DelAllControl();		
		if(PlayerInfoManager.Instance().canBuySuperGift()) mRightPad.mGiftList.AddControl(mSuperGiftBtn);
		if(PlayerInfoManager.Instance().canBuyRoleQiangGift()) mRightPad.mGiftList.AddControl(mRoleQiangGiftBtn);
		if(PlayerInfoManager.Instance().canBuyRoleLittleBearGift())
		{			
			
		}
		if(PlayerInfoManager.Instance().IsLuckyBag())mRightPad.mGiftList.AddControl(mLuckyBagBtn);		
		if(PlayerInfoManager.Instance().IsHighCarBag2())mRightPad.mGiftList.AddControl(mHighCarGiftBtn);
		// The new player gift is offered only outside the first session.
		if(!PlayerInfoManager.Instance().GetIsFirstInGame() && PlayerInfoManager.Instance().IsSpringBag()) mRightPad.mGiftList.AddControl(mNewPlayerGiftBtn);
		if(PlayerInfoManager.Instance().IsShowHighCarBag()) mRightPad.mGiftList.AddControl(mCarGiftBtn);
		if(PlayerInfoManager.Instance().IsItemBag()) mRightPad.mGiftList.AddControl(mItemGiftBtn);
		if(PlayerInfoManager.Instance().IsRoleBag()) mRightPad.mGiftList.AddControl(mRoleGiftBtn);
		

		mRightPad.mGiftList.AddControl(mChargeGiftBtn);
		mRightPad.mGiftList.AddControl(mPromoteBtn);
		mRightPad.mGiftList.AutoCaclContainRect();
		
		float h = mRightPad.mGiftList.GetContainRect().height;
	
		h = Mathf.Min(h,mRightPad.mBotBgMaxHeight);
        mRightPad.mBotBg2.SetVisible(h > mRightPad.mBotBgOffset);
        mRightPad.mBotBg2.SetHeight(h + mRightPad.mBotBgOffset);
	}

    /// <summary>
    /// Queries the chest count and updates the chest badge. The text is always set, but the badge
    /// is visible only above zero.
    /// </summary>
    public virtual void ReFlashChest()
    {
        int chest = (int)PlayerInfoManager.Instance().GetChestCount();
        mExtentRightContainer.mChestCount.SetText(chest.ToString());
        mExtentRightContainer.mChestBg.SetVisible(chest > 0);
        mExtentRightContainer.mChestCount.SetVisible(chest > 0);
    }

    /// <summary>
    /// Raid background and tip are visible together, as HomeManager says. ShowRaid sets that flag
    /// to false.
    /// </summary>
    public virtual void ReFlashRaidTip()
    {
        mRaidBg.SetVisible(HomeManager.Instance().IsShowRaidTip());
        mRaidTip.SetVisible(HomeManager.Instance().IsShowRaidTip());
    }

    /// <summary>
    /// Uses the count passed in by the notification instead of querying PlayerInfoManager. Only the
    /// chest badge is handled.
    /// </summary>
    public virtual void OnChangeProperty(int propType, int count)
    {
        switch (propType)
        {
            case (int)ePropType.Chest:
                {
                    mExtentRightContainer.mChestCount.SetText(count.ToString());
                    mExtentRightContainer.mChestBg.SetVisible(count > 0);
                    mExtentRightContainer.mChestCount.SetVisible(count > 0);
                }
                break;
        }
    }
	
    protected override void Tick(float deltaTime)
    {
        
    }

    //根据通知消息刷新按钮消息提示
    private void RefreshExtendButtonMsg()
	{
		// hasMsg is true when any of the four counts is positive, so the chained conditional acts
		// as an OR. Counts 0, 0, 2, 0 give true; all zero hide the hint.
		int achv = (int)AchievementManager.Instance().GetCanAcceptCnt();
		int task = (int)TaskManager.Instance().GetCanAcceptCnt();
		int activity = (int)ActivityManager.Instance().GetWaitAcceptCount();
		int chest = (int)PlayerInfoManager.Instance().GetChestCount();
		bool hasMsg = achv > 0 ? true : task > 0 ? true: activity > 0 ? true: chest > 0 ? true: false;

        mExtendBg.SetVisible(hasMsg);
		mExtendLbl.SetVisible(hasMsg);
	}

    /// <summary>
    /// Compares the clicked button by reference with each known button in turn. The first match
    /// runs, and an unknown button does nothing.
    /// </summary>
    private void DoButtonAction(UiButton button)
    {
        if (button == mBottomPad.mGarageBtn)
        {
            ShowGarage();
        }
        else if (button == mBottomPad.mDriverBtn)
        {
            ShowCharacter();
        }
        else if (button == mBottomPad.mRaidBtn)
        {
            ShowRaid();
        }
        else if(button == mBottomPad.mStationsBtn)
        {
            // A locked stations button shows toast 1258 instead of opening the page.
            if(IsStationsBtnActive())
                ShowStations();
            else
                SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1258));
        }
        else if (button == mExtentRightContainer.mFreeModeBtn)
        {
            ShowFreeMode();
        }
        else if (button == mBottomPad.mCareerBtn)
        {
            openStoryMenu();
        }
        else if (button == mExtentRightContainer.mChest)
        {
            ChestManager.Instance().ShowChestPage();
        }
        else if (button == mNewPlayerGiftBtn)
        {
            PlayerInfoManager.Instance().ShowSBInGarage();
        }
        else if (button == mCarGiftBtn)
        {
            // Each gift button checks availability again on click, since the list is built only on
            // show. IsNoConfirm with the gift's id picks between ordering at once (argument false)
            // and opening that gift's page.
            if (PlayerInfoManager.Instance().IsShowHighCarBag())
            {
                if (CheatManager.Instance().IsNoConfirm(20003))
                    PlayerInfoManager.Instance().OrderCarBag(false);
                else
                    PlayerInfoManager.Instance().ShowCarPage();
            }
        }
        else if (button == mHighCarGiftBtn)
        {
            if (PlayerInfoManager.Instance().IsHighCarBag2())
            {
                if (CheatManager.Instance().IsNoConfirm(20004))
                    PlayerInfoManager.Instance().OrderHighCarBag(false);
                else
                    PlayerInfoManager.Instance().ShowHighCarPage();
            }
        }
        else if (button == mItemGiftBtn)
        {
            if (PlayerInfoManager.Instance().IsItemBag())
            {
                if (CheatManager.Instance().IsNoConfirm(20002))
                    PlayerInfoManager.Instance().OrderItemBag(false);
                else
                    PlayerInfoManager.Instance().RemindItemBag();
            }
        }
        else if (button == mRoleGiftBtn)
        {
            if (PlayerInfoManager.Instance().IsRoleBag())
            {
                if (CheatManager.Instance().IsNoConfirm(20005))
                    PlayerInfoManager.Instance().OrderRoleBag(false);
                else
                    PlayerInfoManager.Instance().ShowGiftRoleBagPage();
            }
        }
        else if (button == mChargeGiftBtn)
        {
            PurchaseManager.Instance().ShowPrivilege();
        }
        else if (button == mLuckyBagBtn)
        {
            if (PlayerInfoManager.Instance().IsLuckyBag())
            {
                if (CheatManager.Instance().IsNoConfirm(20006))
                    PlayerInfoManager.Instance().OrderLuckyBag(false);
                else
                    PlayerInfoManager.Instance().ShowGiftLuckyBagPage();
            }
        }
        else if (button == mSuperGiftBtn)
        {
            if (PlayerInfoManager.Instance().canBuySuperGift())
            {
                if (CheatManager.Instance().IsNoConfirm(20007))
                    PlayerInfoManager.Instance().OrderSuperGiftBag(false);
                else
                    PlayerInfoManager.Instance().ShowSuperGiftPage();
            }
        }
        else if (button == mRoleQiangGiftBtn)
        {
            if (PlayerInfoManager.Instance().canBuyRoleQiangGift())
            {
                if (CheatManager.Instance().IsNoConfirm(20008))
                    PlayerInfoManager.Instance().OrderRoleQiangGiftBag(false);
                else
                    PlayerInfoManager.Instance().ShowRoleQiangGiftPage();
            }
        }
        else if (button == mRoleLittleBearGiftBtn)
        {
            if (PlayerInfoManager.Instance().canBuyRoleLittleBearGift())
            {
                if (CheatManager.Instance().IsNoConfirm(20009))
                    PlayerInfoManager.Instance().OrderRoleLittleBearGiftBag(false);
                else
                    PlayerInfoManager.Instance().ShowRoleLittleBearGiftPage();
            }
        }
        else if (button == mPromoteBtn)
        {
            GamePusherManager.Instance().GameShowPushUnit();
        }
        else if (button == mExtentDownContainer.mAchievementBtn)
        {
            // When the achievement system is disabled, a warning dialog is built from message ids
            // 1132, 1020 and 1207. Otherwise the car view is hidden and the page is shown with
            // this page as its callback, whose OnPageHidden shows the car view again.
            if (AchievementManager.Instance().IsAchivSysDisable())
            {
                CallSysDialog callSysDialog = new CallSysDialog();
                callSysDialog.mTitle = GameMessageManager.Instance().GetString(1132);
                callSysDialog.mOKText = GameMessageManager.Instance().GetString(1020);
                callSysDialog.mText = GameMessageManager.Instance().GetString(1207);
                SystemCaller.Instance().CreateWarningDialog(callSysDialog);
            }
            else
            {
                UipAchievement uipAchvt = Singleton<UiManager>.Instance().GetUiPage(typeof(UipAchievement)) as UipAchievement;
                if (uipAchvt != null)
                {
                    mCarView.Hide();
                    uipAchvt.ShowWithCallback(this);
                }
            }
        }
        else if (button == mExtentDownContainer.mMissionBtn)
        {
            // Same dialog pattern as achievements, with message 1208. Otherwise the task page is
            // shown modally and the car view is left as it is.
            if (TaskManager.Instance().IsTaskSysDisable())
            {
                CallSysDialog callSysDialog = new CallSysDialog();
                callSysDialog.mTitle = GameMessageManager.Instance().GetString(1132);
                callSysDialog.mOKText = GameMessageManager.Instance().GetString(1020);
                callSysDialog.mText = GameMessageManager.Instance().GetString(1208);
                SystemCaller.Instance().CreateWarningDialog(callSysDialog);
            }
            else
            {
                UipTask uipTask = Singleton<UiManager>.Instance().GetUiPage(typeof(UipTask)) as UipTask;
                if (uipTask != null)
                {
                    uipTask.ShowModal();
                }
            }
        }
        else if (button == mExtentDownContainer.mActivityBtn)
        {
            ActivityManager.Instance().RequestAndShowActivity(this);
        }
        else if (button == mExtentRightContainer.mActiveExchangeBtn)
        {
            // The exchange page is set up only when it exists and is not already visible, so
            // repeated clicks do not set it up twice.
            UiPage page = (UiPage)Singleton<UiManager>.Instance().GetUiPage(typeof(UipActiveExchange));
            if (page != null)
            {
                if (!page.IsVisible())
                {
                    UipActiveExchange uipActiveExchange = (UipActiveExchange)page;
                    uipActiveExchange.SetupPage(string.Empty);
                }
            }
        }
        else if (button == mRightPad.mCustomService.mSendCustomServiceBtn)
        {
            // Same guard for the customer service page: set up only when it exists and is not
            // visible.
            UiPage page = (UiPage)Singleton<UiManager>.Instance().GetUiPage(typeof(UipCustomService));
            if (page != null)
            {
                if (!page.IsVisible())
                {
                    UipCustomService uipCustomService = (UipCustomService)page;
                    uipCustomService.SetupPage(string.Empty);
                }
            }
        }
        else if (button == mExtentRightContainer.mSignIn)
        {
            UiPage page = (UiPage)Singleton<UiManager>.Instance().GetUiPage(typeof(UipMouthSignIn));
            if (page != null)
            {
                if (!page.IsVisible())
                {
                    UipMouthSignIn uipMouthSignIn = (UipMouthSignIn)page;
                    // Registers this page as the sign-in page's hide callback before showing it
                    // modally.
                    uipMouthSignIn.SetPageHideCallBack(this);
                    uipMouthSignIn.ShowModal();
                }
            }
        }
        else if (button == mBottomPad.mPetBtn)
        {
            // An unlocked pet button hides home and shows UipPetMain. A locked one shows toast
            // 1257.
            if (IsPetBtnActive())
            {
                Hide();
                Singleton<UiManager>.Instance().ShowNextPage(GetType(), "UipPetMain");
            }
            else
            {
                SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1257));
            }
        }
        else if (button == mExtendBtn)
        {
            // When closed, it rotates the button to 135 over 0.1 s and plays both show animations.
            // When open, it rotates back to 0 and plays both hide animations.
            if (!mIsExtend)
            {
                mExtendBtn.RunUiAction(UiRotateTo.Create(0.1f, 135));
                mExtentRightContainer.ShowAnimation();
                mExtentDownContainer.ShowAnimation();
                mIsExtend = true;
            }
            else
            {
                mExtendBtn.RunUiAction(UiRotateTo.Create(0.1f, 0));
                mExtentRightContainer.HideAnimation();
                mExtentDownContainer.HideAnimation();
                mIsExtend = false;
            }
        }
    }

    /// <summary>
    /// Shows UipStory and hides home. In the first session, if the tutorial mask is visible at step
    /// 19, it clears the highlighted control, hides the mask and moves the tutorial on to step 20.
    /// </summary>
    private void openStoryMenu()
    {
		Singleton<UiManager>.Instance().ShowNextPage(GetType(), "UipStory");
		Hide();
		if(PlayerInfoManager.Instance().GetIsFirstInGame() )
		{
			if(TutorialMaskManager.Instance().GetUipTutorialMask().IsVisible())
			{
				if(19 == TutorialMaskManager.Instance().GetCurrStep())
				{
					TutorialMaskManager.Instance().GetUipTutorialMask().ClearGuestControl();
					TutorialMaskManager.Instance().GetUipTutorialMask().Hide();
					TutorialMaskManager.Instance().GoOnTutorial (20);
				}
			}
		}
    }
    
    public virtual void ShowGarage()
    {
        ShowGarage(null);
    }

    /// <summary>
    /// Hides home and opens UipCarShop. In the first session, if the mask is visible at step 13,
    /// the one OnTutorialAction highlighted, it clears the mask and moves on to step 14.
    /// </summary>
    public virtual void ShowGarage(string msg)
    {
        Hide();
        Singleton<UiManager>.Instance().ShowNextPage(GetType(), "UipCarShop");
        if (PlayerInfoManager.Instance().GetIsFirstInGame())
        {
            if (TutorialMaskManager.Instance().GetUipTutorialMask().IsVisible())
            {
                if (13 == TutorialMaskManager.Instance().GetCurrStep())
                {
                    TutorialMaskManager.Instance().GetUipTutorialMask().ClearGuestControl();
                    TutorialMaskManager.Instance().GetUipTutorialMask().Hide();
                    TutorialMaskManager.Instance().GoOnTutorial(14);
                }
            }
        }
    }

    /// <summary>
    /// Clears the raid tip flag before leaving, so ReFlashRaidTip hides the tip on the next show.
    /// </summary>
    public virtual void ShowRaid()
    {
        HomeManager.Instance().SetShowRaidTip(false);
        Hide();
        Singleton<UiManager>.Instance().ShowNextPage(GetType(), "UipRaid");
    }

    public virtual void ShowCharacter()
    {
        Hide();
        Singleton<UiManager>.Instance().ShowNextPage(GetType(), "UipCharacter");
    }

    public virtual void ShowPetShop()
    {
        Hide();
        Singleton<UiManager>.Instance().ShowNextPage(GetType(), "UipPetShop");
    }

    public virtual void ShowStations()
    {
        Hide();
        Singleton<UiManager>.Instance().ShowNextPage(GetType(), "UipStations");
    }

    public virtual void ShowFreeMode()
    {
        Hide();
        Singleton<UiManager>.Instance().ShowNextPage(GetType(), "UipFreeMatch");
    }

    void HideAllBotButton()
    {

    }

    void HideAllPage(UiPage page)
    {
        
    }

    /// <summary>
    /// Destroys the car view when the page itself is destroyed. OnHide only releases it.
    /// </summary>
    protected override void OnPageDestroy()
    {
        mCarView.Destroy();
    }

    public virtual void OnChangeWallet(int curValue)
    {
        
    }

    public virtual void OnChangeGem(int curValue)
    {
        
    }

    public virtual void OnExchangeGoldSuccess(int curValue)
    {
        
    }

    public virtual void OnExchangeGoldFail()
    {
        
    }
	
	/// <summary>
	/// Refreshes the achievement badge, may pop an achievement or task window through
	/// CheckAutoShowUI, then recomputes the extend hint.
	/// </summary>
	public virtual void OnAchieveFinished(uint id)
	{
		int count = (int)AchievementManager.Instance().GetCanAcceptCnt();
		mExtentDownContainer.mAchievementCount.SetText(count.ToString());
		mExtentDownContainer.mAchievementCount.SetVisible(count > 0);
		mExtentDownContainer.mAchievementCountBg.SetVisible(count > 0);
		CheckAutoShowUI();
		RefreshExtendButtonMsg();
	}
	
	/// <summary>
	/// Same badge refresh as OnAchieveFinished, without the auto popup check.
	/// </summary>
	public virtual void OnAchieveAccepted(uint id)
	{
		int count = (int)AchievementManager.Instance().GetCanAcceptCnt();
		mExtentDownContainer.mAchievementCount.SetText(count.ToString());
		mExtentDownContainer.mAchievementCount.SetVisible(count > 0);
		mExtentDownContainer.mAchievementCountBg.SetVisible(count > 0);
		RefreshExtendButtonMsg();
	}
	
	/// <summary>
	/// Refreshes the mission badge, may pop a window through CheckAutoShowUI, then recomputes the
	/// extend hint.
	/// </summary>
	public virtual void OnTaskFinished(uint id)
	{
		int count = (int)TaskManager.Instance().GetCanAcceptCnt();
		mExtentDownContainer.mMissionCount.SetText(count.ToString());
		mExtentDownContainer.mMissionCount.SetVisible(count > 0);
		mExtentDownContainer.mMissionCountBg.SetVisible(count > 0);
		CheckAutoShowUI();
		RefreshExtendButtonMsg();
	}
	
	public virtual void OnTaskAccepted(uint id)
	{
		int count = (int)TaskManager.Instance().GetCanAcceptCnt();
		mExtentDownContainer.mMissionCount.SetText(count.ToString());
		mExtentDownContainer.mMissionCount.SetVisible(count > 0);
		mExtentDownContainer.mMissionCountBg.SetVisible(count > 0);
		RefreshExtendButtonMsg();
	}
	
	/// <summary>
	/// Forces the mission badge to "0" and hides it without querying TaskManager. The extend hint
	/// is still recomputed from live counts.
	/// </summary>
	public virtual void OnTaskOverDue()
	{
		mExtentDownContainer.mMissionCount.SetText("0");
		mExtentDownContainer.mMissionCount.SetVisible(false);
		mExtentDownContainer.mMissionCountBg.SetVisible(false);
		RefreshExtendButtonMsg();
	}
	
	/// <summary>
	/// Acts only in the first session. Step 13 highlights the control named CarShop with an arrow
	/// and shows the mask. Step 18 sets up the talk page with 19 as the next step. Step 19
	/// highlights the control named GotoStroy the same way.
	/// </summary>
	public virtual void OnTutorialAction(int step)
	{
		if(PlayerInfoManager.Instance().GetIsFirstInGame())
		{
	        string talkText = string.Empty;
			if(13 == step)
			{
				TutorialMaskManager.Instance().GetUipTutorialMask().AddGuestControl(GetControl("CarShop"));
				TutorialMaskManager.Instance().GetUipTutorialMask().SetArrowPoint(GetControl("CarShop"));
				TutorialMaskManager.Instance().GetUipTutorialMask().RefreshMask();
				TutorialMaskManager.Instance().GetUipTutorialMask().Show();
			}
			else if(18 == step)
			{
				mTalkTutorial = (UipTutorial)Singleton<UiManager>.Instance().GetUiPage(typeof(UipTutorial));
				talkText = GameMessageManager.Instance().GetString(1179);
				mTalkTutorial.SetupPage(talkText, 19);
			}
			else if(19 == step)
			{
				TutorialMaskManager.Instance().GetUipTutorialMask().AddGuestControl(GetControl("GotoStroy"));
				TutorialMaskManager.Instance().GetUipTutorialMask().SetArrowPoint(GetControl("GotoStroy"));
				TutorialMaskManager.Instance().GetUipTutorialMask().RefreshMask();
				TutorialMaskManager.Instance().GetUipTutorialMask().Show();
			}
		}
	}

    /// <summary>
    /// At most one popup per call. The achievement popup wins, and the task popup is checked only
    /// when no achievement popup is due.
    /// </summary>
    public virtual void CheckAutoShowUI()
    {
        if (AchievementManager.Instance().CheckIFPopAchivUI())
            AchievementManager.Instance().PopAchivUI();
        else if (TaskManager.Instance().CheckIFPopTaskUI())
            TaskManager.Instance().PopTaskUI();
    }

    /// <summary>
    /// Called when a page shown with this callback is hidden, and shows the car preview again.
    /// </summary>
    public virtual void OnPageHidden()
    {
        mCarView.Show();
    }

    /// <summary>
    /// Hides the car preview while the other page is on screen.
    /// </summary>
    public virtual void OnPageShowed()
    {
        mCarView.Hide();
    }

    /// <summary>
    /// Refreshes the chest badge and then the extend hint, which also depends on the chest count.
    /// </summary>
    public virtual void OnRefreshChest()
    {
        ReFlashChest();
        RefreshExtendButtonMsg();
    }

    public virtual void OnUploadPhoneNum()
    {
        
    }

    public virtual void OnGiveUpUploadPhoneNum()
    {
        
    }

    public virtual void OnActivityAccepted(ActivityUnit unit)
    {
        
    }

    /// <summary>
    /// Casts the count to int for the test. The label and background are shown with the count text
    /// only when it is positive; otherwise both are hidden and the old text is left in place.
    /// </summary>
    public virtual void OnActivityRefreshed(uint waitAcptCnt)
    {
        if ((int)waitAcptCnt > 0)
        {
            mExtentDownContainer.mActivityCnt.Show();
            mExtentDownContainer.mActivityBg.Show();
            mExtentDownContainer.mActivityCnt.SetText(waitAcptCnt.ToString());
        }
        else
        {
            mExtentDownContainer.mActivityCnt.Hide();
            mExtentDownContainer.mActivityBg.Hide();
        }
        RefreshExtendButtonMsg();
    }
}
