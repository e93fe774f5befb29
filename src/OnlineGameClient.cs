/*
 * Wraps outgoing payloads in OnlinePacket headers that carry the command id, the device id and the
 * platform id, then packs and sends them over the base client's socket. A lighter SendPacketBase
 * path sends only the command id and the payload in a NetPacketBase. NetworkManager keeps the
 * session id and a static field keeps the user id, so every instance shares both.
 */
using System;

[Serializable]
public class OnlineGameClient : GameClient
{
    [NonSerialized]
    static uint mSendUserId = 0;

    /// <summary>
    /// 100 * 1024 = 102400 bytes.
    /// </summary>
    [NonSerialized]
    public readonly static int REV_BUFF_SIZE = 100 * 1024;

    [NonSerialized]
    public readonly static int PROCESS_BUFF_SIZE = 100 * 1024;

    public OnlineGameClient(int receiveBuffSize, int processBuffSize)
        : base( receiveBuffSize, processBuffSize )
    {

    }

    /// <summary>
    /// Returns 0 after passing the id to NetworkManager.
    /// </summary>
    static public int SetSessionId( ulong sessionId )
    {
        NetworkManager.SetSessionId( sessionId );
        return 0;
    }

    static public ulong GetSessionId()
    {
        return NetworkManager.GetSessionId();
    }

    static public void SetUserId( uint userid )
    {
        mSendUserId = userid;
    }

    static public uint GetUserId()
    {
        return mSendUserId;
    }

    override public bool SendData(int cmd, byte[] data)
    {
        // Routes the plain byte[] send into the checksummed and encoded packet path below; through
        // the base class, every NetData send and every send without a payload arrives here as
        // well.
        return SendData(cmd, 0, 0, 0, data);
    }

    override public bool SendData(int cmd, uint userId, byte[] data)
    {
        return SendData(cmd, userId, 0, 0, 0, data);
    }

    virtual public bool SendData(int cmd, int param1, int param2, int param3, NetData data)
    {
        return SendData(cmd, param1, param2, param3, data.GetBytes());
    }

    /// <summary>
    /// The steps run in a fixed order: the header and payload are set, a checksum over the whole
    /// payload is stored as the key code, the packet is packed and then encoded, and it is sent
    /// only if both steps succeed. A null socket, a failed pack or a failed encode returns false
    /// without sending.
    /// </summary>
    virtual public bool SendData(int cmd, int param1, int param2, int param3, byte[] data)
    {
        if (GetSocket() == null)
        {
            DebugLog.Error("SendData: Socket is null.");
            return false;
        }

        OnlinePacket packet = new OnlinePacket();
        packet.SetMsgId(cmd);
        packet.SetIMEICode(SysInfo.GetDeviceId());
        packet.SetSpId(VersionManager.Instance().GetPlatformId());
        packet.SetCode(0);
        packet.SetBackData(data);
        packet.SetKeyCode(DataEncoder.FendaVexEncode.CheckSum(data, data.Length));   
        if (!packet.Pack())
        {
            DebugLog.Error("Pack data fail");
            return false;
        }

        if (!packet.Encode())
        {
            DebugLog.Error("Encode Data Fail");
            return false;
        }

        return SendNetMessage(packet);
    }

    public virtual bool SendData(int cmd, uint userId, int param1, int param2, int param3, NetData data)
    {
        return SendData(cmd, userId, param1, param2, param3, data.GetBytes());
    }

    public virtual bool SendData(int cmd, uint userId, int param1, int param2, int param3, byte[] data)
    {
        if (GetSocket() == null)
        {
            DebugLog.Error("SendData: Socket is null.");
            return false;
        }

        OnlinePacket packet = new OnlinePacket();
        packet.SetMsgId(cmd);
        packet.SetIMEICode(SysInfo.GetDeviceId());
        packet.SetSpId(VersionManager.Instance().GetPlatformId());
        packet.SetCode(0);
        packet.SetBackData(data);
        // Sets the same header as the overload above, but sends the packet straight after Pack,
        // with no key code set and no Encode step.
        if (!packet.Pack())
        {
            DebugLog.Error("Pack data fail");
            return false;
        }

        return SendNetMessage(packet);
    }

    public virtual bool SendPacketBase(int cmd, NetData data)
    {
        return data != null ? SendPacketBase(cmd, data.GetBytes()) : false;
    }

    /// <summary>
    /// Null data returns false; otherwise the packet carries only the command id and the payload,
    /// and it is sent only if Pack succeeds.
    /// </summary>
    public virtual bool SendPacketBase(int cmd, byte[] data)
    {
        if (data == null) { return false; }

        NetPacketBase packet = new NetPacketBase();
        packet.SetMsgId(cmd);
        packet.SetBackData(data);
        return packet.Pack() ? SendNetMessage(packet) : false;
    }

    void PrintLogCMD(int cmd)
    {
        try
        {
            DebugLog.Log("Send Cmd: " + cmd);
        }
        catch (Exception)
        {
            DebugLog.Log("Send Cmd: " + cmd );
        }
    }

    override protected void OnReceiveData(NetMessage message)
    {

    }

    override protected void OnConnectStateChanged(EConnectState state)
    {

    }

    override protected void OnDisconnected(EDisconnectReason reason)
    {

    }
}
