public enum EAdditionReward
{
}
