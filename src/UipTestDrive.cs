using System;

/// <summary>
/// Offer after a lost career race: race it again in a stronger car. Accept arms the test drive for
/// the next start and asks the result page to restart; Cancel declines.
/// </summary>
[Serializable]
public class UipTestDrive : UiDialogValteLin
{
	public UiBox mBg;
	public UiBox mCarBox;
	public UiButton mAcceptBtn;
	public UiButton mCancelBtn;

	private CareerChildData mChildData;

	protected override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mCarBox);
		AddControl(mAcceptBtn);
		AddControl(mCancelBtn);
	}

	public virtual void ShowTestDrive(CareerChildData childData)
	{
		mChildData = childData;
		ShowModal();
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type != 0)
			return;
		if (button == mAcceptBtn)
		{
			Hide();
			TestDriveManager.Instance().BeginDetect(mChildData);
			TestDriveManager.Instance().SetWantTestDrive(true);
			TestDriveManager.Instance().BeginTestDrive();
		}
		else if (button == mCancelBtn)
		{
			Hide();
			TestDriveManager.Instance().SetWantTestDrive(false);
		}
	}
}
