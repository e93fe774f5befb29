/*
 * Holds a user id together with client and server timestamps, as a NetData subclass.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class NM_RequestTimeStamp : NetData
{
	public uint mUserId;
	public ulong mClientTimestamp;
	public ulong mServerTimestamp;
}
