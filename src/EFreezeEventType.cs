public enum EFreezeEventType
{
}
