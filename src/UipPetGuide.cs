/*
 * Runs the pet guide dialog, a scrolling grid of UiPetItem tiles with one per pet PetManager
 * lists. OnShow loads the pet list, builds the grid with SetupIcons and starts the show
 * animations. A tile click opens UipPetInfo in get or upgrade mode and hides this list, which that
 * page shows again on close. The close button only starts the "Hide" animations; AnimCallBack
 * calls Hide once they end.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class UipPetGuide : UiDialogValteLin
{
	public UiBox mBg;
	public UiBox mContentBg;
	public UiButton mCloseBtn;
	
	public UiBox mTitle;

	public UiScrollList mPetGuideContainer;
	/// <summary>
	/// Rebuilt on each show with one entry per tile, in pet-list order; clicks are matched against
	/// it by reference.
	/// </summary>
	public UiPetItem[] mUiPetItem;
	/// <summary>
	/// Never added to the page; each tile is a copy of it, and its height sizes the scroll area.
	/// </summary>
	public UiPetItem mUiPetItemTemplet;

	public Vector2 mItemStartPos;

	private List<PetInfo> mPetInfoList;
	
	#region override from UiDialog
	protected override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mContentBg);
		AddControl(mCloseBtn);
		AddControl(mTitle);
		AddControl(mPetGuideContainer);
	}
	
	protected override void Init()
	{


	}

	protected override void OnShow()
	{
		mPetInfoList = PetManager.Instance().GetAllPetInfoList();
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
	
	public override void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
	{
		if (animInfo.mAnimName == "Hide")
		{
			// Alpha is put back to 1 once the page is hidden, which undoes the fade-out before the
			// next show.
			Hide();
			
			// Clear
			this.SetAlpha(1.0f);
		}
	}

	void BeginHide()
	{
		UiPageAnimationManager.AnimInfo info = null;

		info = Singleton<UiPageAnimationManager>.Instance().AnimPageFadeOut(
			this, 
			"Hide",
			UiPageAnimationManager.EaseType.linear);
		info.mDependsTime = false;

		// Uses the show animation's four sizes with the two pairs in reverse order.
		info = Singleton<UiPageAnimationManager>.Instance().AnimScalePopup(
			this, 
			"Hide",
			UiPageAnimationManager.EaseType.easeInQuad,
			UiPageAnimationManager.EaseType.easeOutQuad,
			30,30,80,60,
			0.2f,0.2f);
		info.mDependsTime = false;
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
			BeginHide();
		}
		else
		{
			for(int i = 0; i < mUiPetItem.Length; i++)
			{
				if(button == mUiPetItem[i])
				{
					UipPetInfo petInfoPage = Singleton<UiManager>.Instance().GetUiPage(typeof(UipPetInfo)) as UipPetInfo;
					// Nothing happens if the info page is not found or is already open. A grey
					// tile means an unowned pet and opens the get page; an owned one opens the
					// upgrade page.
					if (petInfoPage && !petInfoPage.IsVisible())
					{
						if( mUiPetItem[i].GetIsGrey() )
						{
							petInfoPage.ShowGetPage(mUiPetItem[i].GetPetInfo());
							petInfoPage.SetParentPage(this);
							HidePetList();
						}
						else
						{
							petInfoPage.ShowUpgradePage(mUiPetItem[i].GetPetInfo());
							petInfoPage.SetParentPage(this);
							HidePetList();
						}
					}
				}
			}
		}
		return false;
	}
	#endregion
	
	private void SetupPage()
	{
		SetupIcons();
		ReFreashUI();
	}

	void ReFreashUI()
	{

	}

	public virtual void HidePetList()
	{
		mPetGuideContainer.Hide();
	}
	
	public virtual void ShowPetList()
	{
		mPetGuideContainer.Show();
	}

	private void SetupIcons()
	{
		uint petCount = (uint)mPetInfoList.Count;
		this.mUiPetItem = new UiPetItem[petCount];

		mPetGuideContainer.DelAllControl();
		mPetGuideContainer.SetContainSize(mPetGuideContainer.GetWidth(), mPetGuideContainer.GetHeight());
		mPetGuideContainer.CalControlRect();

		int col = 4;
		int row = 0;
		// Rows round up: 10 pets over 4 columns give 10 / 4 = 2 with remainder 2, so row = 3.
		if((int)petCount % col != 0)
			row = (int)((int)petCount / col) + 1;
		else
			row = (int)((int)petCount / col);

		float distanceBetweenWidth = 20.0f;
		float distanceBetweenHeight = 10.0f;
		
		// The scroll height is the row count times (tile height + 10) plus the start y; with 3
		// rows and a 100-high tile that is 330 + start y.
		float scrollhight = row * mUiPetItemTemplet.GetHeight() + row * distanceBetweenHeight + mItemStartPos.y;

		for (int i = 0; i < petCount; i++)
		{
			UiPetItem petItem = new UiPetItem(mUiPetItemTemplet);
			// The column is i % 4 and the row is i / 4, so pet 5 lands at column 1, row 1, with x
			// = w + 20 and y = h + 10 from the start position.
			float x = i % col * petItem.GetWidth() + distanceBetweenWidth * (i % col);
			int y = (int)(i / col * petItem.GetHeight() + i / col * distanceBetweenHeight);
			petItem.SetPos(mItemStartPos.x + x, mItemStartPos.y + y);
			petItem.SetUPWithPetInfo(mPetInfoList[i]);
			mPetGuideContainer.AddControl(petItem);
			mUiPetItem[i] = petItem;
		}
		// The content height is set twice: first to the container's own size before layout, then
		// to the computed scroll height so the vertical bar spans every row.
		mPetGuideContainer.SetContainSize(mPetGuideContainer.GetWidth(), scrollhight);
		mPetGuideContainer.OpenVertialBarManual();
	}
}
