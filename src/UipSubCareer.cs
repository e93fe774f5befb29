/*
 * Chapter page of the career mode. It shows one stage of a CareerData at a time through the map
 * box, the stage counter, the arrow buttons and the right pad's mode, description and reward
 * labels. SetupPage builds this state before Show, so OnShow skips rebuilding it. Without that,
 * OnShow rebuilds from the fleet stored in PlayerInfoManager. OnHide clears the data and the
 * mSetup flag. The challenge button either asks to buy the unlock of all maps, for a locked stage,
 * or passes ChanllengeData to RaceReadyManager and opens UipRaceReady. The page also handles
 * tutorial steps 22 and 23 and rebuilds itself when all levels are unlocked.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class UipSubCareer : UiPage , IUnlockAllLevel, ITutorial{
    public UiBox mBg;
    public UiBox mDecorate1;
    public UiBox mDecorate2;
    /// <summary>
    /// Each decorate turns to this angle and then to its negative, forever; the matching time is
    /// the duration of each half, set in the constructor.
    /// </summary>
    public float mDecorateRotate;
    public float mDecRotateTime;
    public float mDecorateRotate2;
    public float mDecRotateTime2;
    
    public SubCareerRightPad mSCRightPad;
    public UiNewMapBox       mSelectMapBox;
    public UiButton          mLeftSelectBtn;
    public UiButton          mRightSelectBtn;
    public UiLabel           mStageLabel;
    
    public UiBox mCareerLogoBox;
    // One logo a chapter, 1 to 5, as the page's prefab holds them (no art here: blank).
    public UnityEngine.Texture2D[] mCareerLogo = new UnityEngine.Texture2D[5];
    
	/// <summary>
	/// Index of the shown stage, used for both mCareerData.mChildData and mMapBoxDataList; the
	/// arrows change it by one.
	/// </summary>
	private int mCurSelectIndex;
	
	private CareerData mCareerData;
	
	private List<UiMapBoxData> mMapBoxDataList;
	
	/// <summary>
	/// Once a chapter has been set up, OnShow keeps it and does not rebuild from the stored
	/// selection until the page is hidden.
	/// </summary>
	private bool mSetup = false;
	
	/// <summary>
	/// Saved when a challenge starts, so that OnUnlockAllLevel can return to that stage after its
	/// rebuild resets the index.
	/// </summary>
	private int mLastSelectIndex = 0;
    
	private UipTutorial mTalkTutorial;
  	
    /// <summary>
    /// The map box list is created once here and then cleared and refilled by each InitializeMapUI.
    /// </summary>
    public UipSubCareer() {
        mDecorateRotate = -35.0f;
        mDecRotateTime = 3;
        mDecorateRotate2 = -15.0f;
        mDecRotateTime2 = 3;
        
        mMapBoxDataList = new List<UiMapBoxData>();
    }
    
    protected override void CreateChild()
    {
		AddControl( mBg );
		AddControl( mDecorate1 );
		AddControl( mDecorate2 );
		AddControl( mSCRightPad );
		AddControl( mSelectMapBox );
		AddControl( mLeftSelectBtn );
		AddControl( mRightSelectBtn );
		AddControl( mStageLabel );
        AddControl(mCareerLogoBox);
    }
    
	/// <summary>
	/// Clearing mSetup makes the next OnShow rebuild from the stored fleet unless SetupPage runs
	/// first.
	/// </summary>
	protected override void OnHide()
	{
        if (PlayerInfoManager.Instance().GetIsFirstInGame()){
            TutorialMaskManager.Instance().UnRegisterNotify(this);
        }
		mCareerData = null;
		mSetup = false;
        CareerManager.Instance().UnRegisterNotify(this);
	}
	
	protected override void OnShow()
	{
        if (PlayerInfoManager.Instance().GetIsFirstInGame()){
            TutorialMaskManager.Instance().RegisterNotify(this);
        }

		// SetupPage calls InitializeMapUI before Show, which sets mSetup, so a chapter passed in
		// that way is not replaced here by the stored fleet's career.
		if (!mSetup)
		{
			CareerData data = CareerManager.Instance().GetCareer(PlayerInfoManager.Instance().GetSelectedFeet());
			InitializeMapUI(data);
		}
        CareerManager.Instance().RegisterNotify(this);
        
        // When CareerManager asks for a reminder, the unlock-all purchase is offered once and then
        // marked as reminded.
        if (CareerManager.Instance().IsNeedRemind())
        {
            CareerManager.Instance().PurchaseUnlockAllMap();
            CareerManager.Instance().Reminded();
        }
        
        // The pad is placed at x 300 and slides to x 0 with an elastic ease while fading in over
        // 0.8 seconds.
        this.mSCRightPad.SetX(300);
        this.mSCRightPad.RunUiAction(UiEaseElasticOut.Create(UiSpawn.Create(UiMoveTo.Create(0.8f, 0, 0),UiFadeIn.Create(0.8f)), 0.35f));
        
        // The two arrows bob 18 units sideways in opposite directions, 0.4 seconds each way,
        // forever.
        float distance = 18f;
        float tim = 0.4f;
        this.mLeftSelectBtn.RunUiAction(UiRepeatForever.Create(UiSequence.Create(UiMoveBy.Create(tim, -distance, 0), UiMoveBy.Create(tim, distance, 0))));
        this.mRightSelectBtn.RunUiAction(UiRepeatForever.Create(UiSequence.Create(UiMoveBy.Create(tim, distance, 0), UiMoveBy.Create(tim, -distance, 0))));
        
        // With the constructor values, decorate 1 bounces to -35 and then turns to 35, 3 seconds
        // for each half.
        UiIntervalAction decorate1Action = UiSequence.Create(
            UiEaseBounceIn.Create(UiRotateTo.Create(this.mDecRotateTime, this.mDecorateRotate)),
            UiRotateTo.Create(this.mDecRotateTime, -this.mDecorateRotate));
        this.mDecorate1.RunUiAction(UiRepeatForever.Create(decorate1Action));
        
        UiIntervalAction decorate2Action = UiSequence.Create(
            UiEaseBounceIn.Create(UiRotateTo.Create(this.mDecRotateTime2, this.mDecorateRotate2)),
            UiRotateTo.Create(this.mDecRotateTime2, -this.mDecorateRotate2));
        this.mDecorate2.RunUiAction(UiRepeatForever.Create(decorate2Action));
    }

	/// <summary>
	/// A null chapter is ignored, and the page is then not shown.
	/// </summary>
	public virtual void SetupPage(CareerData careerData)
	{
		if (careerData == null){
			return;
		}
		
		InitializeMapUI(careerData);
		Show();
	}
	
	public override void OnButtonClick( UiButton button , int type )
	{
		if (0 == type){
			DoButtonAction(button);
		}
	}

	/// <summary>
	/// Only the "Goto" fade started by FadePageOut is handled; after hiding, alpha is set back to 1
	/// so that the next show is not transparent.
	/// </summary>
	public override void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
	{

		if (animInfo.mAnimName=="Goto")
		{
			Hide();
			SetAlpha(1.0f);
		}
	}
	
	/// <summary>
	/// A null argument returns early and keeps the previous chapter. The start index is the child
	/// id of the last played stage when that stage belongs to this chapter's level, and 0
	/// otherwise. For example, a last stage with level 2 and child 3 opens chapter level 2 at index
	/// 3.
	/// </summary>
	private void InitializeMapUI(CareerData careerData)
	{
		if (careerData == null)
		{
			return;
		}
		mCareerData = careerData;
        
        this.InitCareerLogo();
		
		mMapBoxDataList.Clear();
		if(CareerManager.Instance().GetLastCareerChildData()!=null){
			if(CareerManager.Instance().GetLastCareerChildData().mCareerLevel!=careerData.mLevel){
				mCurSelectIndex = 0;
			}else{
				mCurSelectIndex = CareerManager.Instance().GetLastCareerChildData().mChildId;
			}
		}else{
			mCurSelectIndex = 0;
		}
		// Children with no LevelData get no map box entry, so the list can be shorter than
		// mChildCount.
		for ( int i = 0 ; i < mCareerData.mChildCount ; ++i)
		{
			LevelData levelData = LevelDataManager.Instance().GetData( mCareerData.mChildData[i].mMapId );
			
			if ( levelData != null) 
			{
				UiMapBoxData uiMapBoxData = new UiMapBoxData();
				uiMapBoxData.mLevelData = levelData;
				// Lock state, best time and stars are looked up by chapter level and child index
				// i.
				uiMapBoxData.mIsLock = CareerManager.Instance().GetCareerChildIsLock( mCareerData.mLevel , i );
				uiMapBoxData.mBestTime = CareerManager.Instance().GetBestTime( mCareerData.mLevel , i );
				uiMapBoxData.mStarCount = CareerManager.Instance().GetStarCount( mCareerData.mLevel ,i );
                uiMapBoxData.mMapName = mCareerData.mChildData[i].mMapName;
				mMapBoxDataList.Add( uiMapBoxData );
			}
		}
		
		UpdateUI();
        mSetup = true;
	}
    
    /// <summary>
    /// Chapter levels 1 to 5 use logos 0 to 4; any other level leaves the box's current texture
    /// unchanged.
    /// </summary>
    private void InitCareerLogo()
    {
        if (this.mCareerData == null)
        {
            return;
        }

        if (this.mCareerData.mLevel > 0 && this.mCareerData.mLevel <= 5)
        {
            this.mCareerLogoBox.SetTexture(this.mCareerLogo[this.mCareerData.mLevel - 1]);
        }
    }

	private void UpdateUI()
	{
		// Arrows are hidden at the ends: with 3 map boxes, index 0 hides the left arrow and index
		// 2 hides the right one, which keeps arrow steps within range.
		mLeftSelectBtn.SetVisible(mCurSelectIndex > 0);
		mRightSelectBtn.SetVisible(mCurSelectIndex < mMapBoxDataList.Count - 1);
        
		// An index outside either list returns early, after the arrow visibility has already been
		// set.
		CareerChildData careerChildData = mCareerData.mChildData.Length <= mCurSelectIndex ? null : mCareerData.mChildData[mCurSelectIndex];
		UiMapBoxData mapBoxData = mMapBoxDataList.Count <= mCurSelectIndex ? null : mMapBoxDataList[mCurSelectIndex];
		
		if (careerChildData == null || mapBoxData == null)
		{
			return;
		}
		
		int matchType = careerChildData.mMatchType;
		
        // mode desc
        mSCRightPad.mModeLabel.SetText(CareerManager.Instance().GetModeName(matchType));
        mSCRightPad.mDescLabel.SetText(careerChildData.mMapDesc);
        
        // reward
        int rewardCount = 0;
        string rewardDesc = string.Empty;
		// Match types 1 and 3 put three reward tiers into message 1096. Type 2 pairs three times
		// with three rewards in message 1158. Type 4 uses one reward in message 1097. Any other
		// type leaves the reward label empty.
		switch(matchType)
		{
            case 1:
            case 3:
                rewardDesc = StringEx.ComposeString(
                    GameMessageManager.Instance().GetString(1096), 
                    careerChildData.mReward[0], careerChildData.mReward[1], careerChildData.mReward[2]);
                break;
            case 2:
                rewardDesc = StringEx.ComposeString(
                    GameMessageManager.Instance().GetString(1158), 
                    TimeHelper.GetMatchTimeStringEx(careerChildData.mTime[0]), careerChildData.mReward[0],
                    TimeHelper.GetMatchTimeStringEx(careerChildData.mTime[1]), careerChildData.mReward[1], 
                    TimeHelper.GetMatchTimeStringEx(careerChildData.mTime[2]), careerChildData.mReward[2]);
                break;
            case 4:
                rewardDesc = StringEx.ComposeString(
                    GameMessageManager.Instance().GetString(1097), careerChildData.mReward[0]);
                break;
            default:
                break;
        }
        mSCRightPad.mRewardLabel.SetText(rewardDesc);
		
        // map change
        mapBoxData.SetMapTexturePath(careerChildData.mMapTexturePath);
		mSelectMapBox.ChangeMapData(mapBoxData);
		// The counter is one-based: index 0 of 5 stages reads "1 / 5".
		mStageLabel.SetText((mCurSelectIndex + 1).ToString() + " / " + mMapBoxDataList.Count.ToString());
		
		// add ui action
		mSelectMapBox.StopAllActions();
		mSelectMapBox.RunUiAction( UiSequence.Create( UiScaleTo.Create(0.2f, -1.0f, 1.0f), UiScaleTo.Create(0.2f, 1.0f, 1.0f)) );
	}
	
	/// <summary>
	/// Clicks on the arrows only step the index and redraw; the bounds come from UpdateUI hiding
	/// the arrows at the ends.
	/// </summary>
	private void DoButtonAction( UiButton button )
	{
		if (mSCRightPad.mBtnChanllenge == button)
		{
			DoChanllenge();
		}
		else if (button == mLeftSelectBtn)
		{
			--mCurSelectIndex;
            UpdateUI();
		}
		else if (button == mRightSelectBtn)
		{
			++mCurSelectIndex;
			UpdateUI();
		}
		
	}

	private void DoChanllenge()
	{
		// Saved before the range check, so even an out-of-range index is remembered.
		mLastSelectIndex = mCurSelectIndex; 
		if (mCurSelectIndex < 0 || mCurSelectIndex > mCareerData.mChildData.Length - 1){
			return;
		}
		
		CareerChildData careerChildData = mCareerData.mChildData.Length <= mCurSelectIndex ? null : mCareerData.mChildData[mCurSelectIndex];
		UiMapBoxData mapBoxData = mMapBoxDataList.Count <= mCurSelectIndex ? null : mMapBoxDataList[mCurSelectIndex];
		
		if (careerChildData == null || mapBoxData == null)
		{
			return;
		}
		
		// A locked stage only offers the unlock-all purchase; OnUnlockAllLevel then rebuilds the
		// page.
		if (mapBoxData.mIsLock)
		{
			CareerManager.Instance().PurchaseUnlockAllMap();
		}
		else
		{
            if(PlayerInfoManager.Instance().GetIsFirstInGame()){
                ((UiPage)TutorialMaskManager.Instance().GetUipTutorialMask()).ClearGuestControl();
                ((UiPage)TutorialMaskManager.Instance().GetUipTutorialMask()).Hide();
            }
			// The challenge data is stored in RaceReadyManager only when UipRaceReady can be
			// obtained, and then that page is shown after this one.
			ChanllengeData chanllengeData = CareerManager.Instance().CareerChanllengeForPage(mCareerData.mChildData[mCurSelectIndex].mMatchType, careerChildData, mapBoxData.mLevelData);
			UipRaceReady uiRaceReady = (UipRaceReady)UiManager.Instance().GetNextPage( GetType(), "UipRaceReady" );
			if ( uiRaceReady )
			{
                RaceReadyManager.Instance().SetChanllengeData(chanllengeData);
				UiManager.Instance().ShowNextPage( GetType(), typeof(UipRaceReady) );
			}
            // Step 24 is raised whether or not the race page opened.
            if(PlayerInfoManager.Instance().GetIsFirstInGame()){
               TutorialMaskManager.Instance().GoOnTutorial(24);
            }
		}
		
	}
	
	/// <summary>
	/// Starts a "Goto" fade, which AnimCallBack finishes by hiding this page, and shows UipStroy
	/// one z-order below, if it is hidden.
	/// </summary>
	private void FadePageOut()
	{
		UiPageAnimationManager.Instance().AnimPageFadeOut(this , "Goto" , UiPageAnimationManager.EaseType.easeOutQuad);
		UipStroy upStroy = (UipStroy)UiManager.Instance().GetUiPage(typeof(UipStroy));
		if ( upStroy && !upStroy.IsVisible() ){
		    upStroy.Show();
			upStroy.SetZOrder( GetZOrder() - 1 );
		}
	}

	/// <summary>
	/// SetupPage reads the lock states again but resets the index through InitializeMapUI, so the
	/// saved index is restored and redrawn afterwards.
	/// </summary>
	public virtual void OnUnlockAllLevel()
	{
		SetupPage(mCareerData);
		mCurSelectIndex = mLastSelectIndex;
		UpdateUI();
	}

	/// <summary>
	/// Step 22, raised by UipStroy, shows tutorial message 1197 and queues step 23. Step 23 puts
	/// the "GoOn" control into the mask as a guest, with the arrow pointing at it.
	/// </summary>
	public virtual void OnTutorialAction(int step){
		if (PlayerInfoManager.Instance().GetIsFirstInGame()){
			string langWord = string.Empty;
			if (22 == step){
				mTalkTutorial = (UipTutorial)UiManager.Instance().GetUiPage(typeof(UipTutorial));
				langWord = GameMessageManager.Instance().GetString(1197);
				mTalkTutorial.SetupPage(langWord , 23);
            }else if (23 == step){
            	((UiPage)TutorialMaskManager.Instance().GetUipTutorialMask()).AddGuestControl(this.GetControl("GoOn"));
                TutorialMaskManager.Instance().GetUipTutorialMask().SetArrowPoint(this.GetControl("GoOn"));
                ((UiPage)TutorialMaskManager.Instance().GetUipTutorialMask()).RefreshMask();
                ((UiPage)TutorialMaskManager.Instance().GetUipTutorialMask()).Show();
            }
        }
	}
}
