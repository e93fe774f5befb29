public enum ESndBgMusic
{
}
