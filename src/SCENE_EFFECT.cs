/// <summary>
/// Scene effects; YELLOW, fixed at 1, is the only value.
/// </summary>
public enum SCENE_EFFECT
{
	YELLOW = 1
}
