public enum EGameMode
{
}
