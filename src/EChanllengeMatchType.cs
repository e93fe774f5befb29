public enum EChanllengeMatchType
{
}
