/// <summary>
/// Combo states: ECS_Suspend (0) and ECS_Begin (1).
/// </summary>
public enum EComboState
{
	ECS_Suspend,
	ECS_Begin
}
