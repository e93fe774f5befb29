using System;

/// <summary>
/// Monthly sign-in reward notice: the configured count shown (doubled for paying players) and the
/// amount actually granted; OK closes it.
/// </summary>
[Serializable]
public class UipSignInReward : UiDialogValteLin
{
	public UiBox mBg;
	public UiBox mTitle;
	public UiLabel mCountLbl;
	public UiLabel mRealAmountLbl;
	public UiButton mOKBtn;

	protected override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mTitle);
		AddControl(mCountLbl);
		AddControl(mRealAmountLbl);
		AddControl(mOKBtn);
	}

	public virtual void ShowGetReward(int realAmount, int showCount)
	{
		mCountLbl.SetText(showCount.ToString());
		mRealAmountLbl.SetText(realAmount.ToString());
		ShowModal();
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type == 0 && button == mOKBtn)
			Hide();
	}
}
