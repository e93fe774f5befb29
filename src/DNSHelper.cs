/*
 * Two serializable data holders: DNSGroup pairs a host string, empty at construction, with an
 * IPAddress and a flag; GetHostAddressParam pairs a host name with an index.
 */
using UnityEngine;
using System.Net.Sockets ;
using System.Net ;
using System;

[Serializable]
public class DNSGroup
{
	public string mDNS ;
	public IPAddress mIP ;
	public bool mInterpretation ;
	
	public DNSGroup()
	{
		mDNS = string.Empty;
	}
}
[Serializable]
public class GetHostAddressParam
{
	public string mHostName;
	public int mSelectIndex;
}
