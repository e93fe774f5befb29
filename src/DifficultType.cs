/// <summary>
/// Difficulty levels; Normal, with value 0, is the only one.
/// </summary>
public enum DifficultType
{
	Normal
}
