/// <summary>
/// Property kinds: PropAcc 1, PropAttack 2, PropShadow 3, PropShield 4.
/// </summary>
public enum EPropertyType
{
	PropAcc = 1,
	PropAttack = 2,
	PropShadow = 3,
	PropShield = 4
}
