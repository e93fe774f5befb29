/// <summary>
/// State of an activity for this player; AS_OverTime is the page's name of AS_Overdue.
/// </summary>
public enum EActivityState
{
	AS_None = 0,
	AS_Active = 1,
	AS_WaitForReward = 2,
	AS_Finished = 3,
	AS_Overdue = 4,
	AS_OverTime = AS_Overdue,
}
