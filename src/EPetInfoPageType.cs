public enum EPetInfoPageType
{
}
