/*
 * A UipGiftBag with IAP action 20001 and gift type GT_NewComer; ordering is inherited.
 */
using System;

[Serializable]
public class UipNewYearGiftBag : UipGiftBag
{
	protected override int GetIAPAction()
	{
		return 20001;
	}

	protected override EGiftType GetGiftType()
	{
		return EGiftType.GT_NewComer;
	}
}
