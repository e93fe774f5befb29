/// <summary>
/// Currencies, also the keys of the currency task counters (WalletManager counts gold as 1 and
/// gems as 2).
/// </summary>
public enum ECurrencyType
{
	CT_GoldCoin = 1,
	CT_Gold = CT_GoldCoin,
	CT_Diamond = 2,
}
