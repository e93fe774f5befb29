/*
 * A UipGiftBag with IAP action 20004 and gift type GT_HighCar, ordering through
 * OrderHighCarBag(true).
 */
using System;

[Serializable]
public class UipGiftHighCar : UipGiftBag
{
	protected override int GetIAPAction()
	{
		return 20004;
	}

	protected override EGiftType GetGiftType()
	{
		return EGiftType.GT_HighCar;
	}

	protected override void OrderBag()
	{
		PlayerInfoManager.Instance().OrderHighCarBag(true);
	}
}
