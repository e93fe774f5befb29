/*
 * Resolves host names asynchronously and caches one chosen address per name. ResolveHostName
 * starts a DNS request, the callback picks the address at the requested index and stores it, and
 * GetIPAddressByName reads the cache, returning IPAddress.Any until an entry exists. Starting a
 * request and storing its result are both serialized through one static lock shared by every
 * instance.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Collections.Generic;

[Serializable]
public class FendaVexDNS
{
    [Serializable]
    private class DNSLock
    {
        /// <summary>
        /// One process-wide monitor object, created once by the static constructor, so every Lock
        /// and Unlock call contends on the same lock.
        /// </summary>
        [NonSerialized]
        static object mMutexSocket;
        static DNSLock()
        {
            mMutexSocket = new object();
        }

        public static void Lock()
        {
            Monitor.Enter(mMutexSocket);
        }

        public static void Unlock()
        {
            Monitor.Exit(mMutexSocket);
        }
    }

    [NonSerialized]
    static FendaVexDNS mInstance = null;

    Dictionary<string, DNSGroup> mIPDict = null;

    public FendaVexDNS()
    {
        mIPDict = new Dictionary<string, DNSGroup>();
    }

    public static FendaVexDNS Instance()
    {
        if (mInstance == null) { mInstance = new FendaVexDNS(); }
        return mInstance;
    }

    /// <summary>
    /// IPAddress.Any doubles as the "not resolved" value: it is returned for a null or empty name
    /// and for a name with no cache entry yet, so callers compare against it to decide on a
    /// fallback.
    /// </summary>
    public virtual IPAddress GetIPAddressByName(string hostName)
    {
        if (string.IsNullOrEmpty(hostName)) { return IPAddress.Any; }
        DNSGroup group = GetDNSGroup(hostName);
        return group == null ? IPAddress.Any : group.mIP;
    }

    public virtual void ResolveHostName(string hostName)
    {
        if (string.IsNullOrEmpty(hostName)) { return; }
        ResolveHostName(hostName, 0);
    }

    public virtual void ResolveHostName(string hostName, int index)
    {
        // The cache is checked once without the lock and again under it, so a name already stored,
        // or stored by a callback between the two checks, starts no second lookup.
        if (GetDNSGroup(hostName) != null) { return; }

        GetHostAddressParam param = new GetHostAddressParam();
        param.mHostName = hostName;
        param.mSelectIndex = index;
        DNSLock.Lock();
        try
        {
            if (GetDNSGroup(hostName) != null)
            {
                DNSLock.Unlock();
                return;
            }
            Dns.BeginGetHostAddresses(hostName, GetHostAddress_Callback, param);
        }
        catch (Exception e)
        {
            DebugLog.Error(" host: " + hostName + "  E: " + e);
        }
        DNSLock.Unlock();
    }

    private void GetHostAddress_Callback(IAsyncResult ar)
    {
        IPAddress[] IPs = null;
        DNSLock.Lock();
        try
        {
            GetHostAddressParam param = ar.AsyncState as GetHostAddressParam;

            IPs = Dns.EndGetHostAddresses(ar);
            if (IPs == null)
            {
                DebugLog.Error("Unknow host: " + param.mHostName);
                DNSLock.Unlock();
                return;
            }

            DNSGroup group = new DNSGroup();
            group.mDNS = param.mHostName;
            group.mInterpretation = true;
            // An index outside the returned array, such as 2 when DNS gave two addresses, still
            // caches the name, but with a null address.
            if (param.mSelectIndex < 0 || param.mSelectIndex > IPs.Length - 1) { group.mIP = null; }
            else group.mIP = IPs[param.mSelectIndex];
            AddIPAddress(param.mHostName, group);
        }
        catch (Exception e)
        {
            DebugLog.Error("GetHostAddress Error-" + e);
        }
        DNSLock.Unlock();
    }

    public virtual void Clear()
    {
        mIPDict.Clear();
    }

    void AddIPAddress(string key, DNSGroup group)
    {
        // The first group stored for a key is kept and later ones are ignored, so a cached name
        // keeps its address until Clear is called.
        if (mIPDict.ContainsKey(key)) { return; }
        if (group == null) { DebugLog.Error("DNS Save Error"); }
        else mIPDict.Add(key, group);
    }

    DNSGroup GetDNSGroup(string key)
    {
        return mIPDict.ContainsKey(key) ? mIPDict[key] : null;
    }
}
