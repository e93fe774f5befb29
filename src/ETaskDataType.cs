public enum ETaskDataType
{
}
