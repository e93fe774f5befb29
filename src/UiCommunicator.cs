/*
 * Unity component that receives string messages from the Android side and routes them to game
 * managers. Awake keeps the first instance alive across scene loads and destroys later copies.
 * Dialog results go to SystemCaller, billing, device and package data go to their managers, and
 * pause, resume and back-key events drive PauseManager and the exit dialogs. Quitting ends in
 * LastSave, which saves state before killing the process.
 */
using System;
using UnityEngine;
using System.Collections;

[System.Serializable]
public class UiCommunicator : MonoBehaviour {
    [System.NonSerialized]
    static UiCommunicator mInstance;
    private GameObject mInstanceGameObject = null;

    [System.NonSerialized]
    public static bool mWantExit = false;

    /// <summary>
    /// Starts true, so the back key outside a match asks the native side to exit instead of opening
    /// the in-game quit dialog.
    /// </summary>
    [System.NonSerialized]
    static bool mSDKExitProcess = true;

    public static UiCommunicator Instance()
    {
        if (!mInstance)
        {
            mInstance = new UiCommunicator();
        }
        return mInstance;
    }

    public static bool IsLoadInstance()
    {
        // Unity's object truth test is false for a destroyed component as well as for null.
        return mInstance ? true : false;
    }

    public void Awake()
    {
        if (IsLoadInstance())
        {
            enabled = false;
        
            // A second copy is removed at once together with its whole GameObject, so only the
            // first receiver handles messages.
            DestroyImmediate(gameObject, true);
        } 
        else
        {
            mInstance = this;
            DontDestroyOnLoad(this);
        }
    }
	
    public void ShareWXBack()
    {
        ShareManager.Instance().FinishShareToWX();
    }

    public void AndroidCancelBack()
    {
        SystemCaller.Instance().OnCancelButtonCallBack();
    }

    public void AndroidOKBack()
    {
        SystemCaller.Instance().OnOKButtonCallBack();
    }

    public void AndroidSingleChoiceBack(string choice)
    {
        SystemCaller.Instance().OnSingleChoiceCallBack(choice);
    }

    public void AndroidEditBack(string str)
    {
        SystemCaller.Instance().OnEditChangeCallBack(str);
    }

    public void OnBillingFinish(string str)
    {
        PurchaseManager.Instance().ProcessBill(str);
    }

    public void SetIMSICode(string str)
    {
        PlayerRankerManager.Instance().SetIMSICode(str);
    }

    public void SetDeviceId(string str)
    {
        SysInfo.SetDeviceId(str);
    }

    public void SetPackageName(string str)
    {
        VersionManager.Instance().SetPackageName(str);
        // The package name is stored and then also used as the input for the signature lookup.
        SystemCaller.Instance().GetSignature(str);
	}

    public void OnSystemKeyPress(string code)
    {
		
        // Only BACK is handled, and it is ignored in tutorial mode and while mWantExit is set.
        if (code == "BACK")
        {
			CallSysDialog callSD = null;
			if(EGameCtrlMode.Tutorial == Singleton<GameCtrlManager>.Instance().GetCurMode() || mWantExit){
				return;
			}
			
            // In a match that allows backing out, the game pauses and a pause dialog opens whose
            // OK aborts the match.
            if (Singleton<GameCtrlManager>.Instance().GetCurMode() != EGameCtrlMode.NotPlaying && Singleton<GameCtrlManager>.Instance().IsCanBack())
            {
                Singleton<PauseManager>.Instance().Pause();

                callSD = new CallSysDialog();
                callSD.mTitle = GameMessageManager.Instance().GetString(1001);
                callSD.mOKText = GameMessageManager.Instance().GetString(1001);
                callSD.mText = GameMessageManager.Instance().GetString(1002);
                callSD.mCancelText = GameMessageManager.Instance().GetString(1003);
                callSD.mOKCallBack = OnPauseGameOKBack;
                callSD.mCancelCallBack = OnPauseGameCancelBack;
                SystemCaller.Instance().CreateSysDialog(callSD);
            }
            else if (Singleton<GameCtrlManager>.Instance().IsCanBack())
            {
                Singleton<PauseManager>.Instance().Pause();

				// Outside a match the game pauses, and either the native exit flow runs or a quit
				// dialog opens, depending on mSDKExitProcess.
				if(mSDKExitProcess){
					SystemCaller.Instance().CallExitApplication();
				}
				else{					
					callSD = new CallSysDialog();
					callSD.mTitle = GameMessageManager.Instance().GetString(1000);
					callSD.mOKText = GameMessageManager.Instance().GetString(1004);
					callSD.mText = GameMessageManager.Instance().GetString(1005);
					callSD.mCancelText = GameMessageManager.Instance().GetString(1006);
					callSD.mOKCallBack = OnPauseQuitGameOKBack;
					callSD.mCancelCallBack = OnPauseQuitGameCancelBack;
					SystemCaller.Instance().CreateSysDialog(callSD);					
				}
            }
        }
    }

    public void SDKInitFailed()
    {
        // The purchase page is hidden only while no match is being played.
        if (EGameCtrlMode.NotPlaying == Singleton<GameCtrlManager>.Instance().GetCurMode())
        {
            UiPage uiPurchase = Singleton<UiManager>.Instance().GetUiPage(typeof(UipPurchase));
            if (uiPurchase && uiPurchase.IsVisible())
            {
                uiPurchase.Hide();
            }
        }
    }

    public void OnProcessPause()
    {
        // Pausing is skipped in tutorial mode or when backing out is not allowed, but the UI
        // manager is told of the pause every time.
        if (Singleton<GameCtrlManager>.Instance().GetCurMode() != EGameCtrlMode.Tutorial &&
            Singleton<GameCtrlManager>.Instance().IsCanBack())
        {
            Singleton<PauseManager>.Instance().Pause();
        }

        Singleton<UiManager>.Instance().OnProcessPause();
    }

    public void OnProcessResume()
    {
        // Resume runs every time, also when OnProcessPause did not pause.
        Singleton<PauseManager>.Instance().Resume();
        ScreenHelper.SetResolution();
        Singleton<UiManager>.Instance().OnProcessResume();
        SystemCaller.Instance().onResume();
    }

    private bool OnPauseQuitGameOKBack(System.Object obj)
    {
		Singleton<CheckInManager>.Instance().CheckLeaveGame();		
        return true;
    }

    public void RealFinish(String str)
    {
        // "1" runs the final save and quit; any other string resumes the game.
        if(str=="1")
        {
            LastQuit();
        }else{
           OnPauseQuitGameCancelBack(null);
        }
    }

    public void LastQuit()
    {
        StartCoroutine(LastSave());
    }

    public IEnumerator LastSave()
    {
        // Saving, time tracking, network shutdown and cleanup all come before the process is
        // killed.
        PlayerSettingsManager.Instance().Save();
        PlayerInfoManager.Instance().UpdateTotalTime();  
		Singleton<NetworkManager>.Instance().OnApplicationQuit();     
        HotBloodRacing.Instance().ClearupOnQuit();
        SystemCaller.Instance().quitGame();
		System.Diagnostics.Process.GetCurrentProcess().Kill();
		
        Application.Quit();
        yield break;
    }

    private bool OnPauseQuitGameCancelBack(System.Object obj)
    {
        Singleton<PauseManager>.Instance().Resume();
        return true;
    }

    private bool OnPauseGameOKBack(System.Object obj)
    {
		Singleton<PauseManager>.Instance().Resume();
		// Restores normal time scale and clears car effects before the match is aborted.
		Time.timeScale = 1;		
		CarEffectManager.Instance().Clear();
        Singleton<GameCtrlManager>.Instance().AbortMatch();  
		return true;
    }

    private bool OnPauseGameCancelBack(System.Object obj)
    {
        return true;
    }
}
