/// <summary>
/// Effect element operation codes with fixed values: 23, then 25 to 32.
/// </summary>
public enum EffectElementOpType
{
	EEOT_CutOperate = 23,
	EEOT_PetAbility = 25,
	EEOT_ChangeProperty = 26,
	EEOT_GemStarShield = 27,
	EEOT_GemStarShieldHit = 28,
	EEOT_GemExplosion = 29,
	EEOT_CameraEffect = 30,
	EEOT_End = 31,
	EEOT_GetEnd = 32
}
