/// <summary>
/// How a UiAnimBox blinks: Flash switches its alpha at once, Fade eases toward it.
/// </summary>
public enum EANIM_BOX_TYPE
{
	Flash = 0,
	Fade,
}
