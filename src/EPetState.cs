/// <summary>
/// Pet state as saved: not owned, owned.
/// </summary>
public enum EPetState
{
	PS_None = 0,
	PS_Unlock = 1,
}
