/// <summary>
/// Prop kinds with fixed values 1 to 5; MissileProp is 5.
/// </summary>
public enum EPropType
{
	EPT_JSQ = 1,
	EPT_DDJ = 2,
	EPT_ZDFJQ = 3,
	EPT_ZB = 4,
	MissileProp = 5
}
