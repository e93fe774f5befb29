public enum MessageString
{
}
