/// <summary>
/// Race kinds as keys of the match task counters: the normal race counts as 9, the rank race as
/// 13, and every race also counts as 15.
/// </summary>
public enum ECareerLevelType
{
	CT_Eliminate = 11,
	CT_Nitro = 15,
}
