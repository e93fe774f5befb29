public enum EUM_MouseButton
{
}
