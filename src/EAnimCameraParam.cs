/// <summary>
/// Anim-camera parameter ids; EACP_LOOK_AROUND is fixed at 10002.
/// </summary>
public enum EAnimCameraParam
{
	EACP_LOOK_AROUND = 10002
}
