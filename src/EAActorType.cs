public enum EAActorType
{
}
