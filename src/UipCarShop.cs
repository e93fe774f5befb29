using System;

/// <summary>
/// Garage: browse the cars of the craft table, see the one on show with its attribute levels and price, buy it with
/// gold or gems (its money unit), upgrade an owned car's attributes with gold, drive an owned car or trade fragments
/// for a fragment car. In the first-run tutorial (step 14) it points at the buy button while the selected car is not
/// owned, then at Back, which returns home and moves the tutorial on to step 18.
/// </summary>
[Serializable]
public class UipCarShop : UiPageValteLin, IFragment, IOwnCar, IUpgradeCar, ITutorial
{
	/// <summary>
	/// One-shot request: OnShow browses to this car if it is non-zero, then clears it.
	/// </summary>
	[NonSerialized]
	public static int mRecommendCarId = 0;

	public UiBox mBg;
	public UiBox mPageTitle;
	public UiViewportBox mCarView;
	public UiButton mPrevBtn;
	public UiButton mNextBtn;
	public UiBox mLogo;
	public CSLeftPad mLeftPad;
	public CSRightPad mRightPad;
	public CSBottomPad mBottomPad;
	public UiFragment mFragment;
	public UiBox mCurFlag;
	public UiBox mLockFlag;
	public UiButton mBackBtn;

	private int mCurIndex;
	private int mCurCarId;

	protected override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mPageTitle);
		AddControl(mCarView);
		AddControl(mPrevBtn);
		AddControl(mNextBtn);
		AddControl(mLogo);
		AddControl(mLeftPad);
		AddControl(mRightPad);
		AddControl(mBottomPad);
		AddControl(mFragment);
		AddControl(mCurFlag);
		AddControl(mLockFlag);
		AddControl(mBackBtn);
	}

	protected override void OnShow()
	{
		FragmentManager.Instance().RegisterNotify(this);
		GarageManager.Instance().RegisterNotify(this);
		GarageManager.Instance().RegisterUpCarNotify(this);
		if (PlayerInfoManager.Instance().GetIsFirstInGame())
			TutorialMaskManager.Instance().RegisterNotify(this);
		ShowCar(mRecommendCarId != 0 ? mRecommendCarId : GarageManager.Instance().GetSelectedCarId());
		mRecommendCarId = 0;
	}

	protected override void OnHide()
	{
		FragmentManager.Instance().UnRegisterNotify(this);
		GarageManager.Instance().UnRegisterNotify(this);
		GarageManager.Instance().UnRegisterUpCarNotify(this);
		TutorialMaskManager.Instance().UnRegisterNotify(this);
		mCarView.Release();
	}

	protected override void OnPageDestroy()
	{
		mCarView.Destroy();
	}

	/// <summary>
	/// Browses to the car; an id missing from the craft table shows the first car.
	/// </summary>
	public virtual void ShowCar(int carId)
	{
		CraftData[] crafts = Singleton<CraftDataManager>.Instance().GetAllData();
		mCurIndex = 0;
		for (int i = 0; crafts != null && i < crafts.Length; i++)
		{
			if (crafts[i].GetID() == carId)
				mCurIndex = i;
		}
		Refresh();
	}

	private void Refresh()
	{
		GarageManager gm = GarageManager.Instance();
		CraftData craft = Singleton<CraftDataManager>.Instance().GetDataByIndex(mCurIndex);
		int count = (int)Singleton<CraftDataManager>.Instance().GetCraftCount();
		mPrevBtn.SetVisible(mCurIndex > 0);
		mNextBtn.SetVisible(mCurIndex < count - 1);
		if (craft == null)
			return;
		mCurCarId = craft.GetID();
		bool owned = gm.IsBuyCar(mCurCarId);
		bool isCur = owned && gm.GetSelectedCarId() == mCurCarId;
		bool fragmentCar = FragmentManager.Instance().IsFragmentCar((uint)mCurCarId);
		mLeftPad.mCarName.SetText(craft.GetDisplayName());
		mBottomPad.mCarDesc.SetText(craft.GetCarDesc());
		mLogo.SetTexture(craft.GetLogo());
		mRightPad.mZuigaosudu.SetText(gm.GetAttrLevel(mCurCarId, 1).ToString());
		mRightPad.mDanqi.SetText(gm.GetAttrLevel(mCurCarId, 2).ToString());
		mRightPad.mBaigongli.SetText(gm.GetAttrLevel(mCurCarId, 3).ToString());
		mRightPad.mScore.SetCurValue(gm.GetCarCurrPerformance(mCurCarId));
		// A car for sale shows its price; an owned car the gold price of each attribute's next level.
		// A fragment car shows its fragments instead, and the buy button trades them.
		mLeftPad.mCarPrice.SetVisible(!owned && !fragmentCar);
		mLeftPad.mCarPrice.SetCurValue(craft.mCarPrice);
		mRightPad.mBuyBtn.SetVisible(!owned);
		mRightPad.mBuyBtn.Enable(!fragmentCar || FragmentManager.Instance().GetCurFragmentCnt() >= FragmentManager.Instance().GetCarFragmentCnt((uint)mCurCarId));
		ShowUpgrade(mRightPad.mMaxSpeedUpgradeBtn, mRightPad.mMaxSpeedPrice, owned, 1);
		ShowUpgrade(mRightPad.mTurboUpgradeBtn, mRightPad.mTurboPrice, owned, 2);
		ShowUpgrade(mRightPad.mAccUpgradeBtn, mRightPad.mAccPrice, owned, 3);
		mFragment.SetVisible(!owned && fragmentCar);
		if (fragmentCar)
			mFragment.mFragmentFont.SetText(FragmentManager.Instance().GetCurFragmentCnt() + "/" + FragmentManager.Instance().GetCarFragmentCnt((uint)mCurCarId));
		mRightPad.mSelectBtn.SetVisible(owned);
		mRightPad.mSelectBtn.Enable(!isCur);
		mCurFlag.SetVisible(isCur);
		mLockFlag.SetVisible(!owned);
		mCarView.ShowCraft(mCurCarId);
	}

	private void ShowUpgrade(UiButton button, UiLabel priceLbl, bool owned, int attrId)
	{
		int cost = GetUpgradeCost(attrId);
		priceLbl.SetText(cost.ToString());
		button.SetVisible(owned && cost >= 0);
		priceLbl.SetVisible(owned && cost >= 0);
	}

	/// <summary>
	/// The carupgrade row of the attribute's current level prices the step to the next level; -1 when there is
	/// none (the top level has no row).
	/// </summary>
	private int GetUpgradeCost(int attrId)
	{
		CarAttributeLvInfo info = CarAttributeManager.Instance().GetCarAttributeLvInfo(mCurCarId, GarageManager.Instance().GetAttrLevel(mCurCarId, attrId));
		if (info == null)
			return -1;
		return attrId == 1 ? info.mMaxSpeedSpend : attrId == 2 ? info.mTurboSpend : info.mAccSpend;
	}

	/// <summary>
	/// Pays the car's price in its money unit; with too little the wallet offers gold exchange or a gem purchase
	/// instead and nothing is paid.
	/// </summary>
	private bool PayCar(CraftData craft)
	{
		WalletManager wm = WalletManager.Instance();
		if (craft.GetMoneyUnit() == (int)ECurrencyType.CT_Diamond)
		{
			if (craft.mCarPrice > wm.GetCurrentGem())
			{
				wm.PurchaseOrderByGem(craft.mCarPrice);
				return false;
			}
			wm.GemAddition(-craft.mCarPrice);
			return true;
		}
		if (craft.mCarPrice > wm.GetCurrMoney())
		{
			wm.TryExchangeGold(craft.mCarPrice);
			return false;
		}
		wm.MoneyAddition(-craft.mCarPrice);
		return true;
	}

	/// <summary>
	/// GarageManager raises the level and then takes the gold; with too little gold the wallet offers the exchange.
	/// </summary>
	private void UpgradeCar(int attrId)
	{
		int cost = GetUpgradeCost(attrId);
		if (cost < 0)
			return;
		if (cost > WalletManager.Instance().GetCurrMoney())
		{
			WalletManager.Instance().TryExchangeGold(cost);
			return;
		}
		GarageManager.Instance().SetNowUpgradeAttr(mCurCarId, attrId);
		GarageManager.Instance().ConfirmUpgradeCarAttrLevel(cost);
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type != 0)
			return;
		if (button == mPrevBtn && mCurIndex > 0)
			mCurIndex--;
		else if (button == mNextBtn && mCurIndex < (int)Singleton<CraftDataManager>.Instance().GetCraftCount() - 1)
			mCurIndex++;
		else if (button == mRightPad.mSelectBtn && GarageManager.Instance().IsBuyCar(mCurCarId))
			GarageManager.Instance().SetSelectedCarId(mCurCarId);
		else if (button == mRightPad.mBuyBtn && FragmentManager.Instance().IsFragmentCar((uint)mCurCarId))
			FragmentManager.Instance().DoExchangeCar((uint)mCurCarId);
		else if (button == mRightPad.mBuyBtn && !GarageManager.Instance().IsBuyCar(mCurCarId))
		{
			if (PayCar(Singleton<CraftDataManager>.Instance().GetData(mCurCarId)))
				GarageManager.Instance().AddBuyCar(mCurCarId);
		}
		else if (button == mRightPad.mMaxSpeedUpgradeBtn || button == mRightPad.mTurboUpgradeBtn || button == mRightPad.mAccUpgradeBtn)
			UpgradeCar(button == mRightPad.mMaxSpeedUpgradeBtn ? 1 : button == mRightPad.mTurboUpgradeBtn ? 2 : 3);
		else if (button == mBackBtn)
		{
			GoBack();
			return;
		}
		Refresh();
	}

	private void GoBack()
	{
		Hide();
		Singleton<UiManager>.Instance().PopPrePage();
		UipTutorialMask mask = TutorialMaskManager.Instance().GetUipTutorialMask();
		if (PlayerInfoManager.Instance().GetIsFirstInGame() && mask != null && mask.IsVisible() && TutorialMaskManager.Instance().GetCurrStep() == 14)
		{
			mask.ClearGuestControl();
			mask.Hide();
			TutorialMaskManager.Instance().GoOnTutorial(18);
		}
	}

	public virtual void OnTutorialAction(int step)
	{
		if (step != 14 || !PlayerInfoManager.Instance().GetIsFirstInGame())
			return;
		UipTutorialMask mask = TutorialMaskManager.Instance().GetUipTutorialMask();
		if (mask == null)
			return;
		UiButton target = GarageManager.Instance().IsSelectedCarBuy() ? mBackBtn : mRightPad.mBuyBtn;
		mask.ClearGuestControl();
		mask.AddGuestControl(target);
		mask.SetArrowPoint(target);
		mask.RefreshMask();
		mask.Show();
	}

	public virtual void OnChangeFragment(int curValue)
	{
		Refresh();
	}

	public virtual void OnChangeCarCount(int curValue)
	{
		Refresh();
		OnTutorialAction(TutorialMaskManager.Instance().GetCurrStep());
	}

	public virtual void OnUpgradeCarLevel(int newLevel, int attrId)
	{
		Refresh();
	}
}
