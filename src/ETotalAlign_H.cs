/// <summary>
/// Horizontal alignment: Left 0, Center 1, Right 2.
/// </summary>
public enum ETotalAlign_H
{
	Left = 0,
	Center,
	Right,
}
