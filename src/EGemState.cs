/// <summary>
/// State of a gold or gem pack (state of its config): hidden, offered.
/// </summary>
public enum EGemState
{
	State_Lock = 0,
	State_Unlock = 1,
}
