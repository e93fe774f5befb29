using System;

/// <summary>
/// Form for a prize that has to be sent: the player enters a mobile number (the server's one is
/// filled in ahead) and submits it through the dialog's OK callback, or gives the prize up.
/// </summary>
[Serializable]
public class UipSubmitInfo : UiDialogValteLin
{
	public UiBox mBg;
	public UiLabel mTitle;
	public UiEdit mPhoneEdit;
	public UiLabel mMsgLbl;
	public UiButton mOKBtn;
	public UiButton mCancelBtn;

	private CallSysDialog mCall;

	protected override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mTitle);
		AddControl(mPhoneEdit);
		AddControl(mMsgLbl);
		AddControl(mOKBtn);
		AddControl(mCancelBtn);
	}

	public virtual void PreSetText(string content)
	{
		mPhoneEdit.SetText(content);
	}

	public virtual void SetupDialog(CallSysDialog call)
	{
		mCall = call;
		mMsgLbl.SetText(string.Empty);
		ShowModal();
	}

	protected override void OnHide()
	{
		mCall = null;
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type != 0)
			return;
		if (button == mOKBtn)
		{
			string phone = mPhoneEdit.GetText().Replace(" ", string.Empty).Replace("\n", string.Empty);
			if (!StringEx.StringIsMobile(phone))
			{
				mMsgLbl.SetText(GameMessageManager.Instance().GetString(1216));
				return;
			}
			CallSysDialog call = mCall;
			Hide();
			if (call != null && call.mOKCallBack != null)
				call.mOKCallBack(phone);
		}
		else if (button == mCancelBtn)
		{
			Hide();
			ChestManager.Instance().OnGiveUpUploadPhoneNum();
		}
	}
}
