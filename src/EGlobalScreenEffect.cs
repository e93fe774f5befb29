public enum EGlobalScreenEffect
{
}
