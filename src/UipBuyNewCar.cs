/*
 * A UipGiftBag with IAP action 20003 that orders through OrderCarBag(true).
 */
using System;

[Serializable]
public class UipBuyNewCar : UipGiftBag
{
	protected override int GetIAPAction()
	{
		return 20003;
	}

	protected override void OrderBag()
	{
		PlayerInfoManager.Instance().OrderCarBag(true);
	}
}
