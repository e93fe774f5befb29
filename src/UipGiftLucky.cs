/*
 * A UipGiftBag with IAP action 20006 and gift type GT_LuckyGift, ordering through
 * OrderLuckyBag(true).
 */
using System;

[Serializable]
public class UipGiftLucky : UipGiftBag
{
	protected override int GetIAPAction()
	{
		return 20006;
	}

	protected override EGiftType GetGiftType()
	{
		return EGiftType.GT_LuckyGift;
	}

	protected override void OrderBag()
	{
		PlayerInfoManager.Instance().OrderLuckyBag(true);
	}
}
