public enum EDisconnectReason
{
}
