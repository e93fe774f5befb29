public enum EToastType
{
}
