/// <summary>
/// Car effect kinds numbered from 1: SpeedUp 1 through DRIFTING 4.
/// </summary>
public enum ECAR_EFFECT_TYPE
{
	SpeedUp = 1,
	SceneSpeedUp,
	SmallJet,
	DRIFTING
}
