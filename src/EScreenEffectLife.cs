/// <summary>
/// Screen effect lifetimes: Alway (0) or LimitTime (1).
/// </summary>
public enum EScreenEffectLife
{
	Alway,
	LimitTime
}
