using System;

/// <summary>
/// Asks a ranking player for a mobile number (so a prize can reach them) before the first
/// challenge; OK stores a valid number, Cancel leaves it empty.
/// </summary>
[Serializable]
public class UipRecordUserInfo : UiDialogValteLin
{
	public UiBox mBg;
	public UiLabel mTitle;
	public UiEdit mMobileEdit;
	public UiLabel mMsgLbl;
	public UiButton mOKBtn;
	public UiButton mCancelBtn;

	protected override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mTitle);
		AddControl(mMobileEdit);
		AddControl(mMsgLbl);
		AddControl(mOKBtn);
		AddControl(mCancelBtn);
		mMobileEdit.SetMaxLength(11);
	}

	protected override void OnShow()
	{
		mMobileEdit.SetText(PlayerRankerManager.Instance().GetUserMobileNum() ?? string.Empty);
		mMsgLbl.SetText(string.Empty);
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type != 0)
			return;
		if (button == mOKBtn)
		{
			string mobile = mMobileEdit.GetText().Replace("\n", string.Empty).Replace(" ", string.Empty);
			if (!StringEx.StringIsMobile(mobile))
			{
				mMsgLbl.SetText(GameMessageManager.Instance().GetString(1216));
				return;
			}
			PlayerRankerManager.Instance().SetIsLockMobile(false);
			PlayerRankerManager.Instance().UpdateUserMobileNum(mobile);
			PlayerRankerManager.Instance().SetIsLockMobile(true);
			Hide();
		}
		else if (button == mCancelBtn)
			Hide();
	}
}
