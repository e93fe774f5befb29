/*
 * Loads a host name, a fallback IP and a port from a CSV file at construction and starts resolving
 * the host name. GetIP then hands out the resolved address once it is cached, and the configured
 * IP until then.
 */
using System;
using System.Net;

[Serializable]
public class IPManager
{
    [NonSerialized]
    static IPManager mInstance = null;

    readonly string CONFIG_PATH = "config/ip.csv";

    string mDNS = string.Empty;
    IPAddress mIP;
    int mPort;

    public IPManager()
    {
        LoadTable();
    }

    public static IPManager Instance()
    {
        if (mInstance == null) { mInstance = new IPManager(); }
        return mInstance;
    }

    public virtual void Init()
    {
        GetIP();
    }

    public virtual IPAddress GetIP()
    {
        IPAddress ip = FendaVexDNS.Instance().GetIPAddressByName(mDNS);
        return ip == IPAddress.Any ? mIP : ip;
    }

    public virtual int GetPort()
    {
        return mPort;
    }

    /// <summary>
    /// The first line holds the host name; the second holds the fallback IP followed by the port.
    /// If the file can't be read, mDNS stays empty and the resolve call returns at once.
    /// </summary>
    void LoadTable()
    {
        Csv csv = new Csv(CONFIG_PATH);
        if (csv.CanRead())
        {
            mDNS = csv.ReadString();
            csv.NextLine();
            mIP = IPAddress.Parse(csv.ReadString());
            mPort = csv.ReadInt();
        }
        FendaVexDNS.Instance().ResolveHostName(mDNS);
        csv.Close();
        csv = null;
    }
}
