using System;
using System.Net;

/// <summary>
/// One whole message taken from a byte stream: the base header's size field (the first four
/// bytes) gives its length. The back data is the message bytes, until a packet's UnPack replaces
/// it with the body.
/// </summary>
[Serializable]
public class NetMessage
{
	byte[] mBackData;
	int mTotalMessageSize;
	[NonSerialized]
	EndPoint mSender;

	public NetMessage(byte[] data)
	{
		mBackData = data;
		mTotalMessageSize = data.Length;
	}

	/// <summary>
	/// Returns the message at the start of buff, or null while the bytes there do not yet hold a
	/// whole message.
	/// </summary>
	public static NetMessage UnPackMessage(byte[] buff, int start, int size)
	{
		int headerSize = NetPacketHeaderBase.BASE_HEADER_SIZE;
		if (buff == null || size < headerSize)
			return null;
		int messageSize = (int)BitConverter.ToUInt32(buff, start);
		if (messageSize < headerSize || messageSize > size)
			return null;
		byte[] data = new byte[messageSize];
		Buffer.BlockCopy(buff, start, data, 0, messageSize);
		return new NetMessage(data);
	}

	public virtual byte[] GetBackData()
	{
		return mBackData;
	}

	public virtual int GetBackDataSize()
	{
		return mBackData == null ? 0 : mBackData.Length;
	}

	public virtual void SetBackData(byte[] data)
	{
		mBackData = data;
	}

	/// <summary>
	/// Bytes the message took from the stream, header included.
	/// </summary>
	public virtual int GetTotalMessageSize()
	{
		return mTotalMessageSize;
	}

	public virtual void SetSender(EndPoint sender)
	{
		mSender = sender;
	}

	public virtual EndPoint GetSender()
	{
		return mSender;
	}
}
