public enum EUITexAlign_V
{
}
