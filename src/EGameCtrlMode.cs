// Career (Speed, KnockOut) and quick match (NormalMode, EliminateMode, SurvivalMode) name the same
// controllers that GameCtrlManager.BeginNewMatch starts, so they share their values; 0 is no mode.
public enum EGameCtrlMode
{
	NotPlaying = 0,
	NormalSpeed = 1,
	Speed = 1,
	NormalMode = 1,
	Survival = 2,
	SurvivalMode = 2,
	Eliminate = 3,
	KnockOut = 3,
	EliminateMode = 3,
	Tutorial = 4,
	Rank = 5,
	Gold = 6
}
