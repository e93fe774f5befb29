using System;

/// <summary>
/// A message to customer service (UTF-16 text in a fixed field) and a reserved block.
/// </summary>
[Serializable]
public class C2G_SendCustomService : NetData
{
	public byte[] caContent;
	public byte[] caReserve;

	[NonSerialized]
	public static readonly int caContent_SIZE = WebMsgParam.MAX_CUSTOM_SERVICE_CONTENT;
	[NonSerialized]
	public static readonly int caReserve_SIZE = WebMsgParam.SEND_CUSTOM_SERVICE_RESERVE_LEN;

	public C2G_SendCustomService()
	{
		caContent = new byte[caContent_SIZE];
		caReserve = new byte[caReserve_SIZE];
	}

	public C2G_SendCustomService(string content) : this()
	{
		StringEx.ToUnicodeByte(content, caContent);
	}
}
