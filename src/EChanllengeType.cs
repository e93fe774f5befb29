public enum EChanllengeType
{
}
