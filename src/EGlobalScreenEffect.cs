/// <summary>
/// Screen-wide effects WindLine, ReverseIcon and SmallMapBg, numbered 0 to 2.
/// </summary>
public enum EGlobalScreenEffect
{
	WindLine,
	ReverseIcon,
	SmallMapBg
}
