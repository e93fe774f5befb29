/// <summary>
/// Three freeze event kinds, numbered 0 to 2.
/// </summary>
public enum EFreezeEventType
{
	FreezePropHitSound,
	FreezePetSkillEffect,
	FreezeRequestActivity
}
