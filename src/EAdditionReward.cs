/// <summary>
/// Kinds of reward a privilege can raise.
/// </summary>
public enum EAdditionReward
{
	AR_GoldCoin,
	AR_Prop,
}
