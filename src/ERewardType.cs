/// <summary>
/// Chest prize kinds (type of the chest reward config), numbered as the activity reward types.
/// </summary>
public enum ERewardType
{
	RT_None = 0,
	RT_Money = 1,
	RT_Gem = 2,
	RT_Car = 3,
	RT_Character = 4,
	RT_AtkItem = 5,
	RT_ShadowItem = 6,
	RT_ShieldItem = 7,
	RT_N2OItem = 8,
	RT_MysteriGift = 9,
}
