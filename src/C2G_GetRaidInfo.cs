using System;

/// <summary>
/// Raid request; the type is a RAID_REQUEST_TYPE (query or start).
/// </summary>
[Serializable]
public class C2G_GetRaidInfo : NetData
{
	public byte ucRequestType;

	public C2G_GetRaidInfo()
	{
	}

	public C2G_GetRaidInfo(byte requestType)
	{
		ucRequestType = requestType;
	}
}
