public enum EUITexAlign_H
{
}
