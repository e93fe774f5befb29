/// <summary>
/// Achievement states as saved and configured: locked, in progress, reached (reward waiting),
/// reward taken.
/// </summary>
public enum EAchvState
{
	State_Lock = 0,
	State_Unlock = 1,
	State_Finish = 2,
	State_Accepted = 3,
}
