/// <summary>
/// Activity kinds as the server's activity list numbers them.
/// </summary>
public enum EActivityType
{
	SumLogin = 1,
	FirstPay = 2,
	UnlockCharacter = 3,
	UnlockCar = 4,
	UnlockGift = 5,
	MonthCard = 6,
}
