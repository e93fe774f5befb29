/// <summary>
/// Item types of the gift code rewards (itemType of the exchange config).
/// </summary>
public enum EIT
{
	EIT_PROP = 1,
	EIT_CARTYPE = 2,
	EIT_CARACTOR = 3,
	EIT_PET = 4,
	EIT_CRYTAL = 5,
}
