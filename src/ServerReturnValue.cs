/// <summary>
/// Reply codes of the raid request (the code field of the reply header).
/// </summary>
public enum ServerReturnValue : uint
{
	CMD_ERROR_NO = 0,
	CMD_GET_RAID_REQUEST_TIMEOUT = 1,
	CMD_ERROR_INFO_NULL = 2,
}
