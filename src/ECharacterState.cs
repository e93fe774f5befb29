/// <summary>
/// Character state as saved and configured: not owned, owned.
/// </summary>
public enum ECharacterState
{
	CS_None = 0,
	CS_Unlock = 1,
}
