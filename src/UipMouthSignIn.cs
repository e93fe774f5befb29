/*
 * Shows one reward tile per day of the current month, lets the player claim the next one, and
 * shows fragment progress in a left pane. OnShow runs SetupPage, which rebuilds the tiles
 * (SetupIcons), fills icons, counts, masks and the pulsing highlight (ReFreashUI), and fills the
 * progress bar (ReFreashFragmentUi); the page then stays registered with MouthSignInManager until
 * OnHide. A click on the next tile claims it when today is allowed, and any other tile click shows
 * a toast. mSignInItem is the shared state: SetupIcons must fill it before ReFreashUI or
 * OnButtonClick index into it.
 */
using System;
using UnityEngine;

[System.Serializable]
public class UipMouthSignIn : UiDialogValteLin, ISignIn
{
	
	
	public UiBox mBlackBg;
	public UiBox mBgDi;			//0
	public UiBox mBg;				//1
	public UiBox mContentBg;			//2	
		
	public UiBox mTitleDi;			//3
	public UiBox mTitleLogo;		//4  LOGO
	public UiBox mTitleFont;		//5  标题字体
	public UiNumber mTitleNum;
	
	public UiButton mRuleBtn;	//8	规则按钮
	public UiButton mCloseBtn;		//9  关闭按钮
		
	public UiLabel mTipsFont;		//10  提示信息
	
	public UiScrollList mSignInContainer;	//11  
	/// <summary>
	/// Rebuilt on every show with one tile per day of the month; index i is day i+1, as the toast
	/// in OnButtonClick shows.
	/// </summary>
	public UiSignInItem[] mSignInItem;			
	public UiSignInItem mSignInItemTemplet;			//12
	public UiMonthSignInLeftPad mLeftPad;			//13  左边框
	

	
	
	public Vector2 mItemStartPos;//所有签到物品显示起始位置
	
 
	
	/// <summary>
	/// Told when the page shows and hides; OnHide clears it after the hidden call, so each
	/// SetPageHideCallBack call yields at most one hide notice.
	/// </summary>
	IPageHideCallback mPageCallback = null;
	
	
	protected override void  CreateChild()
	{
		AddControl(mBgDi);			//0
		AddControl(mBlackBg);		//黑背景
		AddControl(mBg);			//1
		AddControl(mContentBg);		//2
		
		AddControl(mTitleDi);		//3
		AddControl(mTitleLogo);		//4 LOGO
		AddControl(mTitleFont);		//5 标题字体
		AddControl(mTitleNum);		//月份
		
		AddControl(mCloseBtn);		//8  关闭按钮
		AddControl(mTipsFont);		//10 //提示信息

		AddControl(mSignInContainer);		//10 签到列表容器
		AddControl(mLeftPad);
	}
	
	protected override void Init ()
	{
	}
	
	
	protected override void OnShow ()
	{
		mBlackBg.SetTexture(Singleton<UiManager>.Instance().GetBlackTexture());
        SetupPage();
		
		// Paired with UnRegisterNotify in OnHide, so the page stays registered only while it is
		// shown.
		MouthSignInManager.Instance().RegisterNotify(this);
		
		if(null != mPageCallback)
		{
			mPageCallback.OnPageShowed();
		}
	}

	protected override void OnHide()
	{
		MouthSignInManager.Instance().UnRegisterNotify(this);
		if (null != mPageCallback)
		{
			mPageCallback.OnPageHidden();
			SetPageHideCallBack(null);
		}
	}
   
	/// <summary>
	/// The claim check runs first: the clicked tile must sit at the index equal to the sign-in
	/// count, that count must be below the tile total (30 tiles and a count of 30 leave nothing to
	/// claim), and today must be allowed. Every other tile click falls through to a toast naming
	/// day i+1.
	/// </summary>
	public override void OnButtonClick (UiButton button, int type)
	{
		int signInCnt = MouthSignInManager.Instance().GetMouthSignCnt();
		if(signInCnt < mSignInItem.Length
			&& button == mSignInItem[signInCnt].mSignInBtn
			&&true == MouthSignInManager.Instance().GetIfCanSignInToday())
		{
			Singleton<SoundManager>.Instance().PlayGuiSound(ESndUiSound.Purchase);
			DoSignIn();
			return;
		}
		
		if(button == mCloseBtn)
		{
			Hide();
			return;
		}
		for (int i=0;i<mSignInItem.Length;++i)
		{
			if(button == mSignInItem[i].mSignInBtn)
			{
				SystemCaller.Instance().CreateToast(StringEx.ComposeString( GameMessageManager.Instance().GetString(1255),(i+1)));
				break;
			}
		}
	}
	
	
	
	
	

	 
	public virtual void SetPageHideCallBack (IPageHideCallback callback)
	{
		mPageCallback = callback;
	}

	
	
	
	
	void BeginHide()
	{
		UiPageAnimationManager.AnimInfo animInfo = null;

		animInfo = Singleton<UiPageAnimationManager>.Instance().AnimPageFadeOut(this, "Hide", UiPageAnimationManager.EaseType.linear);
		animInfo.mDependsTime = false;
		animInfo = Singleton<UiPageAnimationManager>.Instance().AnimScalePopup(this, "Hide", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 30, 30, 80, 60, 0.2F, 0.2F);
		animInfo.mDependsTime = false;
	}

	public override void ShowModal()
	{
		mBgDi.SetVisible(false);
		mCloseBtn.SetVisible(true);
		base.ShowModal();
	}	

	// 签到
	void DoSignIn()
	{
		// Only ReFreashUI follows, not SetupIcons, so the tiles stay as built on show while the
		// mask and highlight move on one tile.
		MouthSignInManager.Instance().DoSignIn();
		ReFreashUI();
	}
	
	void SetupPage()
	{
		SetupIcons();
		ReFreashUI();
		ReFreashFragmentUi();
	}
	
	/// <summary>
	/// Fills the left bar as a percentage of the fragments needed for the car from
	/// GetTotalFragmentCarID. An owned car hides the text and fills the bar. Otherwise 7 of 20
	/// gives 35, a need of 0 keeps 100, and 25 of 20 is held at 100 rather than 125.
	/// </summary>
	void ReFreashFragmentUi()
	{
		int totalFragmentCarId = FragmentManager.Instance().GetTotalFragmentCarID();
		uint curNeedFragmengCnt = FragmentManager.Instance().GetCarFragmentCnt((uint)totalFragmentCarId);
		uint curFragmentCnt = FragmentManager.Instance().GetCurFragmentCnt();

		if (GarageManager.Instance().IsBuyCar(totalFragmentCarId))
		{
			mLeftPad.mLeftBottomBarFont.Hide();
			mLeftPad.mLeftBottomBar.SetCurValue(100);
		}
		else 
		{
			int curValue = 100;
			if(curNeedFragmengCnt>0)
			{
				// 100L makes the product a long, so a large uint count times 100 cannot wrap.
				curValue = (int)(curFragmentCnt *100L/curNeedFragmengCnt);
			}
			
			if(curFragmentCnt <= curNeedFragmengCnt)
        	{
	        	mLeftPad.mLeftBottomBar.SetCurValue(curValue);
        	}
			else 
			{
				mLeftPad.mLeftBottomBar.SetCurValue(100);
			}	

			mLeftPad.mLeftBottomBarFont.SetText(curFragmentCnt.ToString() + "  /  "+ curNeedFragmengCnt.ToString());
		}	
	}
	
	void ReFreashUI()
	{
		int mouth = System.DateTime.Now.Month;
		// Asked before the count is read: in a new month it resets the count and the marked days.
		bool canSignIn = MouthSignInManager.Instance().GetIfCanSignInToday();
		int mouthSignInCnt = MouthSignInManager.Instance().GetMouthSignCnt();
		mTitleNum.SetCurValue(mouth);
		mTipsFont.SetText(StringEx.ComposeString(GameMessageManager.Instance().GetString(1254),mouthSignInCnt));
		for(int i=0;i<mSignInItem.Length;++i)
		{
			UiSignInItem signInItem = mSignInItem[i];
            MouthSignInCfg info = MouthSignInManager.Instance().GetCurMouthSignInCfgByIndex(i);
            ItemInfo itemInfo = ItemManger.Instance().GetItemInfoByID(info.mAwardItemID);
			if(true == MouthSignInManager.Instance().GetIsCanDoubleAward(itemInfo))
            {
            	signInItem.mDoubleTex.SetVisible(true);
            }
			else
			{
				signInItem.mDoubleTex.SetVisible (false);
			}
			
			// Only the label x moves with the award item ID: 48 for ID 1, 60 for ID 2, 68 for any
			// other.
			if(1 == itemInfo.mItemID )
			{
				signInItem.mItemCntFont.SetPos(48,70);
			}
			else if(2 == itemInfo.mItemID )
			{
				signInItem.mItemCntFont.SetPos(60,70);		
			}
			else
			{
				signInItem.mItemCntFont.SetPos(68,70);			
			}
			
			Texture2D curTex = (Texture2D)Resources.Load (itemInfo.mIconTex,typeof(Texture2D));
            // One icon for all four button states, so a tile looks the same pressed, hovered or
            // disabled.
            signInItem.mSignInBtn.SetTextureNormal(curTex);
			signInItem.mSignInBtn.SetTextureHover(curTex);
			signInItem.mSignInBtn.SetTexturePressed(curTex);
			signInItem.mSignInBtn.SetTextureDisable(curTex);
			signInItem.mItemCntFont.SetText(Convert.ToString(info.mAwardItemCnt));  
			// 选中
			signInItem.mSelImg.SetVisible(false);
			signInItem.mSignInBtn.mPressScaleAnim = false;
			// 补签
			if( i<mouthSignInCnt)
			{
				// Tiles below the count are claimed and masked; with a count of 3, tiles 0 to 2
				// are masked and tile 3 is highlighted if today is allowed.
				signInItem.mAwardMask.SetVisible(true);
				
			}	
			else
			{
				signInItem.mAwardMask.SetVisible(false);
				// 缩放选中
				if(i == mouthSignInCnt && canSignIn)
				{
					signInItem.mSelImg.SetVisible(true);	
					// The highlight pulses through a scale-up and scale-back sequence with
					// bounce-out easing and a delay, repeated forever.
					UiSequence _sequence1 = UiSequence.Create(new UiScaleTo[]{
                			UiScaleTo.Create(0.5f, 1.1f),
                			UiScaleTo.Create(0.5f, 1.0f),
                			});
							
					UiSequence _sequence = UiSequence.Create(new UiIntervalAction[]{
								UiEaseBounceOut.Create(_sequence1),
								UiDelayTime.Create(0.5f),
										});
					
					signInItem.mSelImg.RunUiAction(
								UiRepeatForever.Create(_sequence)
									);	
					signInItem.mSignInBtn.mPressScaleAnim = true;
				}
			}
		}
	}
    /// <summary>
    /// Lays out five tiles per row with gaps of 15 across and 20 down. Rows use a ceiling division:
    /// 30 days gives 6 rows, 31 gives 7. Tile 7 sits at column 7%5 = 2, row 7/5 = 1, so x = start.x
    /// + 2*width + 30 and y = start.y + height + 20; the scroll height is rows*(height+20) +
    /// start.y.
    /// </summary>
    void SetupIcons()
    {
        int daysInMonth = MouthSignInManager.Instance().GetDaysInMonthNow();
        int mCurrentValue = MouthSignInManager.Instance().GetMouthSignCnt();
        mSignInItem = new UiSignInItem[daysInMonth];
	
		// Cleared first so a repeat show does not stack a second set of tiles.
		mSignInContainer.DelAllControl();
		mSignInContainer.SetContainSize(mSignInContainer.GetWidth(),mSignInContainer.GetHeight());
        mSignInContainer.CalControlRect();

        int boundary = 5;
        int array = 0;
        if (daysInMonth % boundary == 0)
        {
            array = daysInMonth / boundary;
        }
        else 
        {
            array = daysInMonth / boundary + 1;
        }

		float delteWidth = 15;
		float deltaHeight = 20;
		float listMaxHeigh = array*mSignInItemTemplet.GetHeight() + deltaHeight*array+mItemStartPos.y;
		
        for (int i = 0; i < daysInMonth; ++i)
        {
            UiSignInItem sign = new UiSignInItem(mSignInItemTemplet);
            //图片位置
            float offsetX = (i % boundary) * sign.GetWidth() + delteWidth*(i % boundary);
            int offsetY = (int)((i / boundary) * sign.GetHeight() + (i / boundary)*deltaHeight);
                     
			sign.SetPos((mItemStartPos.x + offsetX), mItemStartPos.y + offsetY);
            mSignInContainer.AddControl(sign);
            mSignInItem[i] = sign;
        }	
		
	mSignInContainer.SetContainSize(mSignInContainer.GetWidth(),listMaxHeigh);
	mSignInContainer.OpenVertialBarManual();

    }
	 
	public virtual void OnSignInGetAward ()
	{
	}
	
	/// <summary>
	/// Closes this dialog, then shows the top bar and home pages, each only if its lookup returned
	/// one.
	/// </summary>
	public virtual void OnSignInFinished ()
	{		
		Hide();
		
		UipTopBar pageTopBar = (UipTopBar)Singleton<UiManager>.Instance().GetUiPage(typeof(UipTopBar));
		UipHome pageHome = (UipHome)Singleton<UiManager>.Instance().GetUiPage(typeof(UipHome));
		if (pageTopBar)
		{
			pageTopBar.Show();//通过这种方式调用是为了不让冲返回
		}
		if (pageHome)
		{
			pageHome.Show();//通过这种方式调用是为了不让冲返回
		}
	}
}

[System.Serializable]
public class UiSignInItem:UiControl
{
	public UiButton mSignInBtn;
	public UiBox mDoubleTex;
	public UiBox mAwardMask;
	public UiBox mSelImg;
	public UiLabel mItemCntFont;
	
	public UiSignInItem()
	{
	}
	/// <summary>
	/// Builds a new control from each template child, so tiles made from one template do not share
	/// children.
	/// </summary>
	public UiSignInItem(UiSignInItem other) : base(other)
	{
		mSignInBtn = new UiButton(other.mSignInBtn);
		mDoubleTex = new UiBox(other.mDoubleTex);
		mAwardMask = new UiBox(other.mAwardMask);
		mSelImg = new UiBox(other.mSelImg);
		mItemCntFont = new UiLabel(other.mItemCntFont);
	}

	public override void  CreateChild()
	{
		AddChild(mSignInBtn);
		AddChild(mDoubleTex);
		AddChild(mSelImg);
		AddChild(mItemCntFont);
		AddChild(mAwardMask);
	}
	
	public override void SetScrollOffset (Vector2 offset)
	{
		mSignInBtn.SetScrollOffset(offset);
	}
}


/// <summary>
/// This dialog writes only to mLeftBottomBar and mLeftBottomBarFont; the other parts are only added
/// as children.
/// </summary>
[System.Serializable]
public class UiMonthSignInLeftPad:UiControl
{
	public UiBox mLeftDi;
	public UiBox mLeftCircle;
	public UiBox mLeftBanner;
	public UiBox mLeftCar;
	public UiLabel mLeftCarName;

	public UiBox mLeftBottom;
	public UiLabel mLeftBottomFont;
	public UiSkillBar mLeftBottomBar;
	public UiLabel mLeftBottomBarFont;
	
	public UiMonthSignInLeftPad()
	{
	}

	public override void  CreateChild()
	{
		AddChild(mLeftDi);
		AddChild(mLeftCircle);
		AddChild(mLeftBanner);
		AddChild(mLeftCar);
		AddChild(mLeftCarName);
		AddChild(mLeftBottom);
		AddChild(mLeftBottomFont);
		AddChild(mLeftBottomBar);
		AddChild(mLeftBottomBarFont);

		
	}
}
