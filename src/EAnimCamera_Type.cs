public enum EAnimCamera_Type
{
}
