public enum ERANDOM_ITEM_TYPE
{
}
