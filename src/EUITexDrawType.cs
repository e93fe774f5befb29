/// <summary>
/// Normal draws a texture at its own size (placed by the alignment), Stretch fills the rect.
/// </summary>
public enum EUITexDrawType
{
	Normal = 0,
	Stretch,
}
