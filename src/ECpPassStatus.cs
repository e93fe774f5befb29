/// <summary>
/// Three pass statuses: ECPS_NONE 0, ECPS_POSITIVE 1, ECPS_NAGATIVE 2.
/// </summary>
public enum ECpPassStatus
{
	ECPS_NONE,
	ECPS_POSITIVE,
	ECPS_NAGATIVE
}
