/*
 * A UipGiftBag with IAP action 20008 and gift type GT_RoleQiangGift, ordering through
 * OrderRoleQiangGiftBag(true).
 */
using System;

[Serializable]
public class UipRoleQiangGiftBag : UipGiftBag
{
	protected override int GetIAPAction()
	{
		return 20008;
	}

	protected override EGiftType GetGiftType()
	{
		return EGiftType.GT_RoleQiangGift;
	}

	protected override void OrderBag()
	{
		PlayerInfoManager.Instance().OrderRoleQiangGiftBag(true);
	}
}
