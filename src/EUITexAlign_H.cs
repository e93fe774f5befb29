/// <summary>
/// Horizontal picture alignment that UIDraw.DrawTexture reads: Left 0, Center 1, Right 2.
/// </summary>
public enum EUITexAlign_H
{
	Left = 0,
	Center,
	Right,
}
