/// <summary>
/// Connection outcomes: Succeed (0) or Fail (1).
/// </summary>
public enum EConnectState
{
	Succeed,
	Fail,
}
