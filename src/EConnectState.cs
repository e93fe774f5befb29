public enum EConnectState
{
}
