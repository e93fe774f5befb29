public enum EUITexDrawType
{
}
