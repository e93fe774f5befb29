public enum ActorType
{
}
