public enum ERewardType
{
}
