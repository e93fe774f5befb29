public enum ESOType
{
}
