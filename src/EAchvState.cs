public enum EAchvState
{
}
