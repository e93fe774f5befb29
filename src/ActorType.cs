// Actor kinds stored in CoEffectActor.mType (an int); the values follow EffecctActorType.
public static class ActorType
{
	public const int AT_CRAFT = 5;
	public const int AT_CHARACTER = 6;
	public const int AT_PET = 8;
}
