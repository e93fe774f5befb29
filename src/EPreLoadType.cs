public enum EPreLoadType
{
}
