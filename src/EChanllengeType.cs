/// <summary>
/// Kind of a challenge (ChanllengeData.mType); 0 is a career event.
/// </summary>
public enum EChanllengeType
{
	ECT_Quick = 1,
}
