// Index i names field i of SndUiSound, whose clips SoundManager loads by position.
public enum ESndUiSound
{
	None, ButtonClick, MainButtonClick, ReturnClick, Select, BeginMatch, Disable, OK, Cancel,
	GetReward, Purchase, EggMove, GetNewPet,
	_size
}
