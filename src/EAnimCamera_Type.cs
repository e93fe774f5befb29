/// <summary>
/// Two anim-camera kinds: StartARoundCamera (0) and LookOtherARoundCamera (1).
/// </summary>
public enum EAnimCamera_Type
{
	StartARoundCamera,
	LookOtherARoundCamera
}
