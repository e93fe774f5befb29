using System;

/// <summary>
/// Bar over the menu pages showing the player's gold and gems, kept current through the wallet
/// notifications; its plus buttons open the gold and gem purchases, its settings button the settings
/// page (nothing else in the game opens it) over the page shown, and its back button goes back one
/// page, as the pages' own back buttons do (not shown on home).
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
	public UiButton mBackBtn;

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
		AddControl(mBackBtn);
	}

	protected override void OnShow()
	{
		WalletManager.Instance().RegisterNotify(this);
		mMoneyLbl.SetText(WalletManager.Instance().GetCurrMoney().ToString());
		mGemLbl.SetText(WalletManager.Instance().GetCurrentGem().ToString());
	}

	protected override void Tick(float deltaTime)
	{
		UiManager ui = Singleton<UiManager>.Instance();
		mBackBtn.SetVisible(!ui.IsUiPageLoaded(typeof(UipHome)) || !ui.GetUiPage(typeof(UipHome)).IsVisible());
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
		{
			UiPage page = Singleton<UiManager>.Instance().GetCurPage();
			Singleton<UiManager>.Instance().ShowNextPage(page ? page.GetType() : typeof(UipHome), "UipSetting");
		}
		else if (button == mBackBtn)
		{
			UiManager ui = Singleton<UiManager>.Instance();
			UiPage page = ui.GetCurPage();
			if (page)
				page.Hide();
			// The page gone back to is loaded first: after a race the menu's pages are new.
			ui.GetUiPage(ui.GetPrePage());
			ui.PopPrePage();
		}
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
