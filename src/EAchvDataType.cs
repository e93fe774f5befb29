/// <summary>
/// Achievement counters, numbered as the "type" of the achievement config, in the order of the
/// AchievementData fields.
/// </summary>
public enum EAchvDataType
{
	DT_None = 0,
	DT_Victor = 1,
	DT_CoinPick = 2,
	DT_CoinPay = 3,
	DT_UnlockCarCnt = 4,
	DT_ChestPick = 5,
	DT_N2OPick = 6,
	DT_UseShadowCnt = 7,
	DT_UseMissileCnt = 8,
	DT_UnlockRoleCnt = 9,
	DT_DiamondPay = 10,
}
