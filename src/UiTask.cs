/*
 * Shows one task card: name, description, up to three stars, finished/total text, reward icon and
 * amount, an accept button and an accepted flag. The control's user data holds the task ID.
 * RefreshUI looks the task and its config up through TaskManager and pushes them into the child
 * widgets, doing nothing if either lookup fails. Pressing accept on a finished task reports
 * acceptance, moves the user data to the next task ID when one exists, and refreshes. The copy
 * constructor gives the copy its own child widgets but shares the textures.
 */
using UnityEngine;

[System.Serializable]
public class UiTask : UiControl
{
    private readonly int STAR_MAX = 3;

    public UiBox mBg;
    public UiBox[] mStar = new UiBox[3];
    public UiLabel mName;
    public UiLabel mContentText;
    public UiProcessBar mProgress;
    public UiLabel mTaskStateLbl;
    public UiLabel mRewardLbl;
    public UiBox mRewardBg;
    public UiButton mAcceptBtn;
    public UiBox mAcceptedFlag;
    public Texture2D mNormalTaskTex;
    public Texture2D mSpecialTaskTex;
    public Texture2D mAcptEnableBtnTex;
    public Texture2D mAcptDisableBtnTex;
    public Texture2D mDiamondTex;
    public Texture2D mGoldCoinTex;

    protected int mFinishCnt;
    protected int mTotalCnt;

    public UiTask() {
        
    }

    public UiTask(UiTask other)
        : base(other)
    {
        mBg = new UiBox(other.mBg);
        mName = new UiLabel(other.mName);
        mContentText = new UiLabel(other.mContentText);
        mProgress = new UiProcessBar(other.mProgress);
        mTaskStateLbl = new UiLabel(other.mTaskStateLbl);
        mRewardLbl = new UiLabel(other.mRewardLbl);
        mRewardBg = new UiBox(other.mRewardBg);
        mAcceptBtn = new UiButton(other.mAcceptBtn);
        mAcceptedFlag = new UiBox(other.mAcceptedFlag);

        // Copies only as many stars as both arrays hold, so any extra slots in mStar stay null.
        int cnt = Mathf.Min(mStar.Length, other.mStar.Length);
        for (int ix = 0; ix < cnt; ix++)
        {
            mStar[ix] = new UiBox(other.mStar[ix]);
        }

        this.mNormalTaskTex = other.mNormalTaskTex;
        this.mSpecialTaskTex = other.mSpecialTaskTex;
        this.mAcptEnableBtnTex = other.mAcptEnableBtnTex;
        this.mAcptDisableBtnTex = other.mAcptDisableBtnTex;
        this.mDiamondTex = other.mDiamondTex;
        this.mGoldCoinTex = other.mGoldCoinTex;
    }

    public override void CreateChild()
    {
        AddChild(mBg);
        AddChild(mStar);
        AddChild(mName);
        AddChild(mContentText);
        AddChild(mProgress);
        AddChild(mTaskStateLbl);
        AddChild(mRewardLbl);
        AddChild(mRewardBg);
        AddChild(mAcceptBtn);
        AddChild(mAcceptedFlag);
    }

    public override void SetName(string name)
    {
        mName.SetText(name);
    }

    public virtual void SetContent(string content)
    {
        mContentText.SetText(content);
    }

    public virtual void SetStar(uint starCnt)
    {
        // Clamps to the array size. For example, starCnt 5 with three stars shows all three, and 0
        // hides them all.
        if (starCnt > mStar.Length)
            starCnt = (uint)mStar.Length;

        for (int ix = 0; ix < mStar.Length; ix++)
        {
            mStar[ix].SetVisible(ix < starCnt);
        }
    }

    public virtual void SetFinished(uint finish)
    {
        mFinishCnt = (int)finish;
        // The label shows both counts, so SetFinished and SetTotal each rebuild it from the two
        // stored fields. For example, 2 and 5 give "2 / 5".
        mTaskStateLbl.SetText(mFinishCnt + " / " + mTotalCnt);
    }

    public virtual void SetTotal(uint total)
    {
        mTotalCnt = (int)total;
        mTaskStateLbl.SetText(mFinishCnt + " / " + mTotalCnt);
    }

    public virtual void SetReward(ECurrencyType rewardType, uint reward)
    {
        // Any currency other than gold coin gets the diamond icon.
        if (rewardType == ECurrencyType.CT_GoldCoin)
            mRewardBg.SetTexture(mGoldCoinTex);
        else
            mRewardBg.SetTexture(mDiamondTex);

        mRewardLbl.SetText(reward.ToString());
    }

    public virtual void SetCanAccept(bool canAcpt)
    {
        mAcceptBtn.Enable(canAcpt);
    }

    public virtual void SetAcceptedFlag(bool isAcpted)
    {
        mAcceptedFlag.SetVisible(isAcpted);

        // Only the button's disabled-state texture follows the flag, and it is chosen by whether
        // the task was already accepted.
        if (isAcpted)
            mAcceptBtn.SetTextureDisable(mAcptDisableBtnTex);
        else
            mAcceptBtn.SetTextureDisable(mAcptEnableBtnTex);
    }

    public virtual void SetSpecialTaskFlag(bool isSTask)
    {
        if (isSTask)
            mBg.SetTexture(mSpecialTaskTex);
        else
            mBg.SetTexture(mNormalTaskTex);
    }

    public virtual void RefreshProBar()
    {

    }

    public virtual void RefreshUI()
    {
        // A non-positive user data value is looked up as task ID 0.
        int taskID = this.GetUserData() <= 0 ? 0 : this.GetUserData();
        Task curTask = TaskManager.Instance().GetTaskFromBag((uint)taskID);
        TaskCfg cfg = TaskManager.Instance().GetTaskCfg((uint)taskID);
        if (curTask == null || cfg == null)
            return;

        SetName(cfg.mName);
        SetContent(cfg.mContent);
        SetStar(cfg.mStarCnt);
        SetTotal(curTask.mTotalCnt);

        // Caps the shown progress at the total, so 7 of 5 shows as "5 / 5".
        if (curTask.mFinishCnt > curTask.mTotalCnt)
            SetFinished(curTask.mTotalCnt);
        else
            SetFinished(curTask.mFinishCnt);

        // Reward is doubled when CanFristPurchase returns false. For example, a diamond reward of
        // 10 shows 20. The float product is truncated by the uint cast.
        float rewardMultiple = WalletManager.Instance().CanFristPurchase() ? 1.0f : 2.0f;
        // A positive diamond reward wins, and the gold reward is shown only otherwise.
        if (cfg.mDiamondReward > 0)
            SetReward(ECurrencyType.CT_Diamond, (uint)(cfg.mDiamondReward * rewardMultiple));
        else
            SetReward(ECurrencyType.CT_GoldCoin, (uint)(cfg.mGoldReward * rewardMultiple));

        this.SetUserData((int)curTask.mID);
        // Accept is enabled only in the Finish state. An Accepted task shows the flag instead.
        SetCanAccept(curTask.mState == ETaskState.State_Finish);
        SetAcceptedFlag(curTask.mState == ETaskState.State_Accepted);
        SetSpecialTaskFlag(curTask.mType == ETaskDataType.DT_Special_FTT);
    }

    public virtual void DoButtonAction(UiControl button)
    {
        if (button == mAcceptBtn)
        {
            int taskID = this.GetUserData() <= 0 ? 0 : this.GetUserData();
            Task curTask = TaskManager.Instance().GetTaskFromBag((uint)taskID);
            TaskCfg cfg = TaskManager.Instance().GetTaskCfg((uint)taskID);
            if (curTask == null || cfg == null)
                return;

            if (curTask.mState == ETaskState.State_Finish)
            {
                TaskManager.Instance().OnTaskAccepted((uint)taskID);

                // show next task.
                if (cfg.mNextTaskID > 0)
                {
                    // Without a next task, the user data keeps the current ID, and RefreshUI shows
                    // that task in its new state.
                    this.SetUserData((int)cfg.mNextTaskID);
                }
                RefreshUI();
            }
        }
    }

    public override void SetScrollOffset(Vector2 offset)
    {
        // The scroll offset is forwarded to the accept button alone, not to the other children.
        mAcceptBtn.SetScrollOffset(offset);
    }

    public override void OnProcessResume()
    {
        // Resume is forwarded only to the four text labels.
        this.mName.OnProcessResume();
        this.mContentText.OnProcessResume();
        this.mTaskStateLbl.OnProcessResume();
        this.mRewardLbl.OnProcessResume();
    }
}
