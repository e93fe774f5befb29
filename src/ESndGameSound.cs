public enum ESndGameSound
{
}
