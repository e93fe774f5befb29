/// <summary>
/// Character animations; the clip played is the member's name in lower case ("drive").
/// </summary>
public enum ECharacterAnimType
{
	None,
	Drive,
	SpeedUP,
	TurnLeft,
	TurnRight,
	UseItem,
	Finish,
}
