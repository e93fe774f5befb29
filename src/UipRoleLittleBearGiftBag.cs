/*
 * A UipGiftBag with IAP action 20009 and gift type GT_RoleLittleBearGift, ordering through
 * OrderRoleLittleBearGiftBag(true).
 */
using System;

[Serializable]
public class UipRoleLittleBearGiftBag : UipGiftBag
{
	protected override int GetIAPAction()
	{
		return 20009;
	}

	protected override EGiftType GetGiftType()
	{
		return EGiftType.GT_RoleLittleBearGift;
	}

	protected override void OrderBag()
	{
		PlayerInfoManager.Instance().OrderRoleLittleBearGiftBag(true);
	}
}
