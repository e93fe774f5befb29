public enum ETimeType
{
}
