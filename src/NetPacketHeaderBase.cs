using System;
using UnityEngine;

// SKELETON: declarations only, so that the build reaches the method bodies; the members are
// written for real from their callers.
[Serializable]
public class NetPacketHeaderBase
{
	public virtual bool Pack(byte[] data, int beginIndex)
	{
		return false;
	}

	public virtual bool UnPack(NetMessage netPacket)
	{
		return false;
	}

	public virtual uint GetSize()
	{
		return 0;
	}
}
