/*
 * A help page with a title, a text label and two decorative boxes that swing back and forth
 * forever while it is shown. The back button pops to the previous page and hides this one. A
 * "Goto" fade-out hides the page when its animation ends and restores full alpha. It also shows
 * the system page one step behind this page if that page was hidden.
 */
using UnityEngine;
using System;

/// <summary>
/// 帮助
/// </summary>

[Serializable]
public class UipHelp : UiPage
{
	#region texture
    public UiBox mDecorate1;
    public UiBox mDecorate2;

    /// <summary>
    /// Swing angle for the first decoration; the loop rotates to this value and then to its
    /// negation.
    /// </summary>
    public float mDecorateRotate = -35;
    public float mDecRotateTime = 3;

    public float mDecorateRotate2 = -15;
    public float mDecRotateTime2 = 3;
    #endregion

    public UiBox mDecoration;
    public UiLabel mText;
    public UiBox mTitle;
    public UiBoxButton mBack;

    protected override void CreateChild()
    {
        AddControl(mDecorate1);
        AddControl(mDecorate2);
        AddControl(mDecoration);
        AddControl(mTitle);
        AddControl(mText);
        AddControl(mBack);
    }

    protected override void OnShow()
    {
		#region animation
        // Bounce-eased rotate to mDecorateRotate, then a plain rotate to -mDecorateRotate; with
        // defaults the box swings between -35 and 35 degrees, 3 s each way.
        UiAction action = UiSequence.Create
        (
            UiEaseBounceIn.Create(UiRotateTo.Create(mDecRotateTime, mDecorateRotate)),
            UiRotateTo.Create(mDecRotateTime, -mDecorateRotate)
        );

        mDecorate1.RunUiAction(UiRepeatForever.Create(action));

        // Same pattern for the second box, swinging between -15 and 15 degrees with the defaults.
        UiAction action2 = UiSequence.Create
        (
            UiEaseBounceIn.Create(UiRotateTo.Create(mDecRotateTime2, mDecorateRotate2)),
            UiRotateTo.Create(mDecRotateTime2, (-mDecorateRotate2))
        );

        mDecorate2.RunUiAction(UiRepeatForever.Create(action2));
		#endregion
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

    public override void OnButtonClick(UiButton button, int type)
    {
        // Clicks of any type other than 0 are ignored.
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
            // Alpha is restored after hiding because the fade left it at zero.
            SetAlpha(1.0f);
        }
    }

    void FadePageOut()
    {
        UiPageAnimationManager.Instance().AnimPageFadeOut(this, "Goto", UiPageAnimationManager.EaseType.easeOutQuad);

        UiPage page = UiManager.Instance().GetUiPage(typeof(UipSystem));

        if (page && !page.IsVisible())
        {
            page.Show();
            // Placing the system page one z-step below keeps it behind this page while the fade
            // plays.
            page.SetZOrder(GetZOrder() - 1);
        }
    }
}
