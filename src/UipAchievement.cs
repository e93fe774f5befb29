using System;
using System.Collections.Generic;

/// <summary>
/// Achievement list: one row per unlocked or finished achievement (an accepted one only at the end
/// of its chain) with progress and reward; a finished row's button takes the reward.
/// </summary>
[Serializable]
public class UipAchievement : UiDialogValteLin, IAchievement
{
	public UiBox mBG;
	public UiBox mTitle;
	public UiLabel mFinishCntLbl;
	public UiScrollList mAchvList;
	public UiButton mCloseBtn;
	/// <summary>Template copied for each row; it is not added to the page itself.</summary>
	public UiTask mAchvElem;

	private IPageHideCallback mHideCallback;
	private List<UiTask> mRows = new List<UiTask>();

	protected override void CreateChild()
	{
		AddControl(mBG);
		AddControl(mTitle);
		AddControl(mFinishCntLbl);
		AddControl(mAchvList);
		AddControl(mCloseBtn);
	}

	/// <summary>
	/// Shows the page and tells the callback when it is shown and when it hides again.
	/// </summary>
	public virtual void ShowWithCallback(IPageHideCallback callback)
	{
		mHideCallback = callback;
		ShowModal();
		if (callback != null)
			callback.OnPageShowed();
	}

	protected override void OnShow()
	{
		AchievementManager.Instance().RegisterNotify(this);
		CreateAchvUI();
	}

	protected override void OnHide()
	{
		AchievementManager.Instance().UnRegisterNotify(this);
		mAchvList.DelAllControl();
		mRows.Clear();
		IPageHideCallback callback = mHideCallback;
		mHideCallback = null;
		if (callback != null)
			callback.OnPageHidden();
		// Lets a queued popup (tasks) open now that this one is closed.
		GCStandaloneMain main = Singleton<GameCtrlManager>.Instance().GetCurGameCtrl() as GCStandaloneMain;
		if (main != null)
			main.CheckAutoShowUI();
	}

	private void CreateAchvUI()
	{
		AchievementManager am = AchievementManager.Instance();
		mAchvList.DelAllControl();
		mRows.Clear();
		float x = 0;
		foreach (Achievement achv in am.GetAchievementDic().Values)
		{
			AchievementCfg cfg = achv == null ? null : am.GetAchivCfg(achv.mID);
			if (cfg == null)
				continue;
			if (achv.mState != EAchvState.State_Unlock && achv.mState != EAchvState.State_Finish && (cfg.mNextAchvID != 0 || achv.mState != EAchvState.State_Accepted))
				continue;
			UiTask row = new UiTask(mAchvElem);
			row.SetPos(x, 0);
			x += mAchvElem.GetWidth();
			row.SetName(cfg.mName);
			row.SetContent(cfg.mContent);
			row.SetStar(cfg.mStarCnt);
			row.SetTotal(achv.mTotalCnt);
			row.SetFinished(Math.Min(achv.mFinishCnt, achv.mTotalCnt));
			if (cfg.mDiamondReward > 0)
				row.SetReward(ECurrencyType.CT_Diamond, cfg.mDiamondReward);
			else
				row.SetReward(ECurrencyType.CT_GoldCoin, cfg.mGoldReward);
			row.SetUserData((int)achv.mID);
			row.SetCanAccept(achv.mState == EAchvState.State_Finish);
			row.SetAcceptedFlag(achv.mState == EAchvState.State_Accepted);
			row.SetSpecialTaskFlag(false);
			mRows.Add(row);
			mAchvList.AddControl(row);
		}
		mAchvList.AutoCaclContainRect();
		mFinishCntLbl.SetText(am.GetFinishAchieveCnt() + "/" + am.GetTotalAchieveCnt());
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type != 0)
			return;
		if (button == mCloseBtn)
		{
			Hide();
			return;
		}
		foreach (UiTask row in mRows)
		{
			if (button == row.mAcceptBtn && AchievementManager.Instance().GetAchivFromBag((uint)row.GetUserData()).mState == EAchvState.State_Finish)
			{
				AchievementManager.Instance().OnAchieveAccepted((uint)row.GetUserData());
				break;
			}
		}
	}

	public virtual void OnAchieveFinished(uint id)
	{
		CreateAchvUI();
	}

	public virtual void OnAchieveAccepted(uint id)
	{
		CreateAchvUI();
	}
}
