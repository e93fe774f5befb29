public enum EGiftID
{
}
