/// <summary>
/// Vertical picture alignment that UIDraw.DrawTexture reads: Top 0, Center 1, Bottom 2.
/// </summary>
public enum EUITexAlign_V
{
	Top = 0,
	Center,
	Bottom,
}
