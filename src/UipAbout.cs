/*
 * An about page that fills in a code string, a version-and-platform line and a device id each time
 * it is shown, and swings two decorative boxes back and forth forever. The back button pops back
 * to the previous page through the UI manager and hides this one. FadePageOut starts a "Goto"
 * fade. It also brings the system page up just behind this page if that page is hidden. When the
 * fade ends, AnimCallBack hides the page and puts its alpha back to full.
 */
using UnityEngine;
using System;


[Serializable]
public class UipAbout : UiPage
{
    public UiBox mDecorate1;
    public UiBox mDecorate2;

    /// <summary>
    /// Swing angle for the first decoration; OnShow rotates to this value and then to its negation,
    /// so -35 swings the box between -35 and 35 degrees.
    /// </summary>
    public float mDecorateRotate = -35;
    /// <summary>
    /// Seconds for each half of the swing, so one full cycle takes twice this value.
    /// </summary>
    public float mDecRotateTime = 3;

    public float mDecorateRotate2 = -15;
    public float mDecRotateTime2 = 3;

    public UiLabel mText;
    public UiLabel mSpCode;

    public UiBox mTitle;
    public UiBox mDecoration;
    public UiBoxButton mBack;
    public UiLabel mSPIDLbl;
    public UiLabel mIdentifyLbl;

    protected override void CreateChild()
    {
        AddControl(mDecorate1);
        AddControl(mDecorate2);
        AddControl(mDecoration);
        AddControl(mTitle);
        AddControl(mText);
        AddControl(mSpCode);
        AddControl(mSPIDLbl);
        AddControl(mIdentifyLbl);
        AddControl(mBack);
    }

    bool DoButtonAction(UiControl button)
    {
        if (button == mBack)
        {
            UiManager.Instance().PopPrePage();
            this.Hide();
        }
        return true;
    }

    protected override void OnShow()
    {
        mSpCode.SetText(CheatManager.Instance().GetSMString());

        // One cycle is a bounce-eased rotate to mDecorateRotate followed by a plain rotate to the
        // opposite angle; with defaults that is 3 s each way, 6 s per loop.
        UiAction action = UiSequence.Create
        (
            UiEaseBounceIn.Create(UiRotateTo.Create(mDecRotateTime, mDecorateRotate)),
            UiRotateTo.Create(mDecRotateTime, (-mDecorateRotate))
        );

        mDecorate1.RunUiAction(UiRepeatForever.Create(action));

        UiAction action2 = UiSequence.Create
       (
            UiEaseBounceIn.Create(UiRotateTo.Create(mDecRotateTime2, mDecorateRotate2)),
            UiRotateTo.Create(mDecRotateTime2, (-mDecorateRotate2))
       );

        mDecorate2.RunUiAction(UiRepeatForever.Create(action2));

        mSPIDLbl.SetText(VersionManager.Instance().GetVersionString() + ":" + VersionManager.Instance().GetPlatformId());
        mIdentifyLbl.SetText(SysInfo.GetDeviceId());
    }

    public override void OnButtonClick(UiButton button, int type)
    {
        // Only click type 0 is acted on; any other type is ignored.
        if (type == 0)
        {
            DoButtonAction(button);
        }
    }   

    public override void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
    {
        if (animInfo.mAnimName == "Goto")
        {
            Hide();
            // The fade leaves the page transparent, so alpha is reset to keep the next Show fully
            // opaque.
            SetAlpha(1.0f);
        }
    }

    void FadePageOut()
    {
        UiPageAnimationManager.Instance().AnimPageFadeOut(this, "Goto", UiPageAnimationManager.EaseType.easeOutQuad);

        UiPage page = UiManager.Instance().GetUiPage(typeof(UipSystem));

        // The system page is touched only if it exists and is hidden, so an already visible one
        // keeps its z-order.
        if (page && !page.IsVisible())
        {
            page.Show();
            // One below this page's z-order, so the system page sits behind the page that is
            // fading out.
            page.SetZOrder(GetZOrder() - 1);
        }
    }

}
