/// <summary>
/// Three camera modes: Player (0), Free (1) and Movie (2).
/// </summary>
public enum CameraMode
{
	Player,
	Free,
	Movie
}
