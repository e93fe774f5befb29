// The system the game runs on.
public enum EPlatform
{
	Win,
	Android,
}
