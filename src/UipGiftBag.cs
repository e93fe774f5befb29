// owner: pages
using System;

/// <summary>
/// Body shared by the gift bag dialogs: shows the bag's price from its purchase code, orders the
/// bag on Buy, and ends the gift dispatch of its type when it closes.
/// </summary>
[Serializable]
public class UipGiftBag : UiDialogValteLin
{
	public UiBox mBg;
	public UiLabel mPrice;
	public UiButton mBuyBtn;
	public UiButton mCloseBtn;

	protected virtual int GetIAPAction()
	{
		return 0;
	}

	protected virtual EGiftType GetGiftType()
	{
		return EGiftType.None;
	}

	protected virtual void OrderBag()
	{
		PurchaseManager.Instance().OrderItem(GetIAPAction());
	}

	protected override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mPrice);
		AddControl(mBuyBtn);
		AddControl(mCloseBtn);
	}

	protected override void OnShow()
	{
		IAPCodeUnit unit = PurchaseManager.Instance().GetIAPUnit(GetIAPAction());
		mPrice.SetText(unit == null ? string.Empty : StringEx.ComposeString(GameMessageManager.Instance().GetString(1120), unit.mValue, unit.mDesc));
	}

	protected override void OnHide()
	{
		GiftDispatcher.Instance().EndDispatchByType(GetGiftType());
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type != 0)
			return;
		if (button == mBuyBtn)
		{
			OrderBag();
			Hide();
		}
		else if (button == mCloseBtn)
			Hide();
	}
}
