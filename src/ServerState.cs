/*
 * Defines an empty client-switch request and a response carrying one ClientSwitchInfo, which the
 * response's constructor creates. ClientSwitchInfo holds an id, 50-byte switch and attribute
 * lists, and two 52-byte chest buffers.
 */
using System;

[System.Serializable]
public class C2G_GetClientSwitch : NetData
{
	public C2G_GetClientSwitch()
	{
	}

}


[System.Serializable]
public class ClientSwitchInfo : NetData
{
    public uint unSPId;
	public byte[] ucaSwitchList;
    public byte[] ucaSwitchAttr;
    public byte[] ucaChestKey;
    public byte[] ucaChestNumber;

	[System.NonSerialized]
	public static readonly int ucaSwitchList_SIZE = 50;
    [System.NonSerialized]
    public static readonly int ucaSwitchAttr_SIZE = 50;
    [System.NonSerialized]
    public static readonly int ucaChestKey_SIZE   = 52;
    [System.NonSerialized]
    public static readonly int ucaChestNumber_SIZE = 52;

	public ClientSwitchInfo()
	{
		ucaSwitchList     = new byte[ucaSwitchList_SIZE];
        // Sized with ucaSwitchList_SIZE. Both constants are 50, so the attribute list matches the
        // switch list length.
        ucaSwitchAttr     = new byte[ucaSwitchList_SIZE];
        ucaChestKey       = new byte[ucaChestKey_SIZE];
        ucaChestNumber    = new byte[ucaChestNumber_SIZE];
	}
}


[System.Serializable]
public class G2C_GetClientSwitch : NetData
{
	public ClientSwitchInfo kClientSwitch;
	
	public G2C_GetClientSwitch()
	{
		kClientSwitch = new ClientSwitchInfo();
	}
}
