public enum ESndUiSound
{
}
