public enum ECareerLevelType
{
}
