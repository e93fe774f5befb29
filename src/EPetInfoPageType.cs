/// <summary>
/// The view the pet information page shows.
/// </summary>
public enum EPetInfoPageType
{
	IF_None,
	IF_UpgradePage,
	IF_AwardPage,
	IF_GetPage,
}
