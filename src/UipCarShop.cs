using System;

/// <summary>
/// Garage: browse the cars of the craft table, see the one on show with its attribute levels, drive an owned car or
/// trade fragments for a fragment car. In the first-run tutorial (step 14) it points at Back, which
/// returns home and moves the tutorial on to step 18.
/// </summary>
[Serializable]
public class UipCarShop : UiPageValteLin, IFragment, IOwnCar, ITutorial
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
	public UiLabel mNameLbl;
	public UiLabel mDescLbl;
	public UiBox mLogo;
	public UiLabel mSpeedLvLbl;
	public UiLabel mTurboLvLbl;
	public UiLabel mAccLvLbl;
	public UiLabel mPerformanceLbl;
	public UiLabel mFragmentLbl;
	public UiButton mExchangeBtn;
	public UiButton mSelectBtn;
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
		AddControl(mNameLbl);
		AddControl(mDescLbl);
		AddControl(mLogo);
		AddControl(mSpeedLvLbl);
		AddControl(mTurboLvLbl);
		AddControl(mAccLvLbl);
		AddControl(mPerformanceLbl);
		AddControl(mFragmentLbl);
		AddControl(mExchangeBtn);
		AddControl(mSelectBtn);
		AddControl(mCurFlag);
		AddControl(mLockFlag);
		AddControl(mBackBtn);
	}

	protected override void OnShow()
	{
		FragmentManager.Instance().RegisterNotify(this);
		GarageManager.Instance().RegisterNotify(this);
		if (PlayerInfoManager.Instance().GetIsFirstInGame())
			TutorialMaskManager.Instance().RegisterNotify(this);
		ShowCar(mRecommendCarId != 0 ? mRecommendCarId : GarageManager.Instance().GetSelectedCarId());
		mRecommendCarId = 0;
	}

	protected override void OnHide()
	{
		FragmentManager.Instance().UnRegisterNotify(this);
		GarageManager.Instance().UnRegisterNotify(this);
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
		mNameLbl.SetText(craft.GetDisplayName());
		mDescLbl.SetText(craft.GetCarDesc());
		mLogo.SetTexture(craft.GetLogo());
		// Attribute levels are kept only for owned cars.
		mSpeedLvLbl.SetText(owned ? gm.GetAttrLevel(mCurCarId, 1).ToString() : string.Empty);
		mTurboLvLbl.SetText(owned ? gm.GetAttrLevel(mCurCarId, 2).ToString() : string.Empty);
		mAccLvLbl.SetText(owned ? gm.GetAttrLevel(mCurCarId, 3).ToString() : string.Empty);
		mPerformanceLbl.SetText(owned ? gm.GetCarCurrPerformance(mCurCarId).ToString() : string.Empty);
		mFragmentLbl.SetVisible(!owned && fragmentCar);
		mFragmentLbl.SetText(FragmentManager.Instance().GetCurFragmentCnt() + "/" + FragmentManager.Instance().GetCarFragmentCnt((uint)mCurCarId));
		mExchangeBtn.SetVisible(!owned && fragmentCar);
		mExchangeBtn.Enable(FragmentManager.Instance().GetCurFragmentCnt() >= FragmentManager.Instance().GetCarFragmentCnt((uint)mCurCarId));
		mSelectBtn.SetVisible(owned);
		mSelectBtn.Enable(!isCur);
		mCurFlag.SetVisible(isCur);
		mLockFlag.SetVisible(!owned);
		mCarView.ShowCraft(mCurCarId);
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type != 0)
			return;
		if (button == mPrevBtn && mCurIndex > 0)
			mCurIndex--;
		else if (button == mNextBtn && mCurIndex < (int)Singleton<CraftDataManager>.Instance().GetCraftCount() - 1)
			mCurIndex++;
		else if (button == mSelectBtn && GarageManager.Instance().IsBuyCar(mCurCarId))
			GarageManager.Instance().SetSelectedCarId(mCurCarId);
		else if (button == mExchangeBtn)
			FragmentManager.Instance().DoExchangeCar((uint)mCurCarId);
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
		mask.AddGuestControl(mBackBtn);
		mask.SetArrowPoint(mBackBtn);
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
	}
}
