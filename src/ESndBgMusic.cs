// Index i names field i of SndBgMusic, whose clips SoundManager loads by position.
public enum ESndBgMusic
{
	None, MainMenu, Music1, Music2, Music3, Boss,
	_size,
	Max = _size
}
