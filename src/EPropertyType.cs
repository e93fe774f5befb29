public enum EPropertyType
{
}
