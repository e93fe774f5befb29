public enum GameMatchType
{
}
