using System;

/// <summary>
/// Sends a gift code (UTF-16 text in a fixed field).
/// </summary>
[Serializable]
public class C2G_ExchangeCDKey : NetData
{
	public byte[] caCDKey;

	[NonSerialized]
	public static readonly int caCDKey_SIZE = WebMsgParam.MAX_CDKEY_LEN;

	public C2G_ExchangeCDKey()
	{
		caCDKey = new byte[caCDKey_SIZE];
	}

	public C2G_ExchangeCDKey(string cdKey) : this()
	{
		StringEx.ToUnicodeByte(cdKey, caCDKey);
	}
}
