public enum ConfigType
{
}
