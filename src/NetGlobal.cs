/*
 * CMD_GET_RAID is a compile-time int copy of eWebMSGID.eWebCmd_GetRaidInfo.
 */
using System;

[Serializable]
public class NetGlobal
{
	public const int CMD_GET_RAID = (int)eWebMSGID.eWebCmd_GetRaidInfo;
}
