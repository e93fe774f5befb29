using System;

/// <summary>
/// What a gift code gives: the gift's name, gold, gems, and up to MAX_CDKEY_AWARD_ITEM_CNT items
/// (outer id and count in parallel tables; id 0 is an empty slot).
/// </summary>
[Serializable]
public class G2C_ExchangeCDKey : NetData
{
	public byte[] caGiftName;
	public uint unAwardCoin;
	public uint unAwardDiamond;
	public uint[] caItemID;
	public uint[] caItemCnt;

	[NonSerialized]
	public static readonly int caGiftName_SIZE = WebMsgParam.MAX_CDKEY_GIFT_NAME_LEN;
	[NonSerialized]
	public static readonly int caItemID_SIZE = WebMsgParam.MAX_CDKEY_AWARD_ITEM_CNT;
	[NonSerialized]
	public static readonly int caItemCnt_SIZE = WebMsgParam.MAX_CDKEY_AWARD_ITEM_CNT;

	public G2C_ExchangeCDKey()
	{
		caGiftName = new byte[caGiftName_SIZE];
		caItemID = new uint[caItemID_SIZE];
		caItemCnt = new uint[caItemCnt_SIZE];
	}

	public virtual string GetGiftName()
	{
		return StringEx.FromUnicodeByte(caGiftName);
	}
}
