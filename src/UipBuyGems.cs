using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gem shop dialog: one tile per unlocked gem pack of GemCfgManager, laid out left to right; a
/// tile's button orders that pack's purchase code. Shows the current gem count.
/// </summary>
[Serializable]
public class UipBuyGems : UiDialogValteLin, IWallet
{
	public UiBox mBg;
	public UiBox mTitle;
	public UiLabel mCurGemLbl;
	public UiButton mCancelBtn;
	/// <summary>Template copied for each tile; it is not added to the page itself.</summary>
	public UiBuyGem mGemElem;
	public float mItemStartX = 152f;
	public float mItemSpace = 190f;

	private List<UiBuyGem> mGemItemList = new List<UiBuyGem>();

	protected override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mTitle);
		AddControl(mCurGemLbl);
		AddControl(mCancelBtn);
	}

	protected override void OnShow()
	{
		foreach (UiBuyGem old in mGemItemList)
			DelControl(old);
		mGemItemList.Clear();
		List<GemCfg> cfgList = GemCfgManager.Instance().GetValidCfgList();
		for (int i = 0; i < cfgList.Count; i++)
		{
			GemCfg cfg = cfgList[i];
			UiBuyGem item = new UiBuyGem(mGemElem);
			item.SetX(mItemStartX + i * mItemSpace);
			item.SetContentStr(cfg.mDescribe.ToString());
			item.SetPriceStr(cfg.mPriceDesc);
			item.SetDiscountStr(cfg.mDecountDesc);
			item.SetDiscountCnt(cfg.mDecountCntDesc);
			item.VisibleDiscountCnt(!string.IsNullOrEmpty(cfg.mDecountCntDesc));
			item.SetGemBG(cfg.mGemBgPath);
			item.SetPayBG(cfg.mPayBgPath);
			item.SetUserData((int)cfg.mIAPCode);
			mGemItemList.Add(item);
			AddControl(item);
			item.Startup(this);
		}
		mCurGemLbl.SetText(WalletManager.Instance().GetCurrentGem().ToString());
		WalletManager.Instance().RegisterNotify(this);
	}

	protected override void OnHide()
	{
		WalletManager.Instance().UnRegisterNotify(this);
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type != 0)
			return;
		if (button == mCancelBtn)
		{
			Hide();
			return;
		}
		foreach (UiBuyGem item in mGemItemList)
		{
			if (item.OnButtonClick(button))
			{
				WalletManager.Instance().PurchaseOrderGem(item.GetUserData());
				Hide();
				break;
			}
		}
	}

	public virtual void OnChangeWallet(int curValue)
	{
	}

	public virtual void OnChangeGem(int curValue)
	{
		mCurGemLbl.SetText(curValue.ToString());
	}

	public virtual void OnExchangeGoldSuccess(int curValue)
	{
	}

	public virtual void OnExchangeGoldFail()
	{
	}
}
