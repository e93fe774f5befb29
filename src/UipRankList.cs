/*
 * Leaderboard page built from two serialized panels. RLLeftPad holds the ranking list and a row
 * template, and RLRightPad holds the player's own name, mobile number, rank and score. CreateChild
 * copies the panels' children into page fields, so those fields are usable only after it has run.
 * On show the page registers with PlayerRankerManager as an IRanker, requests the list, fills the
 * UI from the manager's current data and slides both panels in from opposite sides. UpdateRanker
 * refills the UI from the manager, OnHide unregisters, and the modify button or mobile label opens
 * an edit dialog whose result is validated before it is stored.
 */
using UnityEngine;
using System;

[Serializable]
public class UipRankList : UiPageValteLin, IRanker
{
    /// <summary>
    /// These private fields are aliases of controls owned by mLeftPad and mRightPad, and they stay
    /// null until AddLeftPadControl and AddRightPadControl fill them.
    /// </summary>
    UiButton mModifyBtn;
    UiBox mRankListBg;
    UiBox mRankListTitle;
    UiLabel mTitlePlayerName;
    UiLabel mTitlePlayerScore;
    UiBox mPanelBg;
    UiScrollList mRankList;
    UiBox mDecoration;
    UiLabel mDecorationLabel;
    UiBox mMyRankBg;
    UiBox mNoRank;
    UiLabelButton mMyMobileLabel;
    UiLabel mMsgLabel;
    UiLabel mMyNickNameLabel;
    UiNumber mMyRankLabel;
    UiNumber mMyScore;
    UiRank mRankElem;
    public RLLeftPad mLeftPad;
    public RLRightPad mRightPad;

    protected override void CreateChild()
    {
        AddLeftPadControl();
        AddRightPadControl();
    }

    void AddLeftPadControl()
    {
        mRankListBg = mLeftPad.mRankListBg;
        mRankListTitle = mLeftPad.mRankListTitle;
        mTitlePlayerName = mLeftPad.mTitlePlayerName;
        mTitlePlayerScore = mLeftPad.mTitlePlayerScore;
        mPanelBg = mLeftPad.mPanelBg;
        mRankList = mLeftPad.mRankList;
        mMyRankBg = mLeftPad.mMyRankBg;
        mRankElem = mLeftPad.mRankElem;
        // Only the pad itself is added to the page; its own children are attached in
        // RLLeftPad.CreateChild.
        AddControl(mLeftPad);
    }

    void AddRightPadControl()
    {
        mModifyBtn = mRightPad.mModifyBtn;
        mMyMobileLabel = mRightPad.mMyMobileLabel;
        mMsgLabel = mRightPad.mMsgLabel;
        mMyNickNameLabel = mRightPad.mMyNickNameLabel;
        mMyRankLabel = mRightPad.mMyRankLabel;
        mMyScore = mRightPad.mMyScore;
        mNoRank = mRightPad.mNoRank;
        mDecoration = mRightPad.mDecoration;
        mDecorationLabel = mRightPad.mDecorationLabel;
        // As with the left pad, the page adds only mRightPad, and the aliases copied above point
        // into it.
        AddControl(mRightPad);
    }

    protected override void Init()
    {
    }

    protected override void OnShow()
    {
        // Registering before RequestRankingList makes the page a listener before the request goes
        // out, and FlushRankingUI then shows whatever data the manager already holds.
        PlayerRankerManager.Instance().RegisterNotify(this);
        PlayerRankerManager.Instance().RequestRankingList();
        FlushRankingUI();
        // Each pad starts 500 units off to its own side and moves to (0, 0) while fading in over
        // 1.2 seconds, wrapped in an elastic ease-out with parameter 0.35.
        mLeftPad.SetX(-500);
        mLeftPad.RunUiAction(
            UiEaseElasticOut.Create(
                UiSpawn.Create(
                    UiMoveTo.Create(1.2f, new Vector2(0, 0)),
                    UiFadeIn.Create(1.2f)),
                0.35f));
        mRightPad.SetX(500);
        mRightPad.RunUiAction(
            UiEaseElasticOut.Create(
                UiSpawn.Create(
                    UiMoveTo.Create(1.2f, new Vector2(0, 0)),
                    UiFadeIn.Create(1.2f)),
                0.35f));
    }

    protected override void OnHide()
    {
        PlayerRankerManager.Instance().UnRegisterNotify(this);
    }

    bool DoButtonAction(UiControl button)
    {
        // Both the modify button and the mobile label open the same edit dialog; the result is
        // always false and is not used.
        if (button == mModifyBtn || button == mMyMobileLabel)
        {
            ChangeMobileNum();
        }
        return false;
    }

    void Chanllenge()
    {
        // A match is started only when GarageManager reports that the selected car has been
        // bought.
        if (!GarageManager.Instance().IsSelectedCarBuy())
            return;
        PlayerRankerManager.Instance().BeginMatch();
    }

    void ChangeMobileNum()
    {
        CallSysDialog call = new CallSysDialog();
        call.mTitle = GameMessageManager.Instance().GetString(1076);
        // The current label text is offered for editing, and OnChangeMobile receives the edited
        // string.
        call.mText = mMyMobileLabel.mContext.GetText();
        call.mEditChangeCallBack = OnChangeMobile;
        SystemCaller.Instance().CreateEditDialog(call, 11);
    }

    bool OnChangeMobile(string str)
    {
        // Newlines and spaces are stripped before validation, so "123 456\n" is checked as
        // "123456".
        str = str.Replace("\n", string.Empty);
        str = str.Replace(" ", string.Empty);
        if (!StringEx.StringIsMobile(str))
            mMsgLabel.SetText(GameMessageManager.Instance().GetString(1216));
        else
        {
            mMsgLabel.SetText(string.Empty);
            mMyMobileLabel.SetText(str);
            // The manager's lock flag is turned off only around UpdateUserMobileNum and then set
            // back to true.
            PlayerRankerManager.Instance().SetIsLockMobile(false);
            PlayerRankerManager.Instance().UpdateUserMobileNum(str);
            PlayerRankerManager.Instance().SetIsLockMobile(true);
        }
        // Returns true whether or not the number passed; an invalid one only shows message 1216
        // and leaves the label and the stored number unchanged.
        return true;
    }

    void InitializeList(G2C_GetRankInfo info)
    {
    }

    void FlushRankingUI()
    {
        mMyNickNameLabel.SetText(PlayerRankerManager.Instance().GetPlayerName());
        string mobile = PlayerRankerManager.Instance().GetUserMobileNum();
        // A null or empty stored number shows an empty label; otherwise the number is shown
        // trimmed.
        mMyMobileLabel.SetText(!string.IsNullOrEmpty(mobile) ? mobile.Trim() : string.Empty);
        // Ranks above 30 show the no-rank marker instead of a number: rank 31 hides mMyRankLabel,
        // while rank 30 is shown as 30.
        if (PlayerRankerManager.Instance().GetPlayerRank() > 30)
        {
            mRightPad.mNoRank.Show();
            mMyRankLabel.Hide();
        }
        else
        {
            mRightPad.mNoRank.Hide();
            mMyRankLabel.Show();
            mMyRankLabel.SetCurValue((int)PlayerRankerManager.Instance().GetPlayerRank());
        }
        mMyScore.SetCurValue((int)PlayerRankerManager.Instance().GetPlayerScore());
        mMsgLabel.SetText(string.Empty);
        FlushRankingList();
    }

    void FlushRankingList()
    {
        // The list is cleared first, so a null top list or a null ranking array leaves it empty
        // rather than stale.
        mRankList.DelAllControl();
        G2C_TopList rankList = PlayerRankerManager.Instance().GetRankingList();
        if (rankList == null)
            return;
        RankInfo[] list = rankList.GetRanking();
        if (list == null)
            return;
        foreach (RankInfo info in list)
        {
            // A row is skipped only when the name is empty and the score is at most 0; an empty
            // name with score 5 still gets a row.
            if (string.IsNullOrEmpty(info.GetName()) && info.GetScore() <= 0)
                continue;
            // Each row is a new UiRank built from the mRankElem template, and a row is marked as
            // the player's whenever its name equals the player's name.
            UiRank rank = new UiRank(mRankElem);
            rank.SetPos(0, 0);
            rank.IsMyRank(info.GetName() == PlayerRankerManager.Instance().GetPlayerName());
            rank.SetRank((int)info.GetRank());
            rank.SetName(info.GetName());
            rank.SetReward(info.GetScore().ToString());
            mRankList.AddControl(rank);
        }
        // The content rect is recalculated once, after all rows have been added.
        mRankList.AutoCaclContainRect();
    }

    public override void OnButtonClick(UiButton button, int type)
    {
        if (type == (int)UiButton.CLICK_TYPE.CLICK)
            DoButtonAction(button);
    }

    //IRaner Callback
    public virtual void UpdateRanker(G2C_TopList lisr)
    {
        // The passed list is ignored, and the page is rebuilt from the data held by
        // PlayerRankerManager.
        FlushRankingUI();
    }
    public virtual void UpdateWinnerList(G2C_WinnerList lisr)
    {
    }
    public virtual void GetIMSI(string str)
    {
    }
    public virtual void UpdateRankerText(G2C_GetRankInfo info)
    {
    }
    public virtual void UpdateRankScore(int result)
    {
    }
}
/// <summary>
/// Left panel holding the ranking list, its headings and backgrounds; mRankElem is not added as a
/// child, and UipRankList uses it as the template for each new UiRank row.
/// </summary>
[Serializable]
public class RLLeftPad : UiControl
{
    public UiBox mRankListBg;
    public UiBox mRankListTitle;
    public UiLabel mTitlePlayerName;
    public UiLabel mTitlePlayerScore;
    public UiBox mPanelBg;
    public UiBox mScrollBg;
    public UiScrollList mRankList;
    public UiBox mMyRankBg;
    public UiRank mRankElem;

    public override void CreateChild()
    {
        AddChild(mRankListBg);//列表背景
        AddChild(mRankListTitle);//列表标题
        AddChild(mTitlePlayerName);//玩家姓名
        AddChild(mTitlePlayerScore);
        AddChild(mPanelBg);//面板背景
        AddChild(mScrollBg);//滚动背景
        AddChild(mRankList);//T：列表
        AddChild(mMyRankBg);//B：个人排名
    }
}
/// <summary>
/// Right panel with the player's details, the modify button and decorations; UipRankList reads
/// these public fields into its own aliases.
/// </summary>
[Serializable]
public class RLRightPad : UiControl
{
    public UiButton mModifyBtn;
    public UiBox mDecoration;
    public UiLabel mDecorationLabel;
    public UiBox mNoRank;
    public UiLabelButton mMyMobileLabel;
    public UiLabel mMsgLabel;
    public UiLabel mMyNickNameLabel;
    public UiNumber mMyRankLabel;
    public UiNumber mMyScore;

    public override void CreateChild()
    {
        AddChild(mModifyBtn);
        AddChild(mMyMobileLabel);//手机号
        AddChild(mMsgLabel);//弹出消息
        AddChild(mMyNickNameLabel);//个人姓名
        AddChild(mMyRankLabel);//个人排名
        AddChild(mMyScore);//个人得分
        AddChild(mNoRank);//个人排名
        AddChild(mDecoration);//装饰，
        AddChild(mDecorationLabel);//装饰，
    }
}
