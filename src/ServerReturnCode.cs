public enum ServerReturnCode
{
}
