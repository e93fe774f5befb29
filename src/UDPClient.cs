/*
 * Adds two things to the UDP base: a bind to a local host address on an OS-chosen port, and a send
 * path that wraps a payload in an OnlinePacket and sends it asynchronously. Create must run before
 * Bind, since Bind uses the base socket; Bind then starts the receive loop. Sends that name no
 * endpoint go to mTargetEndPoint, which starts as Any:0 and is refused until SetEndPoint sets a
 * real address.
 */
using System;
using System.Net;
using System.Net.Sockets;

[Serializable]
public class UDPClient : UdpServerBase
{
    /// <summary>
    /// Default destination for SendData calls that name no endpoint.
    /// </summary>
    public IPEndPoint mTargetEndPoint;

    public UDPClient( IPAddress ip, int port, int receiveBuffSize, int processBuffSize ) 
        : base( ip, port, receiveBuffSize, processBuffSize ) 
    {   
        mTargetEndPoint = new IPEndPoint( IPAddress.Any, 0 );
    }

    public bool Bind() 
    {
        bool rst = false;

        // Port 0 lets the OS pick a free port, which is read back from LocalEndPoint after the
        // bind.
        mPort = 0;
        IPHostEntry localHost = Dns.GetHostEntry( Dns.GetHostName() );

        if( localHost == null )
        {
            DebugLog.Error( "No NetWork Card!!!" );
            return false;
        }

        // Every address that is not IPv6 link-local, loopback or Any overwrites mIpAddress, so the
        // last match in AddressList wins; with no match the constructor's address is kept.
        for( int i = 0; i < localHost.AddressList.Length; ++i )
        {
            if( !localHost.AddressList[ i ].IsIPv6LinkLocal
                && !IPAddress.IsLoopback( localHost.AddressList[ i ] ) 
                && localHost.AddressList[ i ] != IPAddress.Any )
            {
                mIpAddress = localHost.AddressList[ i ];
            }
        }

        IPEndPoint ipEndPoint = new IPEndPoint( mIpAddress, mPort );

        try
	    {
            mSocket.Bind( ipEndPoint );
            mIpEndPoint = mSocket.LocalEndPoint as IPEndPoint;
            rst = true;
	    }
        catch( Exception ex )
        {
            rst = false;
            DebugLog.Error( ex );
        }
            

        // The receive loop is started whether the bind succeeded or failed.
        ReceiveClient_Coroutine();

        return rst;
    }

    public virtual void SetEndPoint( IPAddress ip, int port )
    {
        mTargetEndPoint.Address = ip;
        mTargetEndPoint.Port = port;
    }

    public virtual bool SendData( int cmd, NetData data )
    {
        return SendData( cmd, data.GetBytes() );
    }

    public virtual bool SendData( int cmd, NetData data, IPEndPoint ipEndPoint )
    {
        return SendData( cmd, data.GetBytes(), ipEndPoint );
    }

    public virtual bool SendData( int cmd, byte[] data )
    {
        if( GetSocket() == null )
            return false;

        return SendData( cmd, data, mTargetEndPoint );
    }

    public virtual bool SendData( int cmd, byte[] data, IPEndPoint ipEndPoint )
    {
        if( GetSocket() == null )
            return false;

        if( ipEndPoint == null )
            return false;

        // Catches the initial Any:0 target, e.g. SendData(cmd, bytes) called before SetEndPoint.
        if( IPAddress.Any.Equals( ipEndPoint.Address ) )
        {
            DebugLog.Error( "Receiver is no IP" );
            return false;
        }

        // Header fields and a checksum of the raw payload are set first; Pack and Encode then run
        // in that order, and either one failing stops the send.
        OnlinePacket onlinePacket = new OnlinePacket();
        onlinePacket.SetMsgId( cmd );
        onlinePacket.SetIMEICode( SysInfo.GetDeviceId() );
        onlinePacket.SetSpId( VersionManager.Instance().GetPlatformId() );
        onlinePacket.SetBackData( data );
        onlinePacket.SetKeyCode( DataEncoder.FendaVexEncode.CheckSum( data, data.Length ) );

        if( !onlinePacket.Pack() )
        {
            DebugLog.Error( "Pack data fail" );
            return false;
        }

        if( !onlinePacket.Encode() )
        {
            DebugLog.Error( "Encode Data Fail" );
            return false;
        }

        byte[] sendData = onlinePacket.PackMessage();

        return SendTo_Coroutine( sendData, ipEndPoint );
    }

    protected virtual bool SendTo_Coroutine( byte[] data, IPEndPoint toEndPoint )
    {
        // SendParam records the byte count and the socket at this moment, for the callback to
        // compare.
        SendParam param = new SendParam( this, (uint)data.Length );
        bool needSend = false;
        if( toEndPoint == null )
        {
            DebugLog.Error( "EndPoint Is Null" );
            return needSend;
        }

        BeginWriteSocket();
        if( mSocket != null )
        {
            try
            {
                mSocket.BeginSendTo( data, 0, data.Length, SocketFlags.None, toEndPoint, 
                    SendTo_Callback, param );
                needSend = true;
            }
            catch( Exception ex )
            {
                DebugLog.Error( ex );
            }
        }
        EndWriteSocket();

        // True means only that the asynchronous send was started.
        return needSend;
    }

    void SendTo_Callback( IAsyncResult ar )
    {
        SendParam param = ar.AsyncState as SendParam;

        var client = param.GetServer();

        if( client == null ) return;

        BeginWriteSocket();
        Socket clientSocket = param.GetSocket();
        // A socket replaced or cleared after the send began is not ended here; the mismatch is
        // only logged.
        if( clientSocket != null && clientSocket.Equals( mSocket ) )
        {
            try
            {
                int size = clientSocket.EndSendTo( ar );

                // A short send is logged, not retried.
                if( size != (int)param.GetSendSize() )
                    DebugLog.Error( "[UDPClient] SendToServer_Callback: not send complete!" );
            }
            catch( Exception ex )
            {
                DebugLog.Error( "[UDPClient]::SendToServer_Callback: " + ex );
            }
        }
        else
        {
            DebugLog.Error( "[UDPClient]::Failed"  );
        }
        EndWriteSocket();
    }
}
