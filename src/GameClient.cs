/*
 * Base client whose SendData overloads convert their payload to a byte array and funnel into two
 * byte[] overloads, one with a user id and one without, which a subclass must override. The
 * receive and connection-state hooks are left empty. It holds at most one observer at a time.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class GameClient : NetClient
{
    protected IGameClientObserver mGameClientObserver = null;

    public GameClient( int receiveBuffSize, int processBuffSize )
        : base( receiveBuffSize, processBuffSize )
    {

    }

    virtual public bool RegisterNotify(IGameClientObserver notify)
    {
        mGameClientObserver = notify;
        return true;
    }

    /// <summary>
    /// Clears the observer whatever argument is passed, since only one is held.
    /// </summary>
    virtual public bool UnregisterNotify(IGameClientObserver notify)
    {
        mGameClientObserver = null;
        return true;
    }

    virtual public bool SendData( int cmd, byte[] data )
    {
        DebugLog.Error("must be override by child!");
        return false;
    }

    virtual public bool SendData( int cmd )
    {
        // A command without a payload reaches the byte[] overload with data set to null.
        byte[] data = null;
        return SendData(cmd, data);
    }

    virtual public bool SendData( int cmd, NetData data )
    {
        return SendData(cmd, data.GetBytes());
    }

    virtual public bool SendData(int cmd, uint userId, byte[] data)
    {
        DebugLog.Error("must be override by child!");
        return false;
    }

    virtual public bool SendData(int cmd, uint userId, NetData data)
    {
        return SendData(cmd, userId, data.GetBytes());
    }

    virtual public bool SendData( int cmd, NetData[] netDataList )
    {
        // The items are serialized in array order and joined with no separator or count, so two
        // 8-byte items become one 16-byte payload.
        List<byte> dataList = new List<byte>();
        for (int i = 0; i < netDataList.Length; i++)
        {
            dataList.AddRange(netDataList[i].GetBytes());
        }
        return SendData(cmd, dataList.ToArray());
    }

    virtual public bool SendData( int cmd, RawNetData data )
    {
        return data != null ? SendData(cmd, data.GetBytes()) : false;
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
