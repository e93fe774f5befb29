using System;
using UnityEngine;

/// <summary>
/// A header and a body. Built to send: SetMsgId, SetBackData, Pack (sizes the header), then
/// PackMessage gives the wire bytes. Built from a received NetMessage: the body is the message
/// bytes after the header (so it can be decoded first), and UnPack reads the header and leaves
/// the body as the message's back data.
/// </summary>
[Serializable]
public class NetPacketBase
{
	protected NetPacketHeaderBase mHeader;
	protected byte[] mBackData;
	[NonSerialized]
	protected NetMessage mMessage;

	public NetPacketBase()
	{
		mHeader = CreateHeader();
	}

	public NetPacketBase(NetMessage netMsg)
	{
		mHeader = CreateHeader();
		mMessage = netMsg;
		byte[] data = netMsg.GetBackData();
		int headerSize = (int)mHeader.GetSize();
		if (data != null && data.Length >= headerSize)
		{
			mBackData = new byte[data.Length - headerSize];
			Buffer.BlockCopy(data, headerSize, mBackData, 0, mBackData.Length);
		}
	}

	public virtual NetPacketHeaderBase CreateHeader()
	{
		return new NetPacketHeaderBase();
	}

	public virtual void DeleteHeader()
	{
		mHeader = null;
	}

	public virtual NetPacketHeaderBase GetHeader()
	{
		return mHeader;
	}

	public virtual int GetMsgId()
	{
		return mHeader.GetMsgId();
	}

	public virtual void SetMsgId(int id)
	{
		mHeader.SetMsgId(id);
	}

	public virtual byte[] GetBackData()
	{
		return mBackData;
	}

	public virtual void SetBackData(byte[] data)
	{
		mBackData = data;
	}

	public virtual bool Pack()
	{
		if (mHeader == null)
			return false;
		mHeader.SetMessageSize(mHeader.GetSize() + (uint)(mBackData == null ? 0 : mBackData.Length));
		return true;
	}

	/// <summary>
	/// The wire bytes: header, then the body as it is now (encoded if Encode ran).
	/// </summary>
	public virtual byte[] PackMessage()
	{
		if (mHeader == null)
			return null;
		byte[] data = new byte[mHeader.GetMessageSize()];
		if (!mHeader.Pack(data, 0))
			return null;
		if (mBackData != null)
			Buffer.BlockCopy(mBackData, 0, data, (int)mHeader.GetSize(), mBackData.Length);
		return data;
	}

	public virtual bool UnPack()
	{
		if (mMessage == null || mHeader == null || mBackData == null)
			return false;
		if (!mHeader.UnPack(mMessage) || mHeader.GetMessageSize() != mMessage.GetTotalMessageSize())
			return false;
		mMessage.SetBackData(mBackData);
		return true;
	}
}
