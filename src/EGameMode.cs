/// <summary>
/// Game modes: None 0, Standalone 1, Online 2.
/// </summary>
public enum EGameMode
{
	None,
	Standalone,
	Online
}
