/*
 * Confirmation dialog for a gem purchase. SetupDialog stores the CallSysDialog, shows its text and
 * opens the dialog modally. OK converts the stored mObject to an int, passes it to
 * WalletManager.PurchaseOrderGem and then calls the OK callback with the same object, while Cancel
 * only calls the cancel callback. After any handled click the stored request is cleared, so a
 * second click before the next SetupDialog only triggers the hide animation.
 */
using System;

[Serializable]
public class UipPurchaseConfirm : UiDialogValteLin
{
    public UiBox mBg;
    public UiLabel mContext;
    public UiLabel mTitle;
    public UiButton mCancel;
    public UiBoxButton mOK;
    /// <summary>
    /// The pending request; it is set by SetupDialog and reset to null at the end of every
    /// DoButtonAction.
    /// </summary>
    private CallSysDialog mCSD;
    
    protected override void CreateChild()
    {
        AddControl(mBg);
        AddControl(mTitle);
        AddControl(mContext);
        AddControl(mCancel);
        AddControl(mOK);
    }

    public virtual void SetupDialog(CallSysDialog call)
    {
        // A null call returns early, keeps any earlier mCSD and does not open the dialog.
        if (call == null)
            return;
        mCSD = call;
        mContext.SetText(mCSD.mText);
        ShowModal();
    }

    protected override void OnShow()
    {
        UiPageAnimationManager.AnimInfo animInfo = null;
        animInfo = Singleton<UiPageAnimationManager>.Instance().AnimPageFadeIn(this, "Show", UiPageAnimationManager.EaseType.linear);
        animInfo.mDependsTime = false;
        animInfo = Singleton<UiPageAnimationManager>.Instance().AnimScalePopup(
            this, 
            "Show", 
            UiPageAnimationManager.EaseType.easeInQuad, 
            UiPageAnimationManager.EaseType.easeOutQuad, 
            80, 
            60, 
            30, 
            30, 
            0.2f, 
            0.2f);
        animInfo.mDependsTime = false;
    }

    public override void OnButtonClick(UiButton button, int type)
    {
        if (type == (int)UiButton.CLICK_TYPE.CLICK)
            DoButtonAction(button);
    }

    /// <summary>
    /// mCSD is cleared after every click, even one on neither button; OnButtonClick ignores the
    /// returned value.
    /// </summary>
    bool DoButtonAction(UiControl button)
    {
        if (button == mCancel)
        {
            DoCancelButton();
            BeginHide();
        }
        else if (button == mOK)
        {
            DoOKButton();
            BeginHide();
        }
        mCSD = null;
        return true;
    }

    void DoOKButton()
    {
        // A click on OK after mCSD was cleared does nothing here, and DoButtonAction still starts
        // the hide.
        if (mCSD != null)
        {
            // Convert.ToInt32 turns a null mObject into 0, turns a string like "120" into 120 and
            // throws on text that is not numeric, in which case the OK callback below is skipped.
            WalletManager.Instance().PurchaseOrderGem(Convert.ToInt32(mCSD.mObject));
            if (mCSD.mOKCallBack != null)
                mCSD.mOKCallBack(mCSD.mObject);
            // DoButtonAction also calls BeginHide after this method returns, so for OK the hide
            // animations are requested twice.
            BeginHide();
        }
    }

    void DoCancelButton()
    {
        // Cancel runs its callback only when both the request and its cancel callback are set; no
        // purchase is made.
        if (mCSD != null && mCSD.mCancelCallBack != null)
            mCSD.mCancelCallBack(mCSD.mObject);
    }

    public override void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
    {
        // Hide runs only when the "Hide" animation ends, and alpha is restored so the next show
        // starts opaque.
        if (animInfo.mAnimName == "Hide")
        {
            Hide();
            SetAlpha(1.0f);
        }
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
