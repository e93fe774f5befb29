using System;

/// <summary>
/// Chest notice: tells how many chests the player holds; Open goes to the chest wheel.
/// </summary>
[Serializable]
public class UipPopChest : UiDialogValteLin
{
	public UiBox mBg;
	public UiBox mChestBox;
	public UiLabel mChestCountLbl;
	public UiButton mOpenBtn;
	public UiButton mCloseBtn;

	protected override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mChestBox);
		AddControl(mChestCountLbl);
		AddControl(mOpenBtn);
		AddControl(mCloseBtn);
	}

	protected override void OnShow()
	{
		mChestCountLbl.SetText(PlayerInfoManager.Instance().GetChestCount().ToString());
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type != 0)
			return;
		if (button == mOpenBtn)
		{
			Hide();
			ChestManager.Instance().ShowChestPage();
		}
		else if (button == mCloseBtn)
			Hide();
	}
}
