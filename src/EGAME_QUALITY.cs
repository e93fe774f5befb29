public enum EGAME_QUALITY
{
}
