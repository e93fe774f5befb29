using System;

[Serializable]
public class G2C_GetRaidInfo : NetData
{
	/// <summary>
	/// Raid states as reply codes: OK shares its value with ServerReturnValue.CMD_ERROR_NO and
	/// NOT_OPEN with CMD_ERROR_INFO_NULL.
	/// </summary>
	public enum RaidInfo : uint
	{
		OK = 0,
		NOT_OPEN = 2,
		NEW_OPEN = 3,
	}

	public uint unRemainTime;
	public uint unKindId;
	public uint unMapId;
	public uint unCarId;

	public G2C_GetRaidInfo()
	{
	}

	public virtual uint GetRaidRemainTime()
	{
		return unRemainTime;
	}

	public virtual uint GetRaidKindId()
	{
		return unKindId;
	}

	public virtual uint GetRaidMapId()
	{
		return unMapId;
	}

	public virtual uint GetRaidCarId()
	{
		return unCarId;
	}
}
