/// <summary>
/// A mouse button by the number Input.GetMouseButton takes.
/// </summary>
public enum EUnityMouseBtn
{
	Left = 0,
	Right = 1,
	Middle = 2,
}
