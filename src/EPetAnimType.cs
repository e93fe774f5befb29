/// <summary>
/// Pet animations; the clip played is the member's name in lower case ("idle").
/// </summary>
public enum EPetAnimType
{
	None,
	Idle,
}
