/// <summary>
/// Match types of the free matches (the matchType of their config), the EMATCH_TYPE values: the
/// free speed race is the Against race, since 1 (normal speed) is the story race.
/// </summary>
public enum EChanllengeMatchType
{
	ECMT_Survival = EMATCH_TYPE.Survival,
	ECMT_Eliminate = EMATCH_TYPE.Eliminate,
	ECMT_Speed = EMATCH_TYPE.Against,
}
