/// <summary>
/// Purchase actions by their IAP action id (the "action" attribute of config/Purchase/IAP_CODE):
/// 10002 is the 30-gem pack.
/// </summary>
public enum EIAPAction
{
	PurchaseGem_Meal_B = 10002,
}
