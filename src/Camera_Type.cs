/// <summary>
/// Camera projection kinds: Perspective (0), the CreateCamera default, or Orthographic (1).
/// </summary>
public enum Camera_Type
{
	Perspective,
	Orthographic
}
