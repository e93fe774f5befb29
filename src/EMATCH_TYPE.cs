// The career child's match type id (config): 1 speed, 2 survival, 3 knock-out, 4 against.
public enum EMATCH_TYPE
{
	NormalSpeed = 1,
	Survival = 2,
	Eliminate = 3,
	Against = 4
}
