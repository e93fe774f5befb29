/*
 * Rank-match page that registers with PlayerRankerManager as an IRanker on show, looks up the
 * UipRankList page through UiManager and requests info. When UpdateRanker receives a winner list
 * while the rank list page exists and is hidden, this page hides itself and shows the rank list.
 * GetIMSI requests the ranking list only when a code has been obtained and CheatManager allows the
 * rank match, and it reports a ranking-list failure otherwise. OnHide unregisters the listener.
 */
using System;

[Serializable]
public class UipRankMatch : UiPageValteLin, IRanker
{
    public UiLabel mContext;
    public UiBox mBox;
    public UiBox mBackground;
    public UiBoxButton mConfirmBtn;
    public UiLabel mRankInfo;
    private UipRankList mUipRankList;
    
    protected override void CreateChild()
    {
        AddControl(mBackground);
        AddControl(mBox);
        AddControl(mContext);
        AddControl(mConfirmBtn);
        AddControl(mRankInfo);
    }
    protected override void Init()
    {
    }

    protected override void OnShow()
    {
        PlayerRankerManager.Instance().RegisterNotify(this);
        // A page of another type would make this cast throw; a null result stays null and makes
        // UpdateRanker do nothing.
        mUipRankList = (UipRankList)Singleton<UiManager>.Instance().GetUiPage(typeof(UipRankList));
        PlayerRankerManager.Instance().RequestInfo();
    }

    protected override void OnHide()
    {
        PlayerRankerManager.Instance().UnRegisterNotify(this);
    }

    bool DoButtonAction(UiControl button)
    {
        if (button == mConfirmBtn)
        {
        }
        return false;
    }

    void doConfirm()
    {
        // When the code is already available it goes straight to GetIMSI; otherwise the manager is
        // asked to load it.
        if (PlayerRankerManager.Instance().IsGetCode())
        {
            GetIMSI(PlayerRankerManager.Instance().GetIMSICode());
        }
        else
            PlayerRankerManager.Instance().LoadIMSICode();
    }

    public override void OnButtonClick(UiButton button, int type)
    {
        if (type == (int)UiButton.CLICK_TYPE.CLICK)
            DoButtonAction(button);
    }

    /// <summary>
    /// This overload takes a winner list; the G2C_TopList overload further down has an empty body.
    /// </summary>
    public virtual void UpdateRanker(G2C_WinnerList lisr)
    {
        if (mUipRankList != null && !mUipRankList.IsVisible())
        {
            Hide();
            mUipRankList.Show();
        }
    }

    public virtual void GetIMSI(string str)
    {
        // The str argument is not used; the code state is checked again on the manager, and
        // nothing happens when no code has been obtained.
        if (PlayerRankerManager.Instance().IsGetCode())
        {
            if (CheatManager.Instance().OpenRankMatch())
            {
                PlayerRankerManager.Instance().RequestRankingList();
            }
            else
            {
                PlayerRankerManager.Instance().OnGetRankingListFail();
            }
        }
    }
    public virtual void UpdateRankerText(G2C_GetRankInfo info)
    {
        if (info != null)
        {
        }
    }
    public virtual void UpdateRanker(G2C_TopList lisr)
    {
    }
    public virtual void UpdateWinnerList(G2C_WinnerList lisr)
    {
    }
    public virtual void UpdateRankScore(int result)
    {
    }
}
