/// <summary>
/// Vertical alignment: Top 0, Center 1, Bottom 2.
/// </summary>
public enum ETotalAlign_V
{
	Top = 0,
	Center,
	Bottom,
}
