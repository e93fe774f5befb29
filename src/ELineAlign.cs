/// <summary>
/// Where the objects of a rich-text line sit when the line is taller than they are.
/// </summary>
public enum ELineAlign
{
	Top = 0,
	Center,
	Bottom,
}
