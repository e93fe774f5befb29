/// <summary>
/// Task states as saved and configured: locked, in progress, reached (reward waiting), reward
/// taken. The daily pool takes the configs of state 2, which start in progress.
/// </summary>
public enum ETaskState
{
	State_Lock = 1,
	State_Unlock = 2,
	State_Finish = 3,
	State_Accepted = 4,
}
