/// <summary>
/// Gift bags by the IAP action that buys them (the value of an UnlockGift activity).
/// </summary>
public enum EGiftID
{
	EGID_NewYearGiftBag = 20001,
	EGID_ItemBag = 20002,
	EGID_BuyNewCar = 20003,
	EGID_GiftHighCar = 20004,
	EGID_GiftRole = 20005,
	EGID_GiftLucky = 20006,
	EGID_SuperGift = 20007,
	EGID_RoleQiang = 20008,
	EGID_RoleLittleBear = 20009,
}
