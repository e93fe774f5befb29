/*
 * Lists the maps of one quick match mode (normal speed, survival or eliminate), lets the player
 * step through them with arrow buttons, and starts a race on the chosen map. Each mode's Show…Map
 * method calls SetupPage, which calls InitializeMapUI to rebuild the map list from
 * QuickMatchManager and pick a start index; UpdateUI then draws the map at mCurSelectIndex.
 * CreateChild pulls the mode buttons out of the right pad, so it must run before clicks are
 * handled. While shown, the page is registered with QuickMatchManager, and OnUnlockAllLevel
 * rebuilds the list and returns to the last challenged map.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class UipFreeMatch : UiPageValteLin, IUnlockAllLevel {

	/// <summary>
	/// The values match the career levels that InitializeMapUI switches on and that GetCareer
	/// receives, so each mode's int is also its career level.
	/// </summary>
	[Serializable]
	private enum EQUICK_MATCH_TYPE {
		NormalSpeed = 1,
		Survival = 2,
		Eliminate = 3
	}

	public	UiBox	mBg;
	
	public 	UiBox	mDecorate1;
	public 	UiBox	mDecorate2;
	
	/// <summary>
	/// Each decoration swings between its angle and that angle's negation; with -35 and 3,
	/// mDecorate1 bounces to -35 over 3 seconds, turns to 35 over 3 seconds, and repeats forever.
	/// </summary>
	public	float	mDecorateRotate			= -35;
	public	float	mDecRotateTime				= 3;
	public	float	mDecorateRotate2			= -15;
	public	float	mDecRotateTime2			= 3;
	
	/// <summary>
	/// These are not serialized: AddRightPadControl copies them from the right pad's mode slots.
	/// </summary>
	private UiBoxButton	mBtnNormalSpeed;
	private UiBoxButton	mBtnEliminate;
	private UiBoxButton	mBtnSurvival;
	
	public	UiLabel	mRemindTips;
	
	public	UiNewMapBox	mSelectMapBox;
	
	public	UiButton	mLeftSelectBtn;
	public	UiButton	mRightSelectBtn;

	private UiBoxButton	mBtnChanllenge;

	public FMRightPad mRightPad;                                

	private CareerData	mCareerData				= null;
	
	/// <summary>
	/// Holds display data for the current mode's maps. It is rebuilt on every InitializeMapUI, and
	/// UpdateUI and DoChanllenge index it with mCurSelectIndex.
	/// </summary>
	private List<UiMapBoxData> mMapBoxDataList	= new List<UiMapBoxData>();

	private	int			mSelectMatchType		= 0;
	
	private	int			mCurSelectIndex			= 0;
	/// <summary>
	/// Holds the index of the map last challenged; OnUnlockAllLevel restores it after SetupPage has
	/// reset the selection.
	/// </summary>
	private int			mLastSelectIndex		= 0;

	protected override void	CreateChild()
	{
		AddControl(mBg);
		
		AddControl (mDecorate1);
		AddControl (mDecorate2);
		
		AddControl (mRemindTips);
		AddControl (mSelectMapBox);
		AddControl (mLeftSelectBtn);
		AddControl (mRightSelectBtn);
			
		AddRightPadControl();
	}
	
	private void AddRightPadControl()
	{
		// The slot order is normal speed, survival, eliminate, which the enum numbers as levels 1,
		// 2 and 3.
		mBtnNormalSpeed	= mRightPad.mModeBtn[0].mModeBtn;
		mBtnSurvival	= mRightPad.mModeBtn[1].mModeBtn;
		mBtnEliminate	= mRightPad.mModeBtn[2].mModeBtn;
		mBtnChanllenge	= mRightPad.mBtnChanllenge;

		AddControl(mRightPad);
	}
	
	protected override void	OnShow()
	{
		// This is paired with the unregister in OnHide, so the page receives unlock notifications
		// while it is shown.
		QuickMatchManager.Instance().RegisterNotify(this);

		// When the manager asks for a reminder, the unlock-all purchase is started and then
		// Reminded is reported back.
		if ( QuickMatchManager.Instance().IsNeedRemind() )
		{
			CareerManager.Instance().PurchaseUnlockAllMap();
			QuickMatchManager.Instance().Reminded();
		}

		// Every showing opens on the normal speed mode.
		ShowNormalSpeedMap();

		float offsetX = 18;
		float moveTime = 0.4f;
		
		// The pad starts 300 units to the right and springs back to x 0 with an elastic ease,
		// fading in over 0.8 seconds.
		mRightPad.SetX(300);
		mRightPad.RunUiAction(UiEaseElasticOut.Create(UiSpawn.Create(UiMoveTo.Create(0.8f, 0, 0), UiFadeIn.Create(0.8f)), 0.35f));
		// The arrows bob 18 units out and back every 0.8 seconds in opposite directions; the left
		// one moves left first.
		mLeftSelectBtn.RunUiAction(UiRepeatForever.Create(UiSequence.Create(UiMoveBy.Create(moveTime, -offsetX, 0), UiMoveBy.Create(moveTime, offsetX, 0))));
		mRightSelectBtn.RunUiAction(UiRepeatForever.Create(UiSequence.Create(UiMoveBy.Create(moveTime, offsetX, 0), UiMoveBy.Create(moveTime, -offsetX, 0))));
		

		UiIntervalAction decorateAct1 = UiSequence.Create(
			UiEaseBounceIn.Create(UiRotateTo.Create(mDecRotateTime, mDecorateRotate)), 
			UiRotateTo.Create(mDecRotateTime, -mDecorateRotate)
		);
		mDecorate1.RunUiAction(UiRepeatForever.Create(decorateAct1));

		UiIntervalAction decorateAct2 = UiSequence.Create(
			UiEaseBounceIn.Create(UiRotateTo.Create(mDecRotateTime2, mDecorateRotate2)), 
			UiRotateTo.Create(mDecRotateTime2, -mDecorateRotate2)
		);
		mDecorate2.RunUiAction(UiRepeatForever.Create(decorateAct2));
	}
	
	/// <summary>
	/// Null career data leaves the page as it is; otherwise the map list is rebuilt and the page is
	/// shown.
	/// </summary>
	public virtual void SetupPage(CareerData careerData)
	{
		if ( careerData == null )
			return;
		
		InitializeMapUI(careerData);
		
		Show();
	}
	
	protected override void	OnHide()
	{
		QuickMatchManager.Instance().UnRegisterNotify(this);
	}
	
	/// <summary>
	/// Clicked mode buttons arrive here. All three are re-enabled with their boxes hidden, and the
	/// clicked one is disabled. Its Show…Map call then goes through InitializeMapUI, which disables
	/// and marks the button for the loaded career level again.
	/// </summary>
	public	virtual void	UpdateSideButton(UiButton button)
	{
		mBtnNormalSpeed.Enable(true);
		mBtnEliminate.Enable(true);
		mBtnSurvival.Enable(true);
		
		mBtnNormalSpeed.mBox.SetVisible(!mBtnNormalSpeed.IsEnable());
		mBtnEliminate.mBox.SetVisible(!mBtnEliminate.IsEnable());
		mBtnSurvival.mBox.SetVisible(!mBtnSurvival.IsEnable());
		
		button.Enable(false);
		
		if ( button ==  mBtnNormalSpeed )
			ShowNormalSpeedMap();
		else if ( button == mBtnEliminate )
			ShowEliminateMap();
		else if ( button == mBtnSurvival )
			ShowSurvivalMap();
	}
	
	public	override void	OnButtonClick(UiButton button, int type)
	{
		if ( button == mBtnChanllenge )
			DoChanllenge();
		else if ( button == mBtnNormalSpeed || button == mBtnEliminate || button == mBtnSurvival )
			UpdateSideButton(button);
		
		else if ( button == mLeftSelectBtn )
		{
			// UpdateUI hides each arrow at its end of the list, and it returns early when the
			// index has no entry.
			mCurSelectIndex--;
			UpdateUI();
		}
		else if ( button == mRightSelectBtn )
		{
			mCurSelectIndex++;
			UpdateUI();	
		}
	}
	
	private	bool	CheckClickMap(UiButton button)
	{
		return false;
	}

	private	void	InitializeMapUI(CareerData careerData)
	{
		if ( careerData == null )
			return;
				
		mCareerData = careerData;
		mMapBoxDataList.Clear();

		// The last played child's id is restored only when it belongs to this career level. For
		// example, if survival child 3 was played last, opening survival starts at index 3, while
		// opening normal speed starts at 0.
		if (QuickMatchManager.Instance().GetLastCareerChildData() != null)
		{
			if (QuickMatchManager.Instance().GetLastCareerChildData().mCareerLevel != careerData.mLevel)
				mCurSelectIndex = 0;
			else
				mCurSelectIndex = QuickMatchManager.Instance().GetLastCareerChildData().mChildId;
		}
		else
		{
			mCurSelectIndex = 0;
		}
				
		// Children whose map id has no level data get no entry. Lock state, best time and stars
		// are looked up by the child index i within this career level.
		for ( int i = 0; i < mCareerData.mChildCount; i++ )
		{
			LevelData mapData			= LevelDataManager.Instance().GetData(mCareerData.mChildData[i].mMapId);
			if ( mapData != null )
			{
				UiMapBoxData mapBoxData	= new UiMapBoxData();
				
				mapBoxData.mLevelData	= mapData;
				mapBoxData.mIsLock		= QuickMatchManager.Instance().GetCareerChildIsLock(mCareerData.mLevel, i);
				mapBoxData.mBestTime	= QuickMatchManager.Instance().GetBestTime(mCareerData.mLevel, i);
				mapBoxData.mStarCount	= QuickMatchManager.Instance().GetStarCount(mCareerData.mLevel, i);
				// The quick tracks' names carry a two-character prefix, dropped as the raid and
				// stations pages drop it.
				mapBoxData.mMapName		= mCareerData.mChildData[i].mMapName.Substring(2);
				mMapBoxDataList.Add(mapBoxData);
			}
		}
	
		mBtnNormalSpeed.Enable(true);
		mBtnEliminate.Enable(true);
		mBtnSurvival.Enable(true);
		
		// The button for the loaded career level is disabled, so in the visibility lines below its
		// box is the only one shown, which marks the active mode.
		mSelectMatchType = mCareerData.mLevel;
		switch ( mSelectMatchType )
		{
			case 1:		mBtnNormalSpeed.Enable(false);		break;
			case 2:		mBtnSurvival.Enable(false);			break;
			case 3:		mBtnEliminate.Enable(false);		break;
		}
		
		mBtnNormalSpeed.mBox.SetVisible(!mBtnNormalSpeed.IsEnable());
		mBtnEliminate.mBox.SetVisible(!mBtnEliminate.IsEnable());
		mBtnSurvival.mBox.SetVisible(!mBtnSurvival.IsEnable());
		
		UpdateUI();
	}
	
	private	void	UpdateUI()
	{
		if ( mCareerData == null )
			return;
		
		// With three maps, index 0 shows only the right arrow and index 2 shows only the left one.
		mLeftSelectBtn.SetVisible(mCurSelectIndex > 0);
		mRightSelectBtn.SetVisible(mCurSelectIndex < mMapBoxDataList.Count - 1);
		
		// An index at or past the end yields null here and ends the update, leaving the previous
		// map on screen.
		CareerChildData	careerChildData = mCareerData.mChildData.Length <= mCurSelectIndex ? null : mCareerData.mChildData[mCurSelectIndex];
		UiMapBoxData	mapBoxData		= mMapBoxDataList.Count <= mCurSelectIndex ? null : mMapBoxDataList[mCurSelectIndex];
		
		if ( careerChildData == null || mapBoxData == null )
			return;
		
		mapBoxData.SetMapTexturePath(careerChildData.mMapTexturePath);
		mSelectMapBox.ChangeMapData(mapBoxData);
		
		// Stopping earlier actions keeps rapid arrow clicks from stacking flips. The box scales
		// its width to -1 and back to 1 over 0.4 seconds in total.
		mSelectMapBox.StopAllActions();
		mSelectMapBox.RunUiAction(UiSequence.Create(UiScaleTo.Create(0.2f, -1, 1), UiScaleTo.Create(0.2f, 1, 1)));
		
		mRemindTips.SetText(StringEx.ComposeString(GameMessageManager.Instance().GetString(1107), careerChildData.mMapDesc ));
		// The tip shows only while a next map exists, that is, while the right arrow is visible.
		mRemindTips.SetVisible(mRightSelectBtn.IsVisible());
	}
	
	private	void	DoChanllenge()
	{
		// The index is stored before the checks, so OnUnlockAllLevel can return to this map even
		// when it was locked.
		mLastSelectIndex = mCurSelectIndex;
		
		if ( mCurSelectIndex < 0 || mCurSelectIndex > mCareerData.mChildData.Length - 1 )
			return;
		
		CareerChildData	careerChildData = mCareerData.mChildData.Length <= mCurSelectIndex ? null : mCareerData.mChildData[mCurSelectIndex];
		UiMapBoxData	mapBoxData		= mMapBoxDataList.Count <= mCurSelectIndex ? null : mMapBoxDataList[mCurSelectIndex];
		
		if ( careerChildData == null || mapBoxData == null )
			return;
		
		// A locked map starts the unlock-all purchase instead of a race; any unlock notification
		// then comes back through OnUnlockAllLevel.
		if ( mapBoxData.mIsLock )
			CareerManager.Instance().PurchaseUnlockAllMap();
		else
		{
			ChanllengeData data = QuickMatchManager.Instance().QuickChanllengeForPage(mCareerData.mChildData[mCurSelectIndex].mMatchType, careerChildData, mapBoxData.mLevelData); 

			// The challenge data goes to RaceReadyManager only when the race ready page is the
			// next page, and that page is then shown.
			UipRaceReady raceReady = (UipRaceReady) UiManager.Instance().GetNextPage(this.GetType(),  "UipRaceReady");
			if ( raceReady )
			{
		        RaceReadyManager.Instance().SetChanllengeData(data);
			    UiManager.Instance().ShowNextPage(this.GetType(), typeof(UipRaceReady));
			}
		}
	}

	private	void	ShowNormalSpeedMap()
	{
		// InitializeMapUI replaces the index set here, picking it from the last played child.
		mCurSelectIndex = 0;
		mSelectMatchType = (int) EQUICK_MATCH_TYPE.NormalSpeed;
		CareerData	careerData = QuickMatchManager.Instance().GetCareer(mSelectMatchType);
		SetupPage(careerData);
	}
	
	private	void	ShowEliminateMap()
	{
		mCurSelectIndex = 0;
		mSelectMatchType = (int) EQUICK_MATCH_TYPE.Eliminate;
		CareerData	careerData = QuickMatchManager.Instance().GetCareer(mSelectMatchType);
		SetupPage(careerData);
	}
	
	private	void	ShowSurvivalMap()
	{
		mCurSelectIndex = 0;
		mSelectMatchType = (int) EQUICK_MATCH_TYPE.Survival;
		CareerData	careerData = QuickMatchManager.Instance().GetCareer(mSelectMatchType);
		SetupPage(careerData);
	}
	
	/// <summary>
	/// SetupPage resets mCurSelectIndex and also calls Show, so the last challenged index is put
	/// back afterwards and the view is updated.
	/// </summary>
	public virtual void OnUnlockAllLevel ()
	{
		SetupPage(mCareerData);
		mCurSelectIndex = mLastSelectIndex;
		UpdateUI();
	}
}
