public enum ETaskState
{
}
