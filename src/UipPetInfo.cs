/*
 * Runs the pet detail dialog in one of three modes, upgrade, award or get, each entered through
 * its own Show method. Each Show method opens the page modally if needed, stores the pet and sets
 * the mode. It then fills the four layout panels through SetUPWithPetInfo, and ReFreashUI shows
 * only that mode's buttons. Button clicks hide this page and either return to the guide list, move
 * to the shop or award screen, or repeat the last award action. PlayLevelUPEffect only sets a flag
 * that the end of the show animation consumes.
 */
using System;
using UnityEngine;

[System.Serializable]
public class UipPetInfo : UiDialogValteLin
{
	public UiBox mBg;
	public UiBox mTitleImg;
	public UiButton mCloseBtn;
	public UiButton mLvlUpLeftBtn;
	
	public UiFancyButton mTryBtn;
	
	public UiBox mGetPetBtnImg;
	public UiButton mGetPetBtn;
	public UiButton mLvlUpCenterBtn;

	public PetLeftLayout mPetLeftLayout;
	public PetGroupLayout mPetGroupLayout;
	public PetAbilityLayout mPetAbilityLayout;
	public PetDescrbeLayout mPetDescrbeLayout;
	
	// The repeat button's looks for the gold and the gem draw, as the page's prefab holds them.
	public Texture2D[] mFuncyBtnTexture = new Texture2D[2];
	
	/// <summary>
	/// IF_None matches no branch in ReFreashUI, so the buttons keep their current visibility until
	/// a mode is set.
	/// </summary>
	private EPetInfoPageType mPageType = EPetInfoPageType.IF_None;
	/// <summary>
	/// Only ShowAwardPage writes this, and only the try button reads it.
	/// </summary>
	private ELastOperation mLastOperation = ELastOperation.LO_None;
	private PetInfo mCurPetInfo;
	/// <summary>
	/// The guide sets this after opening the page; the close button and the move-on buttons use it
	/// to reshow or hide that page.
	/// </summary>
	private UiPage mParentPage;
	
	private bool mShowLevelUP = false;


	#region override from UiDialog
	protected override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mTitleImg);
		AddControl(mCloseBtn);
		AddControl(mPetLeftLayout);
		AddControl(mPetGroupLayout);
		AddControl(mPetAbilityLayout);
		AddControl(mPetDescrbeLayout);
		AddControl(mLvlUpLeftBtn);
		AddControl(mTryBtn);
		AddControl(mGetPetBtn);
		AddControl(mGetPetBtnImg);
		AddControl(mLvlUpCenterBtn);
	}
	
	protected override void Init()
	{

	}

	protected override void OnShow()
	{
		SetupPage();
		
		UiPageAnimationManager.AnimInfo info = null;

		info = Singleton<UiPageAnimationManager>.Instance().AnimPageFadeIn(
			this, 
			"Show",
			UiPageAnimationManager.EaseType.linear);
		info.mDependsTime = false;

		info = Singleton<UiPageAnimationManager>.Instance().AnimScalePopup(
			this, 
			"Show",
			UiPageAnimationManager.EaseType.easeInQuad,
			UiPageAnimationManager.EaseType.easeOutQuad,
			80,60,30,30,
			0.2f,0.2f);
		info.mDependsTime = false;
	}
	
	protected override void OnHide()
	{
		base.OnHide();
		// Lets the left panel release the pet view's object when the page hides.
		mPetLeftLayout.OnHide();
	}

	protected override void OnPageDestroy()
	{
		base.OnPageDestroy();
		mPetLeftLayout.OnDestroy();
	}

	#endregion

	#region override from UiDialogValteLin
	public virtual void ShowUpgradePage(PetInfo petInfo)
	{
		if (!IsVisible())
		{
			// ShowModal runs only when the page is hidden, so calling a Show method on an open
			// page swaps the pet and mode in place.
			ShowModal();
		}

		mCurPetInfo = petInfo;
		SetPageType(EPetInfoPageType.IF_UpgradePage);
		SetUPWithPetInfo(petInfo);
		ReFreashUI();

	}

	public virtual void ShowAwardPage(PetInfo petInfo, ELastOperation lastOper)
	{
		if (!IsVisible())
		{
			ShowModal();
		}

		mCurPetInfo = petInfo;
		SetPageType(EPetInfoPageType.IF_AwardPage);
		SetUPWithPetInfo(petInfo);
		ReFreashUI();

		if(lastOper == ELastOperation.LO_ClickJuniorBtn)
		{
			mTryBtn.SetBoxTexture(mFuncyBtnTexture[0]);
			// The repeat button's texture and text are set per last operation; any other value
			// leaves the previous texture and text as they were.
			mTryBtn.SetText(50000u.ToString());
		}
		else if(lastOper == ELastOperation.LO_ClickSeniorBtn)
		{
			mTryBtn.SetBoxTexture(mFuncyBtnTexture[1]);
			mTryBtn.SetText(100u.ToString());
		}
		
		mLastOperation = lastOper;
	}
	
	public virtual void ShowGetPage(PetInfo petInfo)
	{
		if (!IsVisible())
		{
			ShowModal();
		}

		mCurPetInfo = petInfo;
		SetPageType(EPetInfoPageType.IF_GetPage);
		SetUPWithPetInfo(petInfo);
		ReFreashUI();
	}

	public virtual void SetUPWithPetInfo(PetInfo petInfo)
	{
		if (petInfo == null)
		{
			return;
		}
		
		mPetLeftLayout.SetUPWithPetInfo(petInfo);
		mPetGroupLayout.SetUPWithPetInfo(petInfo);
		mPetAbilityLayout.SetUPWithPetInfo(petInfo);
		mPetDescrbeLayout.SetUPWithPetInfo(petInfo);
	}
	
	public virtual void PlayLevelUPEffect()
	{
		// The level-up effect waits for the "Show" animation to finish; AnimCallBack then plays it
		// and clears the flag.
		mShowLevelUP = true;
	}
	
	public virtual void SetParentPage(UiPage parent)
	{
		mParentPage = parent;
	}
	
	void SetPageType(EPetInfoPageType type)
	{
		mPageType = type;
	}
	#endregion
	
	#region override from UiButton
	public override void OnButtonClick(UiButton button,int type)
	{
		if(type == 0)	//Left Button
			DoButtonAction(button);
	}
	
	private bool DoButtonAction(UiControl button)
	{
		if (button == mCloseBtn)
		{
			// Closing hides this page at once, without the hide animation, and hands the list back
			// to the guide if the parent is one.
			Hide();
			UipPetGuide petGuide = mParentPage as UipPetGuide;
			if (petGuide)
			{
				petGuide.ShowPetList();
			}
		}
		else if (button == mLvlUpCenterBtn || button == mLvlUpLeftBtn)
		{
			Hide();
			
			// Hide the pet main
			if (Singleton<UiManager>.Instance().IsUiPageLoaded(typeof(UipPetMain)))
			{
				UipPetMain petPage = Singleton<UiManager>.Instance().GetUiPage(typeof(UipPetMain)) as UipPetMain;
				if (petPage)
				{
					petPage.Hide();
				}
			}

			if (mParentPage)
			{
				mParentPage.Hide();
			}
			
			// mCurPetInfo must already be set by one of the Show methods; its pet ID reaches the
			// shop through a static field before the shop page is shown.
			UipPetShop.mRecommendPetId = (int)mCurPetInfo.GetPetID();

			Singleton<UiManager>.Instance().ShowNextPage(typeof(UipPetMain), "UipPetShop");
		}
		else if (button == mTryBtn)
		{
			Hide();

			// The repeat runs only if an award operation was recorded and the award page is loaded
			// and still visible.
			if (mLastOperation != ELastOperation.LO_None)
			{
				if (Singleton<UiManager>.Instance().IsUiPageLoaded(typeof(UipPetAward)))
				{
					UipPetAward shopPage = Singleton<UiManager>.Instance().GetUiPage(typeof(UipPetAward)) as UipPetAward;
					if (shopPage && shopPage.IsVisible())
					{
						shopPage.DoLastOperation();
					}
				}
			}
		}
		else if (button == mGetPetBtn)
		{
			Hide();
			
			// Hide the pet main
			if (Singleton<UiManager>.Instance().IsUiPageLoaded(typeof(UipPetMain)))
			{
				UipPetMain petPage = Singleton<UiManager>.Instance().GetUiPage(typeof(UipPetMain)) as UipPetMain;
				if (petPage)
				{
					petPage.Hide();
				}
			}

			if (mParentPage)
			{
				mParentPage.Hide();
			}

			// This follows the same teardown as the level-up branch but leads to the award screen
			// and sets no recommended pet.
			Singleton<UiManager>.Instance().ShowNextPage(typeof(UipPetMain), "UipPetAward");
		}
		
		return false;
	}

	void BeginHide()
	{
		UiPageAnimationManager.AnimInfo info = null;

		info = Singleton<UiPageAnimationManager>.Instance().AnimPageFadeOut(
			this, 
			"Hide",
			UiPageAnimationManager.EaseType.linear);
		info.mDependsTime = false;

		info = Singleton<UiPageAnimationManager>.Instance().AnimScalePopup(
			this, 
			"Hide",
			UiPageAnimationManager.EaseType.easeInQuad,
			UiPageAnimationManager.EaseType.easeOutQuad,
			30,30,80,60,
			0.2f,0.2f);
		info.mDependsTime = false;
	}
	
	public override void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
	{
		if (animInfo.mAnimName == "Hide")
		{
			Hide();
			
			// Clear
			this.SetAlpha(1.0f);
		}
		else if (animInfo.mAnimName == "Show")
		{
			if (mShowLevelUP)
			{
				mPetLeftLayout.OnPetLevelUP();
			}
			// Cleared after every finished show, so a flag set later waits for the next show.
			mShowLevelUP = false;
		}
	}
	#endregion
	
	private void SetupPage()
	{
		ReFreashUI();
	}

	void ReFreashUI()
	{

		// Upgrade mode shows only the center level-up button. Award mode shows the title, left
		// level-up and try buttons. Get mode shows the get button and its image.
		if (EPetInfoPageType.IF_UpgradePage == mPageType)
		{
			mTitleImg.SetVisible(false);
			mLvlUpLeftBtn.SetVisible(false);
			mTryBtn.SetVisible(false);
			mGetPetBtnImg.SetVisible(false);
			mGetPetBtn.SetVisible(false);
			mLvlUpCenterBtn.SetVisible(true);
			
		}
		else if (EPetInfoPageType.IF_AwardPage == mPageType)
		{
			mTitleImg.SetVisible(true);
			mLvlUpLeftBtn.SetVisible(true);
			mTryBtn.SetVisible(true);
			mGetPetBtnImg.SetVisible(false);
			mGetPetBtn.SetVisible(false);
			mLvlUpCenterBtn.SetVisible(false);
		}
		else if (EPetInfoPageType.IF_GetPage == mPageType)
		{
			mTitleImg.SetVisible(false);
			mLvlUpLeftBtn.SetVisible(false);
			mTryBtn.SetVisible(false);
			mGetPetBtnImg.SetVisible(true);
			
			mGetPetBtn.SetVisible(true);
			mLvlUpCenterBtn.SetVisible(false);
		}
	}
}
