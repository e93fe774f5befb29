/// <summary>
/// A mouse button by the number Unity's Event.button gives it.
/// </summary>
public enum EUM_MouseButton
{
	Left = 0,
	Right = 1,
	Middle = 2,
}
