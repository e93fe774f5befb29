public enum EScreenKey
{
}
