/// <summary>
/// Skills of characters and pets, numbered as the "type" of their skill config.
/// </summary>
public enum ESkillType
{
	ST_None = 0,
	ST_MaxSpeedAdd = 1,
	ST_AccelerAdd = 2,
	ST_N2OAdd = 3,
	ST_CrashAdd = 4,
	ST_CrashSpeedUp = 5,
	ST_DriftSpeedUp = 6,
	ST_GoldAdd = 7,
	ST_DoubleGold = 8,
	ST_N2OTimeAdd = 9,
	ST_ShadowTimeAdd = 10,
	ST_MisTimeAdd = 11,
	ST_ExtraAccTimeAdd = 12,
	ST_GetPropRatioUp = 13,
	ST_GetShadowFree = 14,
	ST_FreeProp = 15,
	ST_AntiSpeedDown = 16,
}
