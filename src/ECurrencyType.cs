public enum ECurrencyType
{
}
