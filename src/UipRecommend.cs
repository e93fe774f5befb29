using System;

/// <summary>
/// Advice after a lost race: the performance the level recommends against that of the player's
/// car. Garage leaves the match for the car shop; Close stays on the result.
/// </summary>
[Serializable]
public class UipRecommend : UiDialogValteLin
{
	public UiBox mBg;
	public UiBox mTitle;
	public UiNumber mRecPerformance;
	public UiNumber mMyPerformance;
	public UiButton mGoCarShopBtn;
	public UiButton mCloseBtn;

	protected override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mTitle);
		AddControl(mRecPerformance);
		AddControl(mMyPerformance);
		AddControl(mGoCarShopBtn);
		AddControl(mCloseBtn);
	}

	public virtual void ShowRecommend(CareerChildData data)
	{
		if (data == null)
			return;
		mRecPerformance.SetCurValue(data.mRecommandScores);
		GarageManager gm = GarageManager.Instance();
		mMyPerformance.SetCurValue(gm.IsSelectedCarBuy() ? gm.GetCarCurrPerformance(gm.GetSelectedCarId()) : 0);
		ShowModal();
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type != 0)
			return;
		if (button == mGoCarShopBtn)
		{
			Hide();
			GameCtrlManager.Instance().GetDataMainMenu().SetOpenPage(typeof(UipCarShop));
			GameCtrlManager.Instance().AbortMatch();
		}
		else if (button == mCloseBtn)
			Hide();
	}
}
