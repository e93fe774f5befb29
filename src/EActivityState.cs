public enum EActivityState
{
}
