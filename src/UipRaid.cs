/*
 * Raid page. On show it registers with the raid, player-info and wallet managers and asks the raid
 * manager for raid info. The answer reaches UpdateRaidState, which fills the countdown, map image,
 * map name and car name. Tick then polls the remaining time twice a second while the countdown is
 * above zero. Button releases go to DoButtonAction, which either starts race preparation or uses
 * system dialogs to check, select or buy the raid car. OnHide undoes each registration that OnShow
 * made.
 */
using UnityEngine;

[System.Serializable]
public class UipRaid : UiPage , IRaidMatch, IWallet  ,IPropertyUpdate,ITutorial
{
	
	public UiBox mBackground;
	public UiBox mLeftFrameBg;
    public UiBox mLeftFrameBg2;
    public UiBox mLeftFrameBg3;
    public UiBox mLeftFrameBg4;
    public UiBox mLeftFrameBg5;
    public UiBox mRightFrameBg;
    public UiBox mRightFrameBg2;
    public UiLabel mMapName;
    public UiBox mMap;
	
	public UiTimeCount mCountDown;
	public UiLabel mCarNameTxt;
    public UiButton mCarBtn;
	
    public UiBoxButton mGoOnBtn;
	
	protected override void CreateChild()
	{
		AddControl(mBackground);
		AddControl(mLeftFrameBg);
        AddControl(mLeftFrameBg2);
        AddControl(mLeftFrameBg3);
        AddControl(mLeftFrameBg4);
        AddControl(mLeftFrameBg5);
        AddControl(mRightFrameBg);
        AddControl(mRightFrameBg2);
        AddControl(mMapName);
        AddControl(mMap);
		AddControl(mCountDown);
		AddControl(mCarNameTxt);
       
        AddControl(mCarBtn);
       
        AddControl(mGoOnBtn);
		
	}

    protected override void Init()
    {
        
    }

    protected override void OnShow()
    {
        // Registering before the request means the page is already on the notify list when raid
        // info comes back through UpdateRaidState.
        RaidManager.Instance().RegisterNotify(this);
        RaidManager.Instance().PageRequestRaidInfo();
		
		// Tutorial notices are wanted only on a player's first time in game. OnHide repeats the
		// same check to unregister.
		if(PlayerInfoManager.Instance().GetIsFirstInGame()){
			TutorialMaskManager.Instance().RegisterNotify(this);
		}
        PlayerInfoManager.Instance().RegisterNotify(this);
        WalletManager.Instance().RegisterNotify(this);
		
    }

    protected override void OnHide()
    {
        if(PlayerInfoManager.Instance().GetIsFirstInGame()){
			TutorialMaskManager.Instance().UnRegisterNotify(this);
		}
		
        PlayerInfoManager.Instance().UnRegisterNotify(this);
        WalletManager.Instance().UnRegisterNotify(this);
        RaidManager.Instance().UnRegisterNotify(this);
    }


    protected   override void OnPageDestroy()
    {

    }


    protected override void Tick(float deltaTime)
    {
		// Example: at 60 frames a second each deltaTime is about 0.0167, so about 30 frames pass
		// before the 0.5 second poll runs.
		mCheckTimePass += deltaTime;
		if( mCheckTimePass >= 0.5f){
			float time = mCountDown.GetTime();
			// Once the countdown has reached zero, polling stops, and it stays at zero until
			// UpdateRaidState sets a new time.
			if( time <= 0){
				
			}else{
				float newTime = RaidManager.Instance().GetRemainTime();
				mCountDown.SetTime(newTime);
			}
			 
			// The counter is reset to zero rather than reduced by 0.5, so any overshoot is
			// dropped: 0.51 becomes 0, not 0.01.
			mCheckTimePass = 0;
		}
    }
	
	/// <summary>
	/// Seconds gathered since the last remaining-time poll in Tick.
	/// </summary>
	private float mCheckTimePass ;

    /// <summary>
    /// Looks up the raid car in the craft data and shows its display name. If no data exists for
    /// that id, the label is cleared.
    /// </summary>
    public virtual void ReFlashCarName()
    {
        uint carId = (uint)RaidManager.Instance().GetCarId();
        CraftData data = CraftDataManager.Instance().GetData((int)carId);
        if (data == null)
            mCarNameTxt.SetText(string.Empty);
        else
            mCarNameTxt.SetText(data.GetDisplayName());
    }

    /// <summary>
    /// Sets the map image from the level data and the map name from the raid kind's career entry.
    /// When either lookup gives null, that part keeps what it showed before.
    /// </summary>
    public virtual void ReFlashMap()
    {
        int mapId = RaidManager.Instance().GetMapId();

        LevelData levelData = LevelDataManager.Instance().GetData(mapId);
        if (levelData != null)
        {
            mMap.SetTexture(levelData.GetDefaultMapTexture());
        }

        int kindId = RaidManager.Instance().GetKindId();
        CareerData careerData = QuickMatchManager.Instance().GetCareer(kindId);
        if (careerData != null)
        {
            CareerChildData childData = careerData.GetCareerChildData(mapId);
            if (childData != null)
            {
                // The first two characters of the stored map name are cut off before it is shown.
                mMapName.SetText(childData.mMapName.Substring(2));
            }
        }
    }

    public virtual void ReFlashCountDown(float time)
    {
        mCountDown.SetTime(time);
    }

    /// <summary>
    /// Always returns false. Only the two buttons below have an action; any other control is
    /// ignored.
    /// </summary>
    bool DoButtonAction(UiControl button)
    {

        if (button == mGoOnBtn)
        {
            GoToReady();
        }
        else if (button == mCarBtn)
        {
            CheckCar();
        }
        return false;
    }

    /// <summary>
    /// Four outcomes. No raid car gives a toast. An owned car that is already selected gives a
    /// plain warning. An owned car that is not selected offers to select it through OnSetupCar. A
    /// car that is not owned offers to buy it through OnBuyCar.
    /// </summary>
    void CheckCar()
    {
        CallSysDialog dlg = null;
        uint carId = (uint)RaidManager.Instance().GetCarId();
        // An id of zero or below counts as no raid car.
        if ((int)carId > 0)
        {
            CraftData data = CraftDataManager.Instance().GetData((int)carId);
            if (GarageManager.Instance().IsBuyCar((int)carId))
            {   
                if (carId == (uint)GarageManager.Instance().GetSelectedCarId())
                {
                    dlg = new CallSysDialog();
                    dlg.mTitle = GameMessageManager.Instance().GetString(GameMessage.MSG_TIP_TIP);
                    dlg.mText = StringEx.ComposeString(GameMessageManager.Instance().GetString(
                        GameMessage.MSG_CF_ALREADY_SEL), data.mDisplayName);
                    dlg.mOKText = GameMessageManager.Instance().GetString(GameMessage.MSG_OK);
                    SystemCaller.Instance().CreateWarningDialog(dlg);
                }
                else
                {
                    dlg = new CallSysDialog();
                    dlg.mTitle = GameMessageManager.Instance().GetString(GameMessage.MSG_TIP_TIP);
                    dlg.mOKText = GameMessageManager.Instance().GetString(GameMessage.MSG_SE_SENDSET);
                    dlg.mText = StringEx.ComposeString(GameMessageManager.Instance().GetString(GameMessage.MSG_CF_SET), data.mDisplayName);
                    dlg.mCancelText = GameMessageManager.Instance().GetString(GameMessage.MSG_CANCEL);
                    dlg.mOKCallBack = OnSetupCar;
                    SystemCaller.Instance().CreateSysDialog(dlg);
                }
            }
            else
            {
                dlg = new CallSysDialog();
                dlg.mTitle = GameMessageManager.Instance().GetString(GameMessage.MSG_TIP_TIP);
                dlg.mOKText = GameMessageManager.Instance().GetString(GameMessage.MSG_OK);
                dlg.mText = StringEx.ComposeString(GameMessageManager.Instance().GetString(GameMessage.MSG_BUY_CAR), data.mDisplayName);
                dlg.mCancelText = GameMessageManager.Instance().GetString(GameMessage.MSG_CANCEL);
                dlg.mOKCallBack = OnBuyCar;
                SystemCaller.Instance().CreateSysDialog(dlg);
            }
        }
        else
        {
            SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(GameMessage.MSG_CF_THIS_FUNC));
        }
    }

    /// <summary>
    /// Opens the car shop as the page after this one and points it at the raid car. When no shop
    /// page is found nothing happens, and true is returned either way.
    /// </summary>
    bool OnBuyCar(object obj)
    {
        UipCarShop page = (UipCarShop)UiManager.Instance().GetNextPage(typeof(UipRaid), "UipCarShop");
        if (page)
        {
            UiManager.Instance().ShowNextPage(typeof(UipRaid), typeof(UipCarShop));
            page.ShowCar(RaidManager.Instance().GetCarId());
        }

        return true;
    }

    /// <summary>
    /// Makes the raid car the garage's selected car, then confirms with a toast.
    /// </summary>
    bool OnSetupCar(object obj)
    {
        GarageManager.Instance().SetSelectedCarId(RaidManager.Instance().GetCarId());
        SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(GameMessage.MSG_CF_PREPARE));
        return true;
    }

    /// <summary>
    /// Race preparation is refused once the countdown reaches zero, and also when no map is set.
    /// Only then is the challenge data passed on.
    /// </summary>
    void GoToReady()
    {
        int mapId = RaidManager.Instance().GetMapId();
        int kindId = RaidManager.Instance().GetKindId();
        CallSysDialog dlg = null;
        // The ended-raid check runs before the map check, so an ended raid reports that it is over
        // even when no map is set.
        if (mCountDown.GetTime() <= 0)
        {
			dlg = new CallSysDialog();
            dlg.mTitle = GameMessageManager.Instance().GetString(GameMessage.MSG_TIP_TIP);
            dlg.mText = GameMessageManager.Instance().GetString(GameMessage.MSG_EX_END_AGAIN);
            dlg.mOKText = GameMessageManager.Instance().GetString(GameMessage.MSG_OK);
            SystemCaller.Instance().CreateWarningDialog(dlg);
            return;
        }
        if (mapId == 0)
        {
            dlg = new CallSysDialog();
            dlg.mTitle = GameMessageManager.Instance().GetString(GameMessage.MSG_TIP_TIP);
            dlg.mText = GameMessageManager.Instance().GetString(GameMessage.MSG_CF_THIS_FUNC);
            dlg.mOKText = GameMessageManager.Instance().GetString(GameMessage.MSG_OK);
            SystemCaller.Instance().CreateWarningDialog(dlg);
            return;
        }

        ChanllengeData data = GoldModeManager.Instance().GoldChanllengeForPage(kindId, mapId);
        UipRaceReady page = (UipRaceReady)UiManager.Instance().GetNextPage(typeof(UipRaid), "UipRaceReady");
        if (page)
        {
            // The challenge data is handed to RaceReadyManager before the page is shown, and only
            // when the race-ready page exists.
            RaceReadyManager.Instance().SetChanllengeData(data);
            UiManager.Instance().ShowNextPage(typeof(UipRaid), typeof(UipRaceReady));
        }
    }

    /// <summary>
    /// Empty: button actions fire on release, through OnButtonUp.
    /// </summary>
    public   override void OnButtonClick(UiButton button, int type)
    {
    }

    public   override void OnButtonUp(UiButton button, int type)
    {
            // Only the click event flag triggers an action; other release types do nothing.
            if (type == UiEventDef.BUTTON_EVENTFLAG_CLICK)
                DoButtonAction(button);
    }


    public virtual void OnTutorialAction(int step)
    {
        if (PlayerInfoManager.Instance().GetIsFirstInGame())
        {
            
            
        }
    }

    public virtual void OnChangeProperty(int propType, int count)
    {
        
    }
    public virtual void OnChangeWallet(int curValue)
    {
    }

    public virtual void OnChangeGem(int curValue)
    {
    }


    public virtual void OnExchangeGoldSuccess(int curValue)
    {
    }

    public virtual void OnExchangeGoldFail()
    {
    }

    /// <summary>
    /// OK and NEW_OPEN both take the remaining time from the reply. NOT_OPEN forces the countdown
    /// to zero, which stops the polling in Tick and makes GoToReady refuse. Map and car name are
    /// refreshed in all three cases, and any other code leaves the page as it was.
    /// </summary>
    public virtual void UpdateRaidState(G2C_GetRaidInfo info, uint msgCode)
    {
        switch (msgCode)
        {
            case (uint)G2C_GetRaidInfo.RaidInfo.OK:
                {
                    ReFlashCountDown((float)info.GetRaidRemainTime());
                    ReFlashMap();
                    ReFlashCarName();
                }
                break;
            case (uint)G2C_GetRaidInfo.RaidInfo.NOT_OPEN:
                {
                    ReFlashCountDown((float)0);
                    ReFlashMap();
                    ReFlashCarName();
                }
                break;
            case (uint)G2C_GetRaidInfo.RaidInfo.NEW_OPEN:
                {
                    ReFlashCountDown((float)info.GetRaidRemainTime());
                    ReFlashMap();
                    ReFlashCarName();
                }
                break;
        }
    }

    public   virtual void OnCountDownFinished()
    {
    }
}
