/*
 * Shows a modal dialog whose title, body text and sub-heading come from a CallSysDialog, and plays
 * a fade-in plus scale popup when it is shown. Clicks count only when they are of the plain CLICK
 * type. The cancel button starts the hide animation, and any other button goes through
 * PurchasePrivilege, which also ends by starting it. The page is hidden only after the animation
 * manager reports the finished "Hide" animation through AnimCallBack, which also restores full
 * alpha so the faded page is opaque again.
 */
using System;

[Serializable]
public class UipPrivilege : UiDialogValteLin
{
    public UiBox mBg;
    public UiLabel mTitle;
    public UiLabel mContentTitle;
    public UiLabel mContext;
    public UiBox mLine;
    public UiBox mLine2;
    public UiBoxButton mBtnOK;
    public UiButton mBtnCancel;
    public UnityEngine.Texture2D mOKTexture;
    public UnityEngine.Texture2D mPurchaseTexture;

    protected override void CreateChild()
    {
        // Registers each serialized child with the dialog, from background and divider lines
        // through labels to the two buttons; a control left out here is not added to the dialog.
        AddControl(mBg);
        AddControl(mLine);
        AddControl(mLine2);
        AddControl(mTitle);
        AddControl(mContentTitle);
        AddControl(mContext);
        AddControl(mBtnCancel);
        AddControl(mBtnOK);
    }

    public virtual void SetupDialog(CallSysDialog csd)
    {
        // A null csd leaves the labels as they were and does not open the dialog; otherwise all
        // three labels are filled before ShowModal is called.
        if (csd == null)
            return;
        mTitle.SetText(csd.mTitle);
        mContext.SetText(csd.mText);
        mContentTitle.SetText(csd.mExText);
        if (WalletManager.Instance().CanFristPurchase())
            mBtnOK.mBox.SetTexture(mOKTexture);
        else
            mBtnOK.mBox.SetTexture(mOKTexture);
        ShowModal();
    }

    protected override void OnShow()
    {
        UiPageAnimationManager.AnimInfo animInfo = null;
        // The AnimInfo returned by the fade-in is overwritten right away, so only the scale
        // popup's info gets mDependsTime cleared below.
        animInfo = Singleton<UiPageAnimationManager>.Instance().AnimPageFadeIn(this, "Show", UiPageAnimationManager.EaseType.linear);
        animInfo = Singleton<UiPageAnimationManager>.Instance().AnimScalePopup(
            this,
            "Show",
            UiPageAnimationManager.EaseType.easeInQuad,
            UiPageAnimationManager.EaseType.easeOutQuad,
            30,
            30,
            80,
            60,
            0.2f,
            0.2f);
        animInfo.mDependsTime = false;
    }

    public override void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
    {
        // Only the end of "Hide" is handled, and the end of "Show" is ignored; resetting alpha to
        // 1.0 undoes the fade-out so the next show does not start transparent.
        if (animInfo.mAnimName == "Hide")
        {
            Hide();
            SetAlpha(1.0f);
        }
    }

    public override void OnButtonClick(UiButton button, int type)
    {
        if (type == (int)UiButton.CLICK_TYPE.CLICK)
            DoButtonAction(button);
    }

    void DoButtonAction(UiButton button)
    {
        // Every click that is not on mBtnCancel is treated as a purchase, mBtnOK included.
        if (button == mBtnCancel)
        {
            BeginHide();
            return;
        }
        PurchasePrivilege();
    }

    void PurchasePrivilege()
    {
        if (WalletManager.Instance().CanFristPurchase())
        {
        }

        BeginHide();
    }

    void BeginHide()
    {
        UiPageAnimationManager.AnimInfo animInfo = null;
        animInfo = Singleton<UiPageAnimationManager>.Instance().AnimPageFadeOut(this, "Hide", UiPageAnimationManager.EaseType.linear);
        animInfo.mDependsTime = false;
        animInfo = Singleton<UiPageAnimationManager>.Instance().AnimScalePopup(
            this,
            "Hide",
            UiPageAnimationManager.EaseType.easeInQuad,
            UiPageAnimationManager.EaseType.easeOutQuad,
            30,
            30,
            80,
            60,
            0.2f,
            0.2f);
        animInfo.mDependsTime = false;
    }
}
