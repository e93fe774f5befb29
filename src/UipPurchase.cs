/*
 * A purchase wait dialog. While mPlay is true, Tick adds time. After mTotalWaitTime seconds (5 by
 * default) it hands off to PurchaseManager to process the bill result, once. OnShow hides the
 * reminder label and sets the modal backdrop alpha. DelayHide swaps the progress label for the
 * reminder.
 */
using UnityEngine;
using System;

[Serializable]
public class UipPurchase : UiDialogValteLin
{
    public UiLabel mRemind;
    public UiBox mBox;
    public UiLabel mProcessLabel;
    public UiBox mLoading;

    public float mTotalWaitTime;
    private float mTimePass;
    private bool mPlay;

    public UipPurchase()
    {
        mTotalWaitTime = 5.0f;
    }
    protected override void CreateChild()
    {
        AddControl(mBox);
        AddControl(mLoading);
        AddControl(mRemind);
        AddControl(mProcessLabel);
    }

    protected override void Tick(float deltaTime)
    {
        if (mPlay)
        {
            mTimePass += Time.fixedDeltaTime;
            if (mTimePass >= mTotalWaitTime)
            {
                // Cleared before the manager call so the bill result is processed a single time
                // per run.
                mPlay = false;
                PurchaseManager.Instance().Process_BillResult();
            }
        }
    }

    protected override void OnShow()
    {
        mRemind.Hide();

        // The modal backdrop is drawn at 0.3 alpha behind the dialog.
        SetModalAlpha(0.3f);
    }

    public virtual void DelayHide()
    {
        mProcessLabel.Hide();
        mRemind.Show();
    }
}
