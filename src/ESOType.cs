/// <summary>
/// ESOT_Box, fixed at 1, is the only value; 0 is unnamed.
/// </summary>
public enum ESOType
{
	ESOT_Box = 1
}
