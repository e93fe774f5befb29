/// <summary>
/// Pages an activity opens: its action value in the server's activity list.
/// </summary>
public enum EActvJumpTo
{
	Page_Chest = 1,
	Page_Rank = 2,
	Page_BuyGem = 3,
	Page_CarShop = 4,
	Page_Character = 5,
	Page_GiftLucky = 6,
	Page_GiftHighCar = 7,
	Page_NewYearGiftBag = 8,
	Page_BuyNewCar = 9,
	Page_ItemBag = 10,
	Page_GiftRole = 11,
	Page_Pet = 12,
	Page_SuperGift = 13,
	Page_RoleQiangGift = 14,
	Page_RoleLittleBearGift = 15,
}
