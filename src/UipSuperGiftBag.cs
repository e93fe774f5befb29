/*
 * A UipGiftBag with IAP action 20007 and gift type GT_SuperGift, ordering through
 * OrderSuperGiftBag(true).
 */
using System;

[Serializable]
public class UipSuperGiftBag : UipGiftBag
{
	protected override int GetIAPAction()
	{
		return 20007;
	}

	protected override EGiftType GetGiftType()
	{
		return EGiftType.GT_SuperGift;
	}

	protected override void OrderBag()
	{
		PlayerInfoManager.Instance().OrderSuperGiftBag(true);
	}
}
