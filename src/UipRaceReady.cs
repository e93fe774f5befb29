/*
 * Pre-race page that shows the chosen challenge, the selected car, pet and driver, and prop buy
 * buttons with owned counts, then starts the race that matches the challenge type. OnShow pulls
 * the challenge data from RaceReadyManager and fills both side panels. It registers the page as a
 * listener with the player, wallet, raid, task and achievement managers, and with the tutorial
 * mask during a first game, then slides the panels in. OnHide removes those listeners and releases
 * the 3D view. Clicks route through OnButtonClick to DoButtonAction, and mWannaBuyItemId carries a
 * failed prop purchase over to the gold-exchange callbacks.
 */
using System;
using System.Collections;
using System.Text;

using Boo.Lang.Runtime;

using UnityEngine;

using UnityScript.Lang;

[Serializable]
public class UipRaceReady : UiPageValteLin, IAchievement, IRaidMatch, IRanker, ITask, IWallet, IPropertyUpdate, ITutorial
{
	public UiBox mBackground;
	public UiBox mTitleBg;
	public UiBoxButton mCarShopBtn;
	public UiBoxButton mGoOnBtn;
	public UiViewportBox mCarView;
	public RaceReadyLeftPad mRRLeftPad;
	public RaceReadyRightPad mRRRightPad;

	/// <summary>
	/// Prop id 1 to 4 whose PopBuyProp returned false. OnExchangeGoldSuccess retries that purchase,
	/// and the exchange callbacks and OnHide reset it to 0, meaning none pending.
	/// </summary>
	private int mWannaBuyItemId;
	private UipTutorial mTalkTutorial;
	/// <summary>
	/// Set in OnShow. When it is null the title stays blank and StartNewMatch stops with an error
	/// log.
	/// </summary>
	private ChanllengeData mCD;
	/// <summary>
	/// Picture shown in the driver slot when no character is current.
	/// </summary>
	public Texture2D mUnkonwDriverBg;

	protected override void CreateChild()
	{
		AddControl(mBackground);
		AddControl(mTitleBg);
		AddControl(mCarView);
		AddControl(mCarShopBtn);
		AddControl(mGoOnBtn);
		AddControl(mRRLeftPad);
		AddControl(mRRRightPad);
	}

	protected override void Init()
	{
	}

	protected override void OnShow()
	{
		// Stored first because the title code further down and StartNewMatch both read mCD.
		SetChanllengeData(Singleton<RaceReadyManager>.Instance().GetChanllengeData());
		ReFlashItemPrice();
		ReFlashDriverInfo();
		// OnHide checks the same first-game flag before it unregisters from the tutorial mask.
		if (PlayerInfoManager.Instance().GetIsFirstInGame())
		{
			TutorialMaskManager.Instance().RegisterNotify(this);
		}
		PlayerInfoManager.Instance().RegisterNotify(this);
		WalletManager.Instance().RegisterNotify(this);
		ReFlashPropNum();
		RaidManager.Instance().RegisterNotify(this);
		TaskManager.Instance().RegisterNotify(this);
		AchievementManager.Instance().RegisterNotify(this);
		if (mCD != null)
		{
			CareerChildData ccd = mCD.ccd;
			// Type 3 goes to RaidManager in StartNewMatch. Here it gets a fixed message title, and
			// the recommended score is left untouched.
			if (mCD.mType == 3)
			{
				mRRRightPad.mTitle.SetText(GameMessageManager.Instance().GetString(1247));
			}
			else if (ccd != null)
			{
				string job = ccd.mCareerLevel.ToString();
				// mChildId is zero-based, so career level 2 with child 4 gives a title that starts
				// "2-5".
				string number = (ccd.mChildId + 1).ToString();
				string modeName = QuickMatchManager.Instance().GetModeName(ccd.mMatchType);
				string mapDesc = ccd.mMapDesc;
				mRRRightPad.mTitle.SetText(job + "-" + number + "  " + modeName + "  " + mapDesc);
				mRRRightPad.mRecPerformance.SetCurValue(ccd.mRecommandScores);
			}
			else
			{
				mRRRightPad.mTitle.SetText(string.Empty);
			}
		}
		else
		{
			mRRRightPad.mTitle.SetText(string.Empty);
		}
		ReFlashPerformance();
		mCarView.ShowCraft(GarageManager.Instance().GetSelectedCarId());
		mCarView.ShowPet((int)PetManager.Instance().GetCurPetID());
		// Stays 0 when no driver is current, and only a positive id is placed in the view with the
		// drive animation.
		int characterId = 0;
		Character drive = CharacterManager.Instance().GetCurCharacter();
		if (drive != null)
		{
			characterId = (int)drive.GetCharacterID();
		}
		if (characterId > 0)
		{
			mCarView.ShowCharacter(characterId);
			mCarView.PlayCharacterAnim(ECharacterAnimType.Drive);
		}
		// Each pad starts invisible at x -400 (left) or +400 (right). It then moves to (0,0) over
		// 1.2 s while fading in over 0.8 s, both run together inside an elastic ease-out.
		mRRLeftPad.SetAlpha(0f);
		mRRLeftPad.SetX(-400f);
		mRRLeftPad.RunUiAction(UiEaseElasticOut.Create(UiSpawn.Create(UiMoveTo.Create(1.2f, new Vector2(0f, 0f)), UiFadeIn.Create(0.8f)), 0.35f));
		mRRRightPad.SetAlpha(0f);
		mRRRightPad.SetX(400f);
		mRRRightPad.RunUiAction(UiEaseElasticOut.Create(UiSpawn.Create(UiMoveTo.Create(1.2f, new Vector2(0f, 0f)), UiFadeIn.Create(0.8f)), 0.35f));
	}

	private void ReFlashItemPrice()
	{
		// Base price is 200000. When CanFristPurchase is false it becomes 0.8 × 200000 = 160000,
		// and all four prop buttons show that same number.
		int price = 200000;
		if (!WalletManager.Instance().CanFristPurchase())
		{
			price = (int)(0.8f * (float)price);
		}
		mRRLeftPad.mAccPropBtn.SetText(price.ToString());
		mRRLeftPad.mAttackPropBtn.SetText(price.ToString());
		mRRLeftPad.mShadowPropBtn.SetText(price.ToString());
		mRRLeftPad.mShieldPropBtn.SetText(price.ToString());
	}

	private void ReFlashPerformance()
	{
		// Performance is read for whichever car id is selected at the moment of the call.
		int carCurrPerformance = GarageManager.Instance().GetCarCurrPerformance(GarageManager.Instance().GetSelectedCarId());
		mRRRightPad.mCurrPerformance.SetCurValue(carCurrPerformance);
	}

	private void SetChanllengeData(ChanllengeData cd)
	{
		mCD = cd;
	}

	protected override void OnHide()
	{
		if (PlayerInfoManager.Instance().GetIsFirstInGame())
		{
			TutorialMaskManager.Instance().UnRegisterNotify(this);
		}
		PlayerInfoManager.Instance().UnRegisterNotify(this);
		WalletManager.Instance().UnRegisterNotify(this);
		RaidManager.Instance().UnRegisterNotify(this);
		TaskManager.Instance().UnRegisterNotify(this);
		AchievementManager.Instance().UnRegisterNotify(this);
		// The view is only released here and destroyed in OnPageDestroy, and OnShow places the
		// car, pet and character again on every show.
		mCarView.Release();
		// Drops any pending purchase retry recorded by the prop handlers.
		mWannaBuyItemId = 0;
	}

	protected override void OnPageDestroy()
	{
		mCarView.Destroy();
	}

	public virtual void ReFlashDriverInfo()
	{
		Character curCharacter = CharacterManager.Instance().GetCurCharacter();
		// Checks against null with the Boo runtime equality. The else branch shows mUnkonwDriverBg
		// and blanks every skill label.
		if (!RuntimeServices.EqualityOperator(curCharacter, null))
		{
			mRRRightPad.mDriverBg.SetTexture(ObjectLoader.LoadTexture2D(curCharacter.GetHeadPicPath()));
			curCharacter.ReachMaxLevel();
			int labelIndex = 0;
			// The skill list must hold no more entries than mDriverAttrValue has labels, because
			// each skill writes the next label by index. Labels past the skill count keep their
			// earlier text.
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(curCharacter.mSkillList);
			while (enumerator.MoveNext())
			{
				SkillInfo item = (SkillInfo)enumerator.Current;
				string skillDesc = item.GetSkillDesc();
				mRRRightPad.mDriverAttrValue[labelIndex].SetText(StringEx.ComposeString(skillDesc, item.GetCurRatio()));
				labelIndex++;
			}
		}
		else
		{
			mRRRightPad.mDriverBg.SetTexture(mUnkonwDriverBg);
			int labelCount = mRRRightPad.mDriverAttrValue.Length;
			for (int i = 0; i < labelCount; i++)
			{
				mRRRightPad.mDriverAttrValue[i].SetText(string.Empty);
			}
		}
	}

	/// <summary>
	/// Steps chain: 24 and 25 put talk text on the tutorial page and hand it the next step (25,
	/// 26). Step 26 adds the control named StartMatch to the mask, points the arrow at it and shows
	/// the mask. Step 27, sent by StartNewMatch, clears the first-game flag. Other steps, and any
	/// call outside the first game, do nothing.
	/// </summary>
	public virtual void OnTutorialAction(int step)
	{
		if (!PlayerInfoManager.Instance().GetIsFirstInGame())
		{
			return;
		}
		string content = string.Empty;
		if (24 == step)
		{
			mTalkTutorial = (UipTutorial)Singleton<UiManager>.Instance().GetUiPage(typeof(UipTutorial));
			content = GameMessageManager.Instance().GetString(1198);
			mTalkTutorial.SetupPage(content, 25);
		}
		else if (25 == step)
		{
			mTalkTutorial = (UipTutorial)Singleton<UiManager>.Instance().GetUiPage(typeof(UipTutorial));
			content = GameMessageManager.Instance().GetString(1199);
			mTalkTutorial.SetupPage(content, 26);
		}
		else if (26 == step)
		{
			TutorialMaskManager.Instance().GetUipTutorialMask().AddGuestControl(GetControl("StartMatch"));
			TutorialMaskManager.Instance().GetUipTutorialMask().SetArrowPoint(GetControl("StartMatch"));
			TutorialMaskManager.Instance().GetUipTutorialMask().RefreshMask();
			TutorialMaskManager.Instance().GetUipTutorialMask().Show();
		}
		else if (27 == step)
		{
			PlayerInfoManager.Instance().SetIsFirstInGame(false, true);
		}
	}

	private void ReFlashPropNum()
	{
		// Prop ids 1 to 4 map to the Acc, Attack, Shadow and Shield displays in that order, the
		// same ids used by the Select handlers and OnChangeProperty.
		int propCount = PlayerInfoManager.Instance().GetPropCount(1);
		mRRLeftPad.mAccPropCount.SetCurValue(propCount);
		propCount = PlayerInfoManager.Instance().GetPropCount(2);
		mRRLeftPad.mAttackPropCount.SetCurValue(propCount);
		propCount = PlayerInfoManager.Instance().GetPropCount(3);
		mRRLeftPad.mShadowPropCount.SetCurValue(propCount);
		propCount = PlayerInfoManager.Instance().GetPropCount(4);
		mRRLeftPad.mShieldPropCount.SetCurValue(propCount);
	}

	public virtual void OnChangeProperty(int propType, int count)
	{
		// Only propType 1 to 4 update a display, and any other type is ignored.
		if (propType == 1)
		{
			mRRLeftPad.mAccPropCount.SetCurValue(count);
		}
		else if (propType == 2)
		{
			mRRLeftPad.mAttackPropCount.SetCurValue(count);
		}
		else
		{
			if (propType == 3)
			{
				mRRLeftPad.mShadowPropCount.SetCurValue(count);
			}
			else if (propType == 4)
			{
				mRRLeftPad.mShieldPropCount.SetCurValue(count);
			}
		}
	}

	private bool DoButtonAction(UiControl button)
	{
		// Compares by reference against each known control in turn and runs the first match's
		// handler. The result is always false.
		if (RuntimeServices.EqualityOperator(button, mRRLeftPad.mAccPropBtn))
		{
			SelectAccProp();
		}
		else if (RuntimeServices.EqualityOperator(button, mRRLeftPad.mAttackPropBtn))
		{
			SelectAttackProp();
		}
		else if (RuntimeServices.EqualityOperator(button, mRRLeftPad.mShadowPropBtn))
		{
			SelectShadowProp();
		}
		else if (RuntimeServices.EqualityOperator(button, mRRLeftPad.mShieldPropBtn))
		{
			SelectShieldProp();
		}
		else if (RuntimeServices.EqualityOperator(button, mCarShopBtn))
		{
			GoCarShop();
		}
		else if (RuntimeServices.EqualityOperator(button, mGoOnBtn))
		{
			StartNewMatch();
		}
		else if (RuntimeServices.EqualityOperator(button, mRRRightPad.mGotoDriverBtn))
		{
			GoDriverPage();
		}
		return false;
	}

	private void doItemGiftAction()
	{
		// Acts only when the player has an item bag. When IsNoConfirm(10002) is true the bag is
		// ordered directly, otherwise the player gets a reminder.
		if (!PlayerInfoManager.Instance().IsItemBag())
		{
			return;
		}
		if (CheatManager.Instance().IsNoConfirm(10002))
		{
			PlayerInfoManager.Instance().OrderItemBag(false);
		}
		else
		{
			PlayerInfoManager.Instance().RemindItemBag();
		}
	}

	private void SelectAccProp()
	{
		// A false result records the prop id, so a later successful gold exchange retries this
		// purchase.
		if (!PlayerInfoManager.Instance().PopBuyProp(1))
		{
			mWannaBuyItemId = 1;
		}
	}

	private void SelectAttackProp()
	{
		if (!PlayerInfoManager.Instance().PopBuyProp(2))
		{
			mWannaBuyItemId = 2;
		}
	}

	private void SelectShadowProp()
	{
		if (!PlayerInfoManager.Instance().PopBuyProp(3))
		{
			mWannaBuyItemId = 3;
		}
	}

	private void SelectShieldProp()
	{
		if (!PlayerInfoManager.Instance().PopBuyProp(4))
		{
			mWannaBuyItemId = 4;
		}
	}

	private void SelectMoneyProp()
	{
		WalletManager.Instance().PurchaseMoney();
	}

	private void GoCarShop()
	{
		Hide();
		Singleton<UiManager>.Instance().ShowNextPage(this.GetType(), "UipCarShop");
	}

	private void GoDriverPage()
	{
		Hide();
		Singleton<UiManager>.Instance().ShowNextPage(this.GetType(), "UipCharacter");
	}

	private void HideAllSelectButton()
	{
		// Clears the normal texture of each prop button that is set, and skips null ones.
		if (mRRLeftPad.mAccPropBtn != null)
		{
			mRRLeftPad.mAccPropBtn.SetTextureNormal(null);
		}
		if (mRRLeftPad.mAttackPropBtn != null)
		{
			mRRLeftPad.mAttackPropBtn.SetTextureNormal(null);
		}
		if (mRRLeftPad.mShadowPropBtn != null)
		{
			mRRLeftPad.mShadowPropBtn.SetTextureNormal(null);
		}
		if (mRRLeftPad.mShieldPropBtn != null)
		{
			mRRLeftPad.mShieldPropBtn.SetTextureNormal(null);
		}
	}

	private void StartNewMatch()
	{
		if (mCD == null)
		{
			DebugLog.Error("Missing ChanllengeData!!!!");
			return;
		}
		// In a first game the mask is cleared and hidden and step 27 is sent before the car check,
		// so the tutorial ends even when the car dialog appears instead of a race.
		if (PlayerInfoManager.Instance().GetIsFirstInGame())
		{
			TutorialMaskManager.Instance().GetUipTutorialMask().ClearGuestControl();
			TutorialMaskManager.Instance().GetUipTutorialMask().Hide();
			TutorialMaskManager.Instance().GoOnTutorial(27);
		}
		// An unowned selected car shows a dialog whose OK runs GoToCarShop. Its message text
		// depends on IsTel.
		if (!GarageManager.Instance().IsSelectedCarBuy())
		{
			CallSysDialog callSysDialog = new CallSysDialog();
			callSysDialog.mTitle = GameMessageManager.Instance().GetString(1132);
			callSysDialog.mOKText = GameMessageManager.Instance().GetString(1020);
			if (PlayerRankerManager.Instance().IsTel())
			{
				callSysDialog.mText = GameMessageManager.Instance().GetString(1240);
			}
			else
			{
				callSysDialog.mText = GameMessageManager.Instance().GetString(1159);
			}
			callSysDialog.mOKCallBack = GoToCarShop;
			SystemCaller.Instance().CreateAlertDialog(callSysDialog);
		}
		else
		{
			// 0 goes to CareerManager, 1 to QuickMatchManager and 2 to PlayerRankerManager, each
			// also marking this page to reopen. 3 only requests a raid, which UpdateRaidState
			// starts later. Other values do nothing.
			int challengeType = mCD.mType;
			if (challengeType == 1)
			{
				QuickMatchManager.Instance().QuickBegin(mCD);
				Singleton<GameCtrlManager>.Instance().GetDataMainMenu().SetOpenPage(typeof(UipRaceReady));
			}
			else if (challengeType == 0)
			{
				CareerManager.Instance().CareerBegin(mCD);
				Singleton<GameCtrlManager>.Instance().GetDataMainMenu().SetOpenPage(typeof(UipRaceReady));
			}
			else if (challengeType == 3)
			{
				RaidManager.Instance().PageRequestStartRaid();
			}
			else if (challengeType == 2)
			{
				Singleton<GameCtrlManager>.Instance().GetDataMainMenu().SetOpenPage(typeof(UipRaceReady));
				PlayerRankerManager.Instance().BeginMatch();
			}
		}
	}

	/// <summary>
	/// Dialog-callback form of GoCarShop, and it always returns true.
	/// </summary>
	private bool GoToCarShop(object obj)
	{
		Hide();
		Singleton<UiManager>.Instance().ShowNextPage(this.GetType(), "UipCarShop");
		return true;
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		// Only type 0 clicks reach DoButtonAction, and other types are ignored.
		if (type == 0)
		{
			DoButtonAction(button);
		}
	}

	public override void OnButtonUp(UiButton button, int type)
	{
	}

	public virtual void OnChangeWallet(int curValue)
	{
		// Wallet and gem changes both rerun the price refresh, so the buttons follow the current
		// first-purchase state.
		ReFlashItemPrice();
	}

	public virtual void OnChangeGem(int curValue)
	{
		ReFlashItemPrice();
	}

	public virtual void OnExchangeGoldSuccess(int curValue)
	{
		// Retries the recorded prop purchase once, then clears the id whether or not one was set.
		if (mWannaBuyItemId != 0)
		{
			PlayerInfoManager.Instance().PopBuyProp(mWannaBuyItemId);
		}
		mWannaBuyItemId = 0;
	}

	public virtual void OnExchangeGoldFail()
	{
		mWannaBuyItemId = 0;
	}

	public virtual void UpdateRankerText(G2C_GetRankInfo info)
	{
	}

	public virtual void UpdateRanker(G2C_TopList lisr)
	{
	}

	public virtual void UpdateWinnerList(G2C_WinnerList lisr)
	{
	}

	public virtual void GetIMSI(string str)
	{
		// Opens the chest page only when the ranker manager reports that it has the code.
		if (PlayerRankerManager.Instance().IsGetCode())
		{
			ChestManager.Instance().ShowChestPage();
		}
	}

	public virtual void UpdateRaidState(G2C_GetRaidInfo info, uint msgCode)
	{
		// Acts only on the allow-start code while this page is visible with a type 3 challenge,
		// and mCD must be set because its type is read. It pops the previous page, counts the raid
		// play, starts gold mode with mCD and marks UipRaid to reopen.
		if (msgCode == (uint)_MsgCode.MC_GET_RAID_ALLOW_START)
		{
			if (3 == mCD.mType && IsVisible())
			{
				HomeManager.Instance().SetShowRaidTip(false);
				Singleton<UiManager>.Instance().PopPrePage();
				RaidManager.Instance().UpdateRaidPlayCount();
				Singleton<GoldModeManager>.Instance().ChallengeGoldMode(mCD);
				Singleton<GameCtrlManager>.Instance().GetDataMainMenu().SetOpenPage(typeof(UipRaid));
			}
		}
	}

	public virtual void UpdateRankScore(int result)
	{
	}

	public virtual void OnCountDownFinished()
	{
	}

	public virtual void OnAchieveFinished(uint id)
	{
		CheckAutoShowUI();
	}

	public virtual void OnAchieveAccepted(uint id)
	{
	}

	public virtual void OnTaskFinished(uint id)
	{
		CheckAutoShowUI();
	}

	public virtual void OnTaskAccepted(uint id)
	{
	}

	public virtual void OnTaskOverDue()
	{
	}

	public virtual void CheckAutoShowUI()
	{
		// The achievement popup wins, and the task popup shows only when no achievement popup is
		// due.
		if (AchievementManager.Instance().CheckIFPopAchivUI())
		{
			AchievementManager.Instance().PopAchivUI();
		}
		else if (TaskManager.Instance().CheckIFPopTaskUI())
		{
			TaskManager.Instance().PopTaskUI();
		}
	}
}
