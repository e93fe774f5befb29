/// <summary>
/// Kind of the raid's prize, the id of the free match career it is raced in; none is 0.
/// </summary>
public enum EGetItemKindID
{
	EGIKI_NONE = 0,
}
