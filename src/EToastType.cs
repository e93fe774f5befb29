/// <summary>
/// Where a toast shows; the value is the position number a server toast carries.
/// </summary>
public enum EToastType
{
	Top = 0,
	Mid,
	Bot,
}
