using System;

/// <summary>
/// Prize winners of the ranking contest: asks the server for the list when shown and fills one row
/// per winner (place, name, mobile, prize) with the server's notice above.
/// </summary>
[Serializable]
public class UipWinnerList : UiDialogValteLin, IRanker
{
	public UiBox mBg;
	public UiBox mTitle;
	public UiLabel mMsgLbl;
	public UiScrollList mWinnerList;
	public UiButton mCloseBtn;
	/// <summary>Template copied for each row; it is not added to the page itself.</summary>
	public UiLabel mWinnerElem;

	protected override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mTitle);
		AddControl(mMsgLbl);
		AddControl(mWinnerList);
		AddControl(mCloseBtn);
	}

	protected override void OnShow()
	{
		PlayerRankerManager.Instance().RegisterNotify(this);
		// A list already received is shown at once; the request refreshes it.
		FillList(PlayerRankerManager.Instance().GetWinnerList());
		PlayerRankerManager.Instance().RequestWinnerList();
	}

	protected override void OnHide()
	{
		PlayerRankerManager.Instance().UnRegisterNotify(this);
	}

	private void FillList(G2C_WinnerList list)
	{
		mWinnerList.DelAllControl();
		if (list == null)
			return;
		mMsgLbl.SetText(list.GetWinnerMsg());
		WinnerInfo[] winners = list.GetWinnerList();
		float y = 0;
		for (int i = 0; winners != null && i < winners.Length; i++)
		{
			WinnerInfo info = winners[i];
			// Unused slots of the fixed-size list come empty.
			if (info == null || string.IsNullOrEmpty(info.GetWinnerName()))
				continue;
			UiLabel row = new UiLabel(mWinnerElem);
			row.SetPos(0, y);
			y += mWinnerElem.GetHeight();
			row.SetText(info.GetRanking() + "  " + info.GetWinnerName() + "  " + info.GetWinnerMobile() + "  " + info.GetWinnerAward());
			mWinnerList.AddControl(row);
		}
		mWinnerList.AutoCaclContainRect();
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type == 0 && button == mCloseBtn)
			Hide();
	}

	public virtual void UpdateWinnerList(G2C_WinnerList list)
	{
		FillList(list);
	}

	public virtual void UpdateRankerText(G2C_GetRankInfo info)
	{
	}

	public virtual void UpdateRanker(G2C_TopList list)
	{
	}

	public virtual void GetIMSI(string str)
	{
	}

	public virtual void UpdateRankScore(int result)
	{
	}
}
