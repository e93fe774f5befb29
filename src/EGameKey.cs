public enum EGameKey
{
}
