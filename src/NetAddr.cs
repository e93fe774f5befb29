/*
 * Holds a 4-byte IP address and a port, and counts the address as valid whenever the port is
 * non-zero, whatever the IP bytes are.
 */
using System;

[System.Serializable]
public class NetAddr : NetData
{
    public  byte[] ucaIp;
    public ushort ushPort;

    [System.NonSerialized]
    public static readonly int ucaIp_SIZE = 4;

    
    public NetAddr()
    {
        ucaIp = new byte[ucaIp_SIZE];
    }
    
    public virtual bool IsVaild()
    {
        if (ushPort == 0)
            return false;
        
        return true;
    }
}
