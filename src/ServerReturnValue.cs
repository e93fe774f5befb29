public enum ServerReturnValue
{
}
