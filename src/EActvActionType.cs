/// <summary>
/// What the button of an activity does (server's activity list): nothing, open a page, take the
/// reward, or take the reward when it waits and otherwise open the page.
/// </summary>
public enum EActvActionType
{
	OnlyShow = 0,
	JumpTo = 1,
	AcptReward = 2,
	JumpOrAcptReward = 3,
}
