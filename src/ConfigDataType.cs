public enum ConfigDataType
{
}
