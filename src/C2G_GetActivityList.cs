using System;

/// <summary>
/// Asks for the activities of this client version (four version bytes).
/// </summary>
[Serializable]
public class C2G_GetActivityList : NetData
{
	public byte[] uchArrVersion;

	[NonSerialized]
	public static readonly int uchArrVersion_SIZE = WebMsgParam.MAX_VERSION_LENGTH;

	public C2G_GetActivityList()
	{
		uchArrVersion = new byte[uchArrVersion_SIZE];
	}

	public C2G_GetActivityList(byte v0, byte v1, byte v2, byte v3)
	{
		uchArrVersion = new byte[] { v0, v1, v2, v3 };
	}
}
