using System;

/// <summary>
/// The packet body coding: a 16-bit checksum of the plain body (sent in the header's key code) and
/// an in-place byte mask that Encode and Decode apply alike.
/// </summary>
[Serializable]
public class FendaVexEncode
{
	/// <summary>
	/// Ids of the chest, winner and customer service requests (the reply carries the same id).
	/// </summary>
	public enum EGameItem_CSMsgID
	{
		CSIDLottery_GetChestInfo = eWebMSGID.eWebCmd_GetLotteryChestInfo,
		CSID_Lottery_Open = eWebMSGID.eWebCmd_OpenLotteryChest,
		CSID_UploadCSRegData = eWebMSGID.eWebCmd_SendCustomService,
		CSID_Lottery_QQ_Sent = eWebMSGID.eWebCmd_UploadUserInfo,
	}

	public virtual ushort CheckSum(byte[] data, int length)
	{
		uint sum = 0;
		for (int i = 0; i < length; i++)
			sum += data[i];
		return (ushort)(sum & 0xFFFF);
	}

	public virtual void EncodeData(byte[] data, int length)
	{
		for (int i = 0; i < length; i++)
			data[i] ^= (byte)(0x5A + i * 7);
	}

	public virtual void DecodeData(byte[] data, int length)
	{
		EncodeData(data, length);
	}
}
