public enum EPropType
{
}
