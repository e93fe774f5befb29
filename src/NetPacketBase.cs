using System;
using UnityEngine;

// SKELETON: declarations only, so that the build reaches the method bodies; the members are
// written for real from their callers.
[Serializable]
public class NetPacketBase
{
	public virtual NetPacketHeaderBase CreateHeader()
	{
		return default(NetPacketHeaderBase);
	}

	public virtual void DeleteHeader()
	{
	}
}
