/*
 * Fleet selection page of the story mode. Four fleet buttons store a chosen fleet id in
 * PlayerInfoManager, and the battle button acts on that stored id. Outside the first run it sets
 * up UipTalking. During the first run it hides this page, opens UipSubCareer for the fleet's
 * career and moves the tutorial on to step 22. OnShow registers with CareerManager, and with
 * TutorialMaskManager during the first run, and OnHide undoes both under the same conditions.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class UipStroy : UiPageValteLin , IUnlockAllLevel , ITutorial {

	public UiBox		mBackground;
	public UiBox		mContentBg;
	public UiBoxButton	mBattleBtn;
	public UiRootStage	mFleetBlueBtn;
	public UiRootStage[] mFleetBtnList;
	public UiBox		mInfoArrow;
	public UiMyMedal[]	mMyGoldMedal;	//	铜牌银牌金牌，15个
	public UiBox mBestTimeTitle;
	public UiTimeCount	mBestTime;

	public int			mMaxStageCount = 4;		//	最大关卡个数

	protected override void CreateChild()
	{
		AddControl(mBackground);
		AddControl(mContentBg);
		AddControl(mBattleBtn);
		AddControl(mFleetBtnList);
		AddControl(mInfoArrow);
		AddControl(mMyGoldMedal);
		AddControl(mBestTimeTitle);
		AddControl(mBestTime);
	}

	protected override void Init()
	{
		HideAllLogo();
		HideAllCover();
	}

	protected override void OnShow()
	{
		// Registration is conditional on the first-run flag, and OnHide checks the same flag, so a
		// register and an unregister always come in pairs while the flag stays unchanged between
		// show and hide.
		if (PlayerInfoManager.Instance().GetIsFirstInGame()){
            TutorialMaskManager.Instance().RegisterNotify(this);
		}

		// A fleet whose career is still locked is not focused; the page falls back to
		// FoucsLastFleet instead.
		int selectedFleetId = PlayerInfoManager.Instance ().GetSelectedFeet ();
		if (CareerManager.Instance ().GetCareerIsLock (selectedFleetId)) {
			FoucsLastFleet ();
		} else {
			FoucsFleet (selectedFleetId);
		}

        CareerManager.Instance().RegisterNotify(this);
	}

	protected override void OnHide()
	{
        if (PlayerInfoManager.Instance().GetIsFirstInGame()){
            TutorialMaskManager.Instance().UnRegisterNotify(this);
        }
        CareerManager.Instance().UnRegisterNotify(this);
	}

	protected override void DrawPage( UiRenderState renderState )
	{
		base.DrawPage (renderState);
		
		if (Event.current.type == EventType.Repaint) {
		}

	}

	/// <summary>
	/// Step 20 shows tutorial message 1180 and hands on step 21. Step 21 puts the "Battle" control
	/// into the tutorial mask as a guest, points the arrow at it, then refreshes and shows the mask
	/// so that only that control stays reachable.
	/// </summary>
	public virtual void OnTutorialAction(int step){
		if (PlayerInfoManager.Instance().GetIsFirstInGame()){
			if (20 == step){
				UipTutorial uipt = (UipTutorial)UiManager.Instance().GetUiPage(typeof(UipTutorial));
				string langWord = GameMessageManager.Instance().GetString(1180);
				uipt.SetupPage(langWord , 21);
            }else if (21 == step){
                ((UiPage)TutorialMaskManager.Instance().GetUipTutorialMask()).AddGuestControl(this.GetControl("Battle"));
                TutorialMaskManager.Instance().GetUipTutorialMask().SetArrowPoint(this.GetControl("Battle"));
                ((UiPage)TutorialMaskManager.Instance().GetUipTutorialMask()).RefreshMask();
                ((UiPage)TutorialMaskManager.Instance().GetUipTutorialMask()).Show();
            }
        }
	}
    
	private void FoucsFleet( int fleetId )
	{
		HideAllCover ();
		HideAllLogo ();
        
		switch (fleetId)
		{
            case 2:
                return;
            case 3:
                return;
            case 4:
                return;
		}
	}
    
	private void FoucsLastFleet(){
		if (!CareerManager.Instance().GetCareerIsLock(4)){
			return;
		}else if (!CareerManager.Instance().GetCareerIsLock(3)){
			return;
		}else if (!CareerManager.Instance().GetCareerIsLock(2)){
		}
	}

	/// <summary>
	/// Only the button identity is checked, and the result is always false.
	/// </summary>
	private bool DoButtonAction( UiControl button )
	{
		if (mBattleBtn == button)
        {
           	// Outside the first run a fleet id of 0 means nothing is selected (ShowFleetInfo
           	// stores 0 when no fleet data exists), so the talking page is set up only for a real
           	// fleet.
           	if(!PlayerInfoManager.Instance().GetIsFirstInGame()){
            	UipTalking uipt = (UipTalking)UiManager.Instance().GetUiPage(typeof(UipTalking));
           		if(uipt && PlayerInfoManager.Instance().GetSelectedFeet() != 0){
					uipt.Setup(PlayerInfoManager.Instance().GetSelectedFeet());
				}
            }else{
                ((UiPage)TutorialMaskManager.Instance().GetUipTutorialMask()).ClearGuestControl();
                ((UiPage)TutorialMaskManager.Instance().GetUipTutorialMask()).Hide();
				// This lookup only tests whether the page exists; the instance that gets set up is
				// the one GetNextPage returns after this page has hidden.
				UipSubCareer upScr = (UipSubCareer)UiManager.Instance().GetUiPage(typeof(UipSubCareer));
				if(upScr && PlayerInfoManager.Instance().GetSelectedFeet() != 0)
				{
					CareerData data = CareerManager.Instance().GetCareer(PlayerInfoManager.Instance().GetSelectedFeet());
					if(data != null)
					{
						Hide();
						upScr = (UipSubCareer)UiManager.Instance().GetNextPage(typeof(UipStroy), "UipSubCareer");
						upScr.SetupPage(data);
					}
				}
                // Step 22 is raised even when the sub-career page could not be opened;
                // UipSubCareer answers step 22 in its own OnTutorialAction.
                TutorialMaskManager.Instance().GoOnTutorial(22);
            }
        }else if (4 <= mFleetBtnList.Length){
            // Slot order differs from fleet order: slots 0, 1, 2 and 3 select fleets 1, 4, 3 and
            // 2. The length check above guards these four index reads.
            if (mFleetBtnList[0].mStageBtn == button ){
                ShowFleetInfo( 1 );
            }else if (mFleetBtnList[1].mStageBtn == button ){
                ShowFleetInfo( 4 );
            }else if (mFleetBtnList[2].mStageBtn == button ){
                ShowFleetInfo( 3 );
            }else if (mFleetBtnList[3].mStageBtn == button ){
                ShowFleetInfo( 2 );
            }
		}
		return false;
	}
    
	/// <summary>
	/// The fleet id is kept only when StroyManager has data for it; otherwise 0 is stored, which
	/// the battle button treats as "no fleet".
	/// </summary>
	private void ShowFleetInfo( int fleetId )
	{
		FleetDataParam data = StroyManager.Instance().GetFleetDataParam( fleetId );
		if (data != null){
            PlayerInfoManager.Instance().SetSelectedFeet( fleetId );
		}else{
			PlayerInfoManager.Instance().SetSelectedFeet( 0 );
		}
	}

	private void ClearFleetInfo()
	{
	}

	private void HideAllCover()
	{
	}

	private void HideAllLogo()
	{
	}

	public override void OnButtonClick( UiButton button , int type )
	{
		if (type == 0) {	// 仅这种类型调用就足以
			DoButtonAction( button );
		}
	}

	public virtual void OnUnlockAllLevel()
	{

	}
}
