public enum EGiftType
{
}
