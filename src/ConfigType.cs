/// <summary>
/// Config formats; JS, with value 0, is the only one.
/// </summary>
public enum ConfigType
{
	JS,
}
