/// <summary>
/// Combo kinds: ECT_None is 0, the three craft combos 1 to 3.
/// </summary>
public enum EComboType
{
	ECT_None,
	ECT_CraftDrift,
	ECT_CraftCrash,
	ECT_CraftSurpass
}
