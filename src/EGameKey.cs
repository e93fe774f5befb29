// The game's actions; InputManager counts the valid ones as 1..4.
public enum EGameKey
{
	None = 0,
	Left = 1,
	Right = 2,
	Accelerate = 3,
	Back = 4,
}
