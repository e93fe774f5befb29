/// <summary>
/// Weather forms with fixed values: RAIN 1, LEAF 2, YELLOW 3.
/// </summary>
public enum WEATHER_FORM
{
	RAIN = 1,
	LEAF = 2,
	YELLOW = 3
}
