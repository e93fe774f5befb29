public enum EAchvDataType
{
}
