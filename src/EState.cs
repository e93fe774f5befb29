public enum EState
{
}
