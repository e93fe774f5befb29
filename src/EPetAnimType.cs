public enum EPetAnimType
{
}
