// Match type ids that a switch over an int names, so they are constants.
public class GameMatchType
{
	public const int GAME_TYPE_STORY = 1;
}
