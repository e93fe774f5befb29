/*
 * Pairs a server-info request that carries only the build version with a response that holds a
 * server address, a 512-byte website buffer and an operation type. The response getters expose
 * these as an int, a string, an IPAddress and a port.
 */
using System;
using System.Net;

[System.Serializable]
public class C2G_ServerInfo : NetData
{
    public byte[] uchArrVersion;

    [System.NonSerialized]
    public static readonly int uchArrVersion_SIZE = 4;
    public C2G_ServerInfo()
    {
        uchArrVersion = new byte[uchArrVersion_SIZE];
        // Replaces the 4-byte array just allocated with the array VersionManager returns.
        uchArrVersion = VersionManager.Instance().GetVersion();
    }
}


[System.Serializable]
public class G2C_ServerInfo : NetData
{
    public NetAddr kServerInfo;
    public byte[]  uchArrWebSite; 
    public byte    uchOPType;
    //        当uchOPType为：'0'则值为版本号不对
    // 当uchOPType为: '1'则值为网址，其他则值为游戏服务器地址以及广播服务器等
    // 填充数组的话都用非unicode，网址和版本号后面要用0补齐到4字节对齐
    
    [System.NonSerialized]
    public static readonly int uchArrWebSite_SIZE = 512;
    
    public G2C_ServerInfo()
   {
       kServerInfo  = new NetAddr();
       uchArrWebSite= new byte[uchArrWebSite_SIZE];
   }
   

    public virtual int GetOPType()
    {
        return System.Convert.ToInt32( uchOPType );
    }

    public virtual String GetWebSite()
    {
       return StringEx.FromUnicodeByte(uchArrWebSite);
    }

    public virtual NetAddr GetServerInfo()
    {
        return kServerInfo;
    }


    public virtual IPAddress GetIP()
    {
       // IPAddress treats the 4-byte buffer as an IPv4 address. It throws if the array is null or
       // its length is neither 4 nor 16.
       return new IPAddress(kServerInfo.ucaIp);
    }


    public virtual ushort GetPort()
    {
        return kServerInfo.ushPort; 
    }

}
