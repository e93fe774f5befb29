/*
 * A UipGiftBag with IAP action 20005 and gift type GT_Role, ordering through OrderRoleBag(true).
 */
using System;

[Serializable]
public class UipGiftRole : UipGiftBag
{
	protected override int GetIAPAction()
	{
		return 20005;
	}

	protected override EGiftType GetGiftType()
	{
		return EGiftType.GT_Role;
	}

	protected override void OrderBag()
	{
		PlayerInfoManager.Instance().OrderRoleBag(true);
	}
}
