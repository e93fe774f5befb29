using System;

/// <summary>
/// Reply to a customer service message; the outcome is the reply code (EGEC), the body holds only
/// a reserved block.
/// </summary>
[Serializable]
public class G2C_SendCustomService : NetData
{
	public byte[] caReserve;

	[NonSerialized]
	public static readonly int caReserve_SIZE = WebMsgParam.SEND_CUSTOM_SERVICE_RESERVE_LEN;

	public G2C_SendCustomService()
	{
		caReserve = new byte[caReserve_SIZE];
	}
}
