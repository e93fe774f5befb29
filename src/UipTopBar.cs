using System;

/// <summary>
/// Bar over the menu pages showing the player's gold and gems, kept current through the wallet
/// notifications; its plus buttons open the gold and gem purchases, its settings button the settings
/// page (nothing else in the game opens it).
/// </summary>
[Serializable]
public class UipTopBar : UiPage, IWallet
{
	public UiBox mBg;
	public UiBox mMoneyIcon;
	public UiLabel mMoneyLbl;
	public UiButton mAddMoneyBtn;
	public UiBox mGemIcon;
	public UiLabel mGemLbl;
	public UiButton mAddGemBtn;
	public UiButton mSettingBtn;

	protected override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mMoneyIcon);
		AddControl(mMoneyLbl);
		AddControl(mAddMoneyBtn);
		AddControl(mGemIcon);
		AddControl(mGemLbl);
		AddControl(mAddGemBtn);
		AddControl(mSettingBtn);
	}

	protected override void OnShow()
	{
		WalletManager.Instance().RegisterNotify(this);
		mMoneyLbl.SetText(WalletManager.Instance().GetCurrMoney().ToString());
		mGemLbl.SetText(WalletManager.Instance().GetCurrentGem().ToString());
	}

	protected override void OnHide()
	{
		WalletManager.Instance().UnRegisterNotify(this);
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type != 0)
			return;
		if (button == mAddMoneyBtn)
			WalletManager.Instance().PurchaseMoney();
		else if (button == mAddGemBtn)
			WalletManager.Instance().PurchaseGem();
		else if (button == mSettingBtn)
			Singleton<UiManager>.Instance().ShowNextPage(typeof(UipHome), "UipSetting");
	}

	public virtual void OnChangeWallet(int curValue)
	{
		mMoneyLbl.SetText(curValue.ToString());
	}

	public virtual void OnChangeGem(int curValue)
	{
		mGemLbl.SetText(curValue.ToString());
	}

	public virtual void OnExchangeGoldSuccess(int curValue)
	{
		mMoneyLbl.SetText(curValue.ToString());
	}

	public virtual void OnExchangeGoldFail()
	{
	}
}
