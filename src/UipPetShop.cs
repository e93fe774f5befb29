/*
 * Drives the pet shop page, where the player browses pets, picks the active one, upgrades it with
 * gold or unlocks it. On show it rebuilds mMyPetList from PetManager's list, grouped S, A, B, C.
 * It selects either the static recommended pet or the current pet, then fills the pads through
 * RefreshPetInfo and animates them in. Prev and next buttons move mCurSelPetIndex within the list
 * bounds, and each move refreshes the display. The page listens to WalletManager only between
 * OnShow and OnHide. OnExchangeGoldSuccess retries a pending buy or upgrade based on the "wanna"
 * flags.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class UipPetShop : UiPageValteLin, IWallet
{
	public UiBox mBg;
	public UiBox mDecorate1;
	public UiBox mDecorate2;
	public float mDecorateRotate = -35f;
	public float mDecRotateTime = 3f;
	public float mDecorateRotate2 = -15f;
	public float mDecRotateTime2 = 3f;

	
	/// <summary>
	/// Static, so it can be set before the page is shown. 0 means no recommendation, and OnShow
	/// resets it to 0 after use.
	/// </summary>
	[System.NonSerialized]
	public static int mRecommendPetId = 0;

	public UiBox mPageTitle;
	public UiBox mPetTitle;
	public UiViewportBox mPetView;
	public UiButton mPrevBtn;
	public UiButton mNextBtn;
	public UiBox mPetRarity;

	public PetLeftPad mLeftPad;
	public PetRightPad mRightPad;
	public PetBottomPad mBottomPad;
	
	public UiBox mCurPetFlag;
	public UiBox mLockFlag;
	public float mFadeAnim 	= 0.5f;
	public float mScaleTo	= 3f;
	// One badge a rarity, S to C, as the page's prefab holds them.
	public Texture2D[] mRarityTex = new Texture2D[4];
	/// <summary>
	/// Index into mMyPetList. It is clamped by the prev/next handlers and is -1 only when the list
	/// is empty.
	/// </summary>
	private int mCurSelPetIndex;
	
	/// <summary>
	/// Read by OnExchangeGoldSuccess to resume a pending action; cleared by CancelBuyPet,
	/// CancelUpgradePet and OnExchangeGoldFail.
	/// </summary>
	private bool mWannaBuyGoldPet = false;
	private bool mWannaBuyGemPet = false;
	private bool mWannaUpgradePet = false;

	private int mCurGem = 0;

	private Sound mPetSound;
	
	List<PetData> mMyPetList;
	
	protected override void Init()
	{
	}
	
	protected override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mDecorate1);
		AddControl(mDecorate2);

		AddControl(mPageTitle);
		AddControl(mPetTitle);
		AddControl(mPetView);
		AddControl(mPrevBtn);
		AddControl(mNextBtn);

		AddLeftPadControl();
		AddRightPadControl();
		AddBottomPadControl();

		AddControl(mCurPetFlag);
		AddControl(mLockFlag);

		AddControl(mPetRarity);
	}
	void AddLeftPadControl()
	{
		AddControl(mLeftPad);
	}

	void AddRightPadControl()
	{
		AddControl(mRightPad);
	}

	void AddBottomPadControl()
	{
		AddControl(mBottomPad);
	}

	PetInfo GetPetInfoByIndex(int index)
	{
		// Returns null for a missing list or an out-of-range index, so callers can pass -1 or
		// Count.
		if(mMyPetList == null || index < 0||index >= mMyPetList.Count)
			return null;
		
		return mMyPetList[index].mPetInfo;
	}
	
	/// <summary>
	/// Falls back to 0 when the pet isn't listed or there is no list, so an unknown recommended pet
	/// opens on the first entry.
	/// </summary>
	public virtual int GetPetInfoIndex(PetInfo petInfo)
	{
		if (mMyPetList == null)
			return 0;
		
		for (int i=0; i<mMyPetList.Count; ++i)
		{
			if (mMyPetList[i].mPetInfo == petInfo)
				return i;
		}
		
		return 0;
	}

	public virtual uint GetMyPetCount()
	{
		return (uint)(mMyPetList == null ? 0 : mMyPetList.Count);
	}
	
	protected override void OnShow()
	{
		WalletManager.Instance().RegisterNotify(this);
		// Rebuilt on every show. Four passes keep PetManager's order within each rarity, e.g. [B1,
		// S1, C1, A1, S2] becomes [S1, S2, A1, B1, C1]. A pet of any other rarity is left out.
		mMyPetList = new List<PetData>();
		List<PetData> petList = PetManager.Instance().GetMyPetList(); 
		for (int i=0;i<petList.Count;i++)
		{
			if ( petList[i].mPetInfo.GetRarity() == EPetRarity.PR_S)
					mMyPetList.Add(petList[i]);
		}
		
		for (int i=0;i<petList.Count;i++)
		{
			if ( petList[i].mPetInfo.GetRarity() == EPetRarity.PR_A)
					mMyPetList.Add(petList[i]);
		}
			
		for (int i=0;i<petList.Count;i++)
		{
			if ( petList[i].mPetInfo.GetRarity() == EPetRarity.PR_B)
					mMyPetList.Add(petList[i]);
		}
		
		for (int i=0;i<petList.Count;i++)
		{
			if ( petList[i].mPetInfo.GetRarity() == EPetRarity.PR_C)
					mMyPetList.Add(petList[i]);
		}
		
		// Created once per show, because OnHide deletes it and sets the field to null.
		if(mPetSound == null)
			mPetSound = Singleton<SoundManager>.Instance().CreateSound();
		
		PetInfo petInfo = mRecommendPetId != 0 ? PetManager.Instance().GetPetInfo((uint)mRecommendPetId) : PetManager.Instance().GetCurPetInfo();
		mCurSelPetIndex = GetPetInfoIndex(petInfo);
		mRecommendPetId = 0;

		RefreshPetInfo();
		PlayPetSound();
		PlayPetAnim();
		mCurGem = (int)WalletManager.Instance().GetCurrentGem();

		// Each pad starts transparent and offset (left at x -300, right at x 400, bottom at y
		// 400). It then moves to (0,0) over 1.2 s while fading in over 0.8 s, under an elastic
		// ease with parameter 0.35.
		mLeftPad.SetAlpha(0f);
		mLeftPad.SetX(-300f);
		mLeftPad.RunUiAction(UiEaseElasticOut.Create(UiSpawn.Create(new UiIntervalAction[] { UiMoveTo.Create(1.2f, new Vector2(0, 0)),
			                                    UiFadeIn.Create(0.8f) }), 0.35f));

		mRightPad.SetAlpha(0f);
		mRightPad.SetX(400);
		mRightPad.RunUiAction(UiEaseElasticOut.Create(UiSpawn.Create(new UiIntervalAction[] { UiMoveTo.Create(1.2f, new Vector2(0, 0)),
			                                    UiFadeIn.Create(0.8f) }), 0.35f));

		mBottomPad.SetAlpha(0f);
		mBottomPad.SetY(400);
		mBottomPad.RunUiAction(UiEaseElasticOut.Create(UiSpawn.Create(new UiIntervalAction[] { UiMoveTo.Create(1.2f, new Vector2(0, 0)),
			                                    UiFadeIn.Create(0.8f) }), 0.35f));

		// The arrows bob 18 units over 0.4 s each way, an 0.8 s cycle. The prev arrow moves left
		// first and the next arrow moves right first, so both point outward.
		float deltaX = 18f;
		float deltaTime = 0.4f;
		mPrevBtn.RunUiAction(UiRepeatForever.Create(UiSequence.Create(new UiMoveBy[] {UiMoveBy.Create(deltaTime, -deltaX, 0),
			                                               UiMoveBy.Create(deltaTime, deltaX, 0)})));

		mNextBtn.RunUiAction(UiRepeatForever.Create(UiSequence.Create(new UiMoveBy[] {UiMoveBy.Create(deltaTime, deltaX, 0),
			                                               UiMoveBy.Create(deltaTime, -deltaX, 0)})));

				UiIntervalAction dA1 = UiSequence.Create(new UiIntervalAction[] { UiEaseBounceIn.Create(UiRotateTo.Create(mDecRotateTime, mDecorateRotate)),
				UiRotateTo.Create(mDecRotateTime, -mDecorateRotate)});
		mDecorate1.RunUiAction(UiRepeatForever.Create(dA1));
		
		UiIntervalAction dA2 = UiSequence.Create(new UiIntervalAction[] { UiEaseBounceIn.Create(UiRotateTo.Create(mDecRotateTime2, mDecorateRotate2)),
				UiRotateTo.Create(mDecRotateTime2, -mDecorateRotate2)});
		mDecorate2.RunUiAction(UiRepeatForever.Create(dA2));

	}

	protected override void Tick(float deltaTime)
	{
		base.Tick(deltaTime);
	}

	/// <summary>
	/// Pairs with the registration in OnShow. mPetView is only released here and destroyed in
	/// OnPageDestroy.
	/// </summary>
	protected override void OnHide()
	{				
		WalletManager.Instance().UnRegisterNotify(this);

		if(mPetSound != null)
		{
			mPetSound.Delete();
			mPetSound = null;
		}
		
		mPetView.Release();
	}
	
	protected override void OnPageDestroy()
	{
		mPetView.Destroy();
	}

	public override void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
	{
		// Restores full alpha after the hide animation so the page is opaque the next time it
		// shows.
		if (animInfo.mAnimName == "Hide")
		{
			SetAlpha(1f);
		}
	}

	void BeginHide()
	{
		UiPageAnimationManager.AnimInfo animInfo = null;

		// Both animations are registered under the name "Hide", which AnimCallBack matches on.
		animInfo = Singleton<UiPageAnimationManager>.Instance().AnimPageFadeOut(this, "Hide", UiPageAnimationManager.EaseType.linear);
		animInfo.mDependsTime = false;
		
		animInfo = Singleton<UiPageAnimationManager>.Instance().AnimScalePopup(this, "Hide", 
		                                                                       UiPageAnimationManager.EaseType.easeInQuad,
		                                                                       UiPageAnimationManager.EaseType.easeOutQuad,
		                                                                       30, 30, 80, 60, 0.2f, 0.2f);
		animInfo.mDependsTime = false;
	}

	bool DoButtonAction(UiControl button)
	{
		if (button == mPrevBtn)
		{	
			// At the first entry the index stays clamped and nothing is refreshed.
			if(mCurSelPetIndex <= 0)
				mCurSelPetIndex = 0;
			else
			{
				mCurSelPetIndex--;
				RefreshPetInfo();
				PlayPetSound();
				PlayPetAnim();
			}
		}
		else if(button == mNextBtn)
		{
			uint count = GetMyPetCount();
			// With an empty list, count - 1 is -1, so the index becomes -1 and GetPetInfoByIndex
			// returns null for it.
			if(mCurSelPetIndex >= (int)count-1)
				mCurSelPetIndex = (int)count-1;
			else
			{
				mCurSelPetIndex++;
				RefreshPetInfo();
				PlayPetSound();
				PlayPetAnim();
			}
		}
		else if(button == mRightPad.mUpgradeBtn)
		{
			DoUpgradePet(true);
		}
		else if(button == mRightPad.mSelectBtn)
		{
			// Only an owned pet can be made current. The refresh then disables the select button,
			// because the pet is now current.
			PetInfo petInfo = GetPetInfoByIndex(mCurSelPetIndex);
			if(PetManager.Instance().IsOwnedPet(petInfo))
			{	
				PetManager.Instance().SetCurPet(petInfo.GetPetID());	
				RefreshPetInfo();
			}
		}
		else if(button == mRightPad.mBuyPetBtn)
		{
			DoBuyPet(true);
		}
		
		return false;
	}

	void RefreshPetInfo()
	{
		PetManager petManager = PetManager.Instance();
		PetInfo petInfo = GetPetInfoByIndex(mCurSelPetIndex);
		// Leaves the previous display unchanged when no pet is selected.
		if (petInfo == null)
			return;
		
		mLeftPad.SetPetName(petInfo.GetPetName());
		
		PetData petData = petManager.GetPetData(petInfo.GetPetID());
		if(petData != null)
			mLeftPad.SetPetLevel(StringEx.ComposeString(GameMessageManager.Instance().GetString(11010),petData.mCurLevel, petInfo.GetMaxLevel()));
		
		mBottomPad.mPetDesc.SetText(petInfo.GetPetDescribe());
		
		mPetView.ShowPetOnly((int)petInfo.GetPetID());
		mPetRarity.SetTexture(GetPetRarityTexture(petInfo.GetRarity()));

		// The main box is used for rarities ordered at or before PR_A in the enum.
		mPetRarity.mUseMainBox = petInfo.GetRarity() <= EPetRarity.PR_A;

		bool owned = petManager.IsOwnedPet(petInfo);
		bool bLevelMax = false;
		bool curGet = (petInfo.GetPetID() == petManager.GetCurPetID());
		
		SkillInfo baseSkill = petInfo.GetBaseSkill();	
		string skillDescCur = baseSkill.GetSkillDesc();
		string skillDescNext = baseSkill.GetNextSkillDesc();
		string skillDescMax = baseSkill.GetMaxSkillDesc();
		// Owned: mCurData shows the next-level template filled with the current ratio, or message
		// 1172 at max level, and mNextData shows the next ratio. Not owned: both are empty, and
		// the base description shows the current text followed by the max-level text.
		if (owned)
		{
			bLevelMax = petData.ReachMaxLevel();
			mRightPad.mCurData.SetText(bLevelMax == false ? StringEx.ComposeString(skillDescNext, baseSkill.GetCurRatio()):GameMessageManager.Instance().GetString(1172));
			mRightPad.mNextData.SetText(StringEx.ComposeString(skillDescNext, baseSkill.GetNextRatio()));
			mRightPad.mBaseSkillDesc.SetText(StringEx.ComposeString(skillDescCur, baseSkill.GetCurRatio()));
		}
		else
		{
			mRightPad.mCurData.SetText(string.Empty);
			mRightPad.mNextData.SetText(string.Empty);
			mRightPad.mBaseSkillDesc.SetText(StringEx.ComposeString(skillDescCur, baseSkill.GetCurRatio())+ 
			                                 StringEx.ComposeString(skillDescMax, baseSkill.GetLastRatio()));
		}
		
		// The bar spans up to the last ratio. The next-value marker appears only for an owned pet
		// below max level.
		mRightPad.mSkillBar.SetMaxWidth(baseSkill.GetSkillBarWidth());
		mRightPad.mSkillBar.SetMaxValue(baseSkill.GetLastRatio());
		mRightPad.mSkillBar.SetCurValue(baseSkill.GetCurRatio());
		mRightPad.mSkillBar.SetNextValue(baseSkill.GetNextRatio());
		mRightPad.mSkillBar.VisibleNextValue(owned && !bLevelMax);
		
		mRightPad.mArrow.SetVisible(!bLevelMax && owned);
		mRightPad.mNextData.SetVisible(!bLevelMax && owned);
		
		// Upgrade and select are only visible for owned pets; buy is only visible for unowned
		// ones. Upgrade is disabled at max level, and select is disabled for the current pet.
		mRightPad.mUpgradeBtn.Enable(!bLevelMax);
		mRightPad.mSelectBtn.Enable(!curGet);
		mRightPad.mUpgradeBtn.SetVisible(owned);
		mRightPad.mSelectBtn.SetVisible(owned);

		mRightPad.mBuyPetBtn.SetVisible(!owned);
		
		// Price for the pet's current level; the price widgets are hidden at max level.
		uint upgradePrice = petInfo.GetLevelGoldPrice(petData.mCurLevel);
		mRightPad.mPriceLbl.SetText(upgradePrice.ToString());
		mRightPad.mUpPriceLbl.SetVisible(!bLevelMax);
		mRightPad.mGoldBox.SetVisible(!bLevelMax);
		mRightPad.mPriceLbl.SetVisible(!bLevelMax);

		// combine skill
		Character cha = CharacterManager.Instance().GetCharacter((int)petInfo.GetCombineCharacterID());
		SkillInfo combineSkill = petInfo.GetCombineSkill();
		if (cha != null)
		{
			mRightPad.mSkillDescBg[2].SetTexture(ObjectLoader.LoadTexture2D(cha.GetHeadPicPath()));
			mRightPad.mCombineCharName.SetText(cha.GetCharacterName());
			mRightPad.mCombineSkillDesc.SetText(StringEx.ComposeString(combineSkill.GetSkillDesc(), combineSkill.GetCurRatio()));
		}
		else
		{
			mRightPad.mSkillDescBg[2].SetTexture( null );
			mRightPad.mCombineCharName.SetText(GameMessageManager.Instance().GetString(11000));
			mRightPad.mCombineSkillDesc.SetText(GameMessageManager.Instance().GetString(11001));
		}
		
		// Unowned: the lock flag animates in and the current-pet flag is hidden. Owned: the lock
		// flag is hidden, and the current-pet flag animates in only for the current pet.
		if(owned == false)
		{
			PlayLockAnim();
			mCurPetFlag.SetAlpha(0f);
			mCurPetFlag.StopAllActions();
		}
		else
		{
			if(curGet == true)
			{
				PlaySelectAnim();
			}
			else
			{
				mCurPetFlag.SetAlpha(0f);
				mCurPetFlag.StopAllActions();
			}		
			
			mLockFlag.StopAllActions();
			mLockFlag.SetAlpha(0f);
		}

		// Hides an arrow at each end. With 5 pets, index 0 shows only next and index 4 shows only
		// prev.
		mPrevBtn.SetVisible(mCurSelPetIndex > 0);
		mNextBtn.SetVisible(mCurSelPetIndex < (int)GetMyPetCount() - 1);
	}


	void PlayPetSound()
	{
	}

	void PlayPetAnim()
	{
	}

	Texture2D GetPetRarityTexture(EPetRarity rarity)
	{
		// Uses the same S-to-C order as mRarityTex. Any other rarity gets no texture.
		switch(rarity)
		{
		case EPetRarity.PR_S:
			return mRarityTex[0];
		case EPetRarity.PR_A:
			return mRarityTex[1];
		case EPetRarity.PR_B:
			return mRarityTex[2];
		case EPetRarity.PR_C:
			return mRarityTex[3];
		default:
			return null;
		}
	}

	#region feed pet
	/**************Feed pet*/
	
	void DoBuyPet(bool IsConfirm)
	{
		// Unlocks the selected pet through PetManager with no payment step here, then refreshes so
		// the buy button gives way to upgrade and select.
		PetInfo petInfo = GetPetInfoByIndex(mCurSelPetIndex);
		PetManager.Instance().UnlockPet(petInfo.GetPetID());
		RefreshPetInfo();
	}

	void BuyPetByGem(PetInfo petInfo, bool IsConfirm)
	{		
	}

	void BuyPetByMoney(PetInfo petInfo, bool IsConfirm)
	{
	}

	bool CancelBuyPet(object obj)
	{
		// Clears only the buy flags; GotoGemPurchase passes this method as the cancel callback.
		mWannaBuyGoldPet = false;
		mWannaBuyGemPet = false;
		return true;
	}

	bool ConfirmBuyPet(object obj)
	{
		DoBuyPet(true);
		return true;
	}
	#endregion

	#region upgrade pet
	/**************upgrade pet*/

	void PlayUnlockAnim()
	{
		// Reverses PlayLockAnim: from full alpha at scale 1, the flag grows to mScaleTo (3) while
		// fading out over mFadeAnim (0.5 s).
		mLockFlag.StopAllActions();
		mLockFlag.SetAlpha(1f);
		mLockFlag.SetPivotScale(1f, 1f);
		mLockFlag.RunUiAction(UiEaseExpOut.Create(UiSpawn.Create(new UiIntervalAction[] 
		                                                         {UiScaleTo.Create(mFadeAnim, mScaleTo), UiFadeOut.Create(mFadeAnim)})));
	}
	
	void PlayLockAnim()
	{
		// Stopping the earlier actions first restarts the effect cleanly when the player browses
		// quickly. The flag starts 3x large and transparent, then shrinks to 1 while fading in.
		mLockFlag.StopAllActions();
		mLockFlag.SetAlpha(0f);
		mLockFlag.SetPivotScale(mScaleTo, mScaleTo);
		mLockFlag.RunUiAction(UiEaseExpIn.Create(UiSpawn.Create(new UiIntervalAction[] 
		                                                        {UiScaleTo.Create(mFadeAnim, 1f), UiFadeIn.Create(mFadeAnim)})));			
	}

	void PlaySelectAnim()
	{
		// Same grow-in effect as PlayLockAnim, applied to the current-pet flag.
		mCurPetFlag.StopAllActions();
		mCurPetFlag.SetAlpha(0f);
		mCurPetFlag.SetPivotScale(mScaleTo, mScaleTo);
		mCurPetFlag.RunUiAction(UiEaseExpIn.Create(UiSpawn.Create(new UiIntervalAction[] 
		                                                          {UiScaleTo.Create(mFadeAnim, 1f), UiFadeIn.Create(mFadeAnim)})));
	}
	
	void DoUpgradePet(bool IsConfirm)
	{
		// Only a confirmed call does anything.
		if (!IsConfirm)
			return;
		
		PetInfo petInfo = GetPetInfoByIndex(mCurSelPetIndex);
		PetData data = PetManager.Instance().GetPetData(petInfo.GetPetID());		
		uint nextLevelMoney = petInfo.GetLevelGoldPrice(data.mCurLevel);
		
		if (data == null)
			return;
		
		CallSysDialog caller = new CallSysDialog();
		caller.mTitle = GameMessageManager.Instance().GetString(11002);
		// At max level, only a message is shown through the toast at the end.
		if(data.ReachMaxLevel())
			caller.mText = StringEx.ComposeString(GameMessageManager.Instance().GetString(11003), petInfo.GetPetName());
		else
		{
			// Short of gold: GarageManager gives the amount to buy. Without twice-confirm the
			// order starts at once. Otherwise a dialog shows the price, an optional first-purchase
			// text and the IAP unit's value and description. Its OK button calls GotoMoneyPurchase
			// with the stored amount.
			if(nextLevelMoney > WalletManager.Instance().GetCurrMoney()) 
			{
				// Lack of token, try to purchase
				int iDeltaMoney = GarageManager.Instance().GetDeltaMoney((int)nextLevelMoney);
				if (!WalletManager.Instance().GetIsTwiceConfirm())
				{
					GotoMoneyPurchase(iDeltaMoney);
					return;
				}

				string szDoubettleGoldenble = string.Empty;
				if (WalletManager.Instance().CanFristPurchase())
					szDoubettleGoldenble = GameMessageManager.Instance().GetString(1072);
								
				CallSysDialog buyDial = new CallSysDialog();
				buyDial.mObject = iDeltaMoney;
				buyDial.mTitle = GameMessageManager.Instance().GetString(11013);
				buyDial.mText = StringEx.ComposeString(GameMessageManager.Instance().GetString(11014), nextLevelMoney, szDoubettleGoldenble);
				IAPCodeUnit unit = PurchaseManager.Instance().GetIAPUnit(iDeltaMoney);
				if (unit == null)
					return; // 找不到IAPCodeUnit
				buyDial.mExText = StringEx.ComposeString(GameMessageManager.Instance().GetString(1120), unit.mValue, unit.mDesc);
				buyDial.mOKCallBack = GotoMoneyPurchase;
				UipBuyItems inst = Singleton<UiManager>.Instance().GetUiPage(typeof(UipBuyItems)) as UipBuyItems;	
				// The dialog opens only when the buy page exists and is hidden. Either way the
				// method returns without upgrading.
				if(inst != null && !inst.IsVisible())
					inst.CreateWindow(buyDial,false,1);
				return;
			}
		
			// decrease money
			WalletManager.Instance().MoneyAddition(-(int)nextLevelMoney);
			
			// Gold is deducted just above, before PetManager raises the level.
			PetManager.Instance().UpgradePet(petInfo.GetPetID());
			caller.mText = StringEx.ComposeString(GameMessageManager.Instance().GetString(11004), petInfo.GetPetName(), data.mCurLevel);
			
			// refresh and play scale effect ..		
			RefreshPetInfo();
			mPetView.ShowLevelUp(0.3f);

			mRightPad.mUpgradeEffect.StopAllActions();
			mRightPad.mUpgradeEffect.RunUiAction(UiFrameAnim.CreateFromCache(0.07f, "ShengJi", true));
		}
		// Reached only by the max-level and successful-upgrade paths; the purchase paths return
		// earlier.
		SystemCaller.Instance().CreateToast(caller.mText);
	}

	bool CancelUpgradePet(object obj)
	{
		mWannaUpgradePet = false;
		return true;
	}

	bool ConfirmUpgradePet(object obj)
	{
		DoUpgradePet(true);
		return true;
	}

	#endregion
	#region purchase
	bool GotoMoneyPurchase(object obj)
	{
		// obj is the gold amount, stored in the dialog's mObject or passed in directly, converted
		// to int.
		WalletManager.Instance().PurchaseOrderMoney(System.Convert.ToInt32(obj));
		return false;
	}
	
	bool GotoGemPurchase(object obj)
	{				
		// CancelBuyPet is the cancel handler, so cancelling clears the pending buy flags.
		WalletManager.Instance().PurchaseOrderByGem(System.Convert.ToInt32(obj), null, CancelBuyPet);
		return false;
	}
	#endregion

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type == 0)
			DoButtonAction(button);
	}

	public virtual void OnChangeWallet(int curValue){}

	public virtual void OnChangeGem(int curValue){}

	public virtual void OnExchangeGoldSuccess(int curValue)
	{ 
		// A pending buy is retried before a pending upgrade, so if both are set only the buy runs.
		if (mWannaBuyGoldPet || mWannaBuyGemPet)
		{
			DoBuyPet(true);
		}
		else if (mWannaUpgradePet)
		{
			DoUpgradePet(true);
		}
	}

	public virtual void OnExchangeGoldFail()
	{			
		// A failed exchange drops every pending action.
		mWannaBuyGoldPet = false;
		mWannaBuyGemPet = false;
		mWannaUpgradePet = false;
	}
}
