/*
 * A UipGiftBag with IAP action 20002 that orders through OrderItemBag(true).
 */
using System;

[Serializable]
public class UipItemBag : UipGiftBag
{
	protected override int GetIAPAction()
	{
		return 20002;
	}

	protected override void OrderBag()
	{
		PlayerInfoManager.Instance().OrderItemBag(true);
	}
}
