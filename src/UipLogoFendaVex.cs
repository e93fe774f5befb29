/*
 * A logo splash page. Once shown, it runs a sequence on the logo box that waits mShowTime seconds
 * (1.2 by default) and then calls back to send the game to the main menu.
 */
using UnityEngine;
using System;

[Serializable]
public class UipLogoFendaVex : UiPage
{
    public UiBox mLogo;
    public float mShowTime;
    public float mFadeTime;

    public UipLogoFendaVex()
    {
        mShowTime = 1.2f;
        mFadeTime = 0.5f;
    }

    protected override void CreateChild()
    {
        AddControl(mLogo);
    }

    protected override void OnShow()
    {
        UiFiniteTimeAction delayShow = UiDelayTime.Create(mShowTime);

        UiCallFunc callFunc = UiCallFunc.Create( this );
        // The callback is a bound method of this page, so it runs as part of the logo's action
        // sequence after the delay.
        callFunc.mCallFunc = AfterShowAnim;

        mLogo.RunUiAction( UiSequence.Create( delayShow, callFunc ) );
    }

    void AfterShowAnim()
    {
        GameCtrlManager.Instance().BackToMainMenu();
    }
}
