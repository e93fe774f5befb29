/// <summary>
/// Pet rarity as the pet config numbers it, best first (S to C).
/// </summary>
public enum EPetRarity
{
	PR_None = 0,
	PR_S = 1,
	PR_A = 2,
	PR_B = 3,
	PR_C = 4,
}
