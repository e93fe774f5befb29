/*
 * Holds the 8-byte message header: a uint total size at offset 0 and an int message id at offset
 * 4. Pack writes both at beginIndex of a caller's buffer, and UnPack reads them from the start of
 * a NetMessage's data. Each returns false, changing nothing, if the buffer is null or too short.
 */
using System;
using UnityEngine;

/// <summary>
/// Base header: the total message size (header and body) and the message id, 4 bytes each.
/// </summary>
[Serializable]
public class NetPacketHeaderBase
{
	[NonSerialized]
	public const int BASE_HEADER_SIZE = 8;

	protected uint mMessageSize;
	protected int mMsgId;

	public virtual uint GetMessageSize()
	{
		return mMessageSize;
	}

	public virtual void SetMessageSize(uint size)
	{
		mMessageSize = size;
	}

	public virtual int GetMsgId()
	{
		return mMsgId;
	}

	public virtual void SetMsgId(int id)
	{
		mMsgId = id;
	}

	public virtual bool Pack(byte[] data, int beginIndex)
	{
		if (data == null || data.Length < beginIndex + BASE_HEADER_SIZE)
			return false;
		// BitConverter uses the machine's byte order; on a little-endian device a size of 20
		// becomes 14 00 00 00.
		Buffer.BlockCopy(BitConverter.GetBytes(mMessageSize), 0, data, beginIndex, 4);
		Buffer.BlockCopy(BitConverter.GetBytes(mMsgId), 0, data, beginIndex + 4, 4);
		return true;
	}

	public virtual bool UnPack(NetMessage netPacket)
	{
		byte[] data = netPacket.GetBackData();
		if (data == null || data.Length < BASE_HEADER_SIZE)
			return false;
		mMessageSize = BitConverter.ToUInt32(data, 0);
		mMsgId = BitConverter.ToInt32(data, 4);
		return true;
	}

	public virtual uint GetSize()
	{
		return BASE_HEADER_SIZE;
	}
}
