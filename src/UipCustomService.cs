using System;

/// <summary>
/// Customer service dialog: the player writes a message and OK sends it to the server; an
/// empty or too long message shows the manager's warning and keeps the dialog open.
/// </summary>
[Serializable]
public class UipCustomService : UiDialogValteLin
{
	public UiBox mBg;
	public UiLabel mTitle;
	public UiEdit mContentEdit;
	public UiLabel mWarnLbl;
	public UiButton mOKBtn;
	public UiButton mCancelBtn;

	protected override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mTitle);
		AddControl(mContentEdit);
		AddControl(mWarnLbl);
		AddControl(mOKBtn);
		AddControl(mCancelBtn);
		mContentEdit.SetMaxLength(CustomServiceManager.SEND_MAX_INPUT_LEN);
	}

	/// <summary>
	/// Opens the dialog with the message field preset to text.
	/// </summary>
	public virtual void SetupPage(string text)
	{
		mContentEdit.SetText(text);
		mWarnLbl.SetText(string.Empty);
		ShowModal();
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type != 0)
			return;
		if (button == mOKBtn)
		{
			string warn = CustomServiceManager.Instance().DoSend(mContentEdit.GetText());
			mWarnLbl.SetText(warn);
			if (string.IsNullOrEmpty(warn))
				Hide();
		}
		else if (button == mCancelBtn)
			Hide();
	}
}
