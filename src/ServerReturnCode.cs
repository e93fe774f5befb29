/// <summary>
/// The code field of a reply header (OnlinePacketHeader.mCode).
/// </summary>
public enum ServerReturnCode : uint
{
	Success = 0,
	ServerBusy = 1001,
	ValidNotPass = 1002,
	CLIENT_VER_NOT_MATCH = 1003,
}
