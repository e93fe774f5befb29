// Index i names field i of SndCharacterSound, whose clips SoundManager loads by position.
public enum ESndCharacterSound
{
	None, XiongDa, XiongEr, XiaoXiongDa, YeRenXiongDa, XiaoXueXiong, XiaoXiongEr, DaGuangTou, JiJi,
	_size
}
