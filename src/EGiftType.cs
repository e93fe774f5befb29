/// <summary>
/// Gift pages GiftDispatcher can pop; also the gift type the server's client switch names.
/// </summary>
public enum EGiftType
{
	None = 0,
	GT_NewComer = 1,
	GT_Role = 2,
	GT_HighCar = 3,
	GT_LuckyGift = 4,
	GT_SuperGift = 5,
	GT_RoleQiangGift = 6,
	GT_RoleLittleBearGift = 7,
}
