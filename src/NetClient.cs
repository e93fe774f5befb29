using System;
using UnityEngine;

// SKELETON: declarations only, so that the build reaches the method bodies; the members are
// written for real from their callers.
[Serializable]
public class NetClient
{
	protected virtual void OnConnectStateChanged(EConnectState state)
	{
	}

	protected virtual void OnDisconnected(EDisconnectReason reason)
	{
	}

	protected virtual void OnReceiveData(NetMessage message)
	{
	}
}
