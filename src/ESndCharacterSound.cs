public enum ESndCharacterSound
{
}
