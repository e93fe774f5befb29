using System;

/// <summary>
/// Gift code dialog: the player types a code and OK sends it to the server for exchange; an
/// invalid code shows the manager's warning and keeps the dialog open.
/// </summary>
[Serializable]
public class UipActiveExchange : UiDialogValteLin
{
	public UiBox mBg;
	public UiLabel mTitle;
	public UiEdit mCodeEdit;
	public UiLabel mWarnLbl;
	public UiButton mOKBtn;
	public UiButton mCancelBtn;

	protected override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mTitle);
		AddControl(mCodeEdit);
		AddControl(mWarnLbl);
		AddControl(mOKBtn);
		AddControl(mCancelBtn);
		mCodeEdit.SetMaxLength(ActiveExChangeManager.CDKEY_MAX_INPUT_LEN);
	}

	/// <summary>
	/// Opens the dialog with the code field preset to text.
	/// </summary>
	public virtual void SetupPage(string text)
	{
		mCodeEdit.SetText(text);
		mWarnLbl.SetText(string.Empty);
		ShowModal();
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type != 0)
			return;
		if (button == mOKBtn)
		{
			string warn = ActiveExChangeManager.Instance().DoExchange(mCodeEdit.GetText().Trim());
			mWarnLbl.SetText(warn);
			if (string.IsNullOrEmpty(warn))
				Hide();
		}
		else if (button == mCancelBtn)
			Hide();
	}
}
