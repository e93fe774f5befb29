/// <summary>
/// An enum with no named values; only its default 0 exists.
/// </summary>
public enum EGameCtrlNotify
{
}
