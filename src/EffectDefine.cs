/// <summary>
/// Effect ids; EAS_PropFakeHit is fixed at 2.
/// </summary>
public enum EffectDefine
{
	EAS_PropFakeHit = 2
}
