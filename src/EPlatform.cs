public enum EPlatform
{
}
