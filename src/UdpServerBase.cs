/*
 * Wraps one nonblocking IPv4 UDP socket with an asynchronous receive loop and a notice queue that
 * moves results onto the thread calling Update. The receive callback runs on a socket thread,
 * copies each datagram from mReceiveBuff onto the end of mProcessBuff, and queues a ReceiveData
 * notice with its size and sender. Update then drains the queue in order, parsing NetMessages from
 * the process buffer and calling the virtual OnReceiveData, OnDisconnected or
 * OnConnectStateChanged hooks. Separate monitors guard the socket, the receive buffer, the process
 * buffer and the notice list. Expected use: SetBroadcast, Create, a bind, start the receive loop,
 * then call Update regularly.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

[Serializable]
public class UdpServerBase
{
    /// <summary>
    /// OS-level socket buffer sizes of 128 KiB each, applied in Create; these are separate from the
    /// managed buffers sized by the constructor.
    /// </summary>
    protected static readonly int SOCKET_REVC_BUFF_SIZE = 1024 * 128;
    protected static readonly int SOCKET_SEND_BUFF_SIZE = 1024 * 128;

    [Serializable]
    public class SendParam
    {
        public uint mSendSize;
        public UdpServerBase mServer;
        public Socket mSocket;

        /// <summary>
        /// Captures the server's current socket so the send callback can tell whether that socket
        /// has since been replaced or cleared.
        /// </summary>
        public SendParam( UdpServerBase server, uint size )
        {
            mServer = server;
            mSendSize = size;
            mSocket = mServer.mSocket;
        }

        public virtual UdpServerBase GetServer() { return mServer; }
        public virtual Socket GetSocket() { return mSocket; }

        public virtual uint GetSendSize() { return mSendSize; }
    }

    [Serializable]
    public class ReceiveParam
    {
        public int mReceiveSize;
        public UdpServerBase mServer;
        public Socket mSocket;

        /// <summary>
        /// The size is stored as int and returned as uint; like SendParam, this captures the
        /// current socket for the receive callback's check.
        /// </summary>
        public ReceiveParam( UdpServerBase server, uint size )
        {
            mServer = server;
            mReceiveSize = (int)size;
            mSocket = mServer.mSocket;
        }

        public virtual UdpServerBase GetServer() { return mServer; }
        public virtual Socket GetSocket() { return mSocket; }

        public virtual uint GetReceiveSize() { return (uint)mReceiveSize; }
    }

    private enum ENotifyType
    {
        ReceiveData,
        Disconnect,
        ConnectState,
    }

    /// <summary>
    /// One queued event: its kind plus named values copied from a Hashtable into a PDTable; the
    /// keys read are size and sender, reason, and state.
    /// </summary>
    [Serializable]
    private class NotifyInfo
    {
        ENotifyType mType;
        PDTable mParam;

        public NotifyInfo( ENotifyType type )
        {
            mParam = new PDTable();
            mType = type;
        }

        public virtual ENotifyType GetNotifyType() { return mType; }
        public virtual PDTable GetParam() { return mParam; }

        public virtual void AddValues( Hashtable table )
        {
            mParam.AddFromHashtable( table );
        }
    }

    public int mPort;
    public IPAddress mIpAddress;
    protected IPEndPoint mIpEndPoint;
    IPEndPoint mReceiveEndPoint;
    /// <summary>
    /// Read only by Create, so SetBroadcast has to come before Create to affect the socket.
    /// </summary>
    bool mIsBroadcast;

    protected Socket mSocket;
    object mMutexSocket;

    int mReceiveBuffSize;
    /// <summary>
    /// Target of each posted receive; the callback empties it into mProcessBuff before the next
    /// receive is posted.
    /// </summary>
    byte[] mReceiveBuff;
    object mMutexRcvBuff;

    int mProcessBuffSize;
    /// <summary>
    /// Accumulates received bytes until whole messages are parsed off its front;
    /// mCurProcessFillSize counts the filled bytes.
    /// </summary>
    byte[] mProcessBuff;
    object mMutexProcessBuff;
    int mCurProcessFillSize;
    /// <summary>
    /// Bytes at the start of mProcessBuff left unparsed by notices already handled.
    /// </summary>
    int mUnparsedNoticeSize;

    List<NotifyInfo> mNotifyList = new List<NotifyInfo>();
    object mMutexNotifyList;

    public UdpServerBase( IPAddress ip, int port, int receiveBuffSize, int processBuffSize )
    {
        mPort = port;
        mIpAddress = ip;

        mMutexSocket = new object();

        mReceiveBuffSize = receiveBuffSize;
        mReceiveBuff = null;
        if( mReceiveBuffSize > 0 ) mReceiveBuff = new byte[ mReceiveBuffSize ];
        mMutexRcvBuff = new object();

        mProcessBuffSize = processBuffSize;
        mProcessBuff = null;
        if( mProcessBuffSize > 0 ) mProcessBuff = new byte[ mProcessBuffSize ];
        mMutexProcessBuff = new object();

        mCurProcessFillSize = 0;

        mMutexNotifyList = new object();
    }

    public virtual void SetBroadcast( bool broadcast )
    {
        mIsBroadcast = broadcast;
    }

    public virtual IPEndPoint GetMyEndPoint()
    {
        return mIpEndPoint;
    }

    public virtual IPEndPoint GetReceiveEndPoint()
    {
        return mReceiveEndPoint;
    }

    public virtual void SetReceiveEndPoint( IPAddress ip, int port )
    {
        mReceiveEndPoint = new IPEndPoint( ip, port );
    }
    
    public virtual bool Create()
    {
        // A second Create without Delete or Disconnect is refused and returns false.
        if( mSocket != null )
        {
            DebugLog.Error( "Socket has been create!!" );
            return false;
        }
        bool createSucc = false;
        // Called from asynchronous read and write thread, so need lock
        BeginWriteSocket();
        try
        {
            mSocket = new Socket( AddressFamily.InterNetwork,
                SocketType.Dgram, ProtocolType.Udp );

            // Broadcast is set both through the raw option and through EnableBroadcast, from the
            // same flag.
            mSocket.SetSocketOption(
                    SocketOptionLevel.Socket,
                    SocketOptionName.Broadcast,
                    mIsBroadcast ? 1 : 0 );

            mSocket.SendBufferSize = SOCKET_SEND_BUFF_SIZE;
            mSocket.ReceiveBufferSize = SOCKET_REVC_BUFF_SIZE;

            mSocket.Blocking = false;

            mSocket.EnableBroadcast = mIsBroadcast;

            createSucc = true;
        }
        catch( Exception ex )
        {
            // On failure the socket is dropped, so IsConnected stays false.
            DebugLog.Error( ex );
            mSocket = null;
            createSucc = false;
        }
        EndWriteSocket();

        return createSucc;
    }

    /// <summary>
    /// Binds to every local interface (Any) on the given port; with port 0 the OS chooses, though
    /// mIpEndPoint then still holds 0.
    /// </summary>
    public virtual bool Bind( int port ) 
    {
        if( mSocket == null )
        {
            DebugLog.Error( "[UdpServerBase] Socket has not been create!!" );
            return false;
        }
        bool bindSucc = false;
        
        // Called from asynchronous read and write thread, so need lock
        BeginWriteSocket();
        try
	    {
            mPort = port;
            mIpAddress = IPAddress.Any;
            mIpEndPoint = new IPEndPoint( mIpAddress, mPort );
            mSocket.Bind( mIpEndPoint );

            bindSucc = true;
	    }
        catch( Exception ex )
        {
            bindSucc = false;
            DebugLog.Error( ex );
        }
        EndWriteSocket();

        // A failed bind clears the address fields, so GetMyEndPoint returns null.
        if( !bindSucc )
        {
            mPort = 0;
            mIpAddress = null;
            mIpEndPoint = null;
        }

        return bindSucc;
    }

    /// <summary>
    /// Unlike Disconnect, this takes no socket lock and keeps the buffer counters, the endpoint and
    /// any queued notices; only the socket is closed and cleared.
    /// </summary>
    public virtual void Delete()
    {
        if( mSocket != null )
        {
            try
            {
                mSocket.Close();
            }
            catch( Exception ex )
            {
                DebugLog.Error( ex );
            }
        }

        mSocket = null;
    }

    public virtual void Disconnect( EDisconnectReason reason )
    {
        Disconnect( true, reason );
    }

    /// <summary>
    /// With bNotifyImmediate true, OnDisconnected runs on the caller's thread; with false, a
    /// Disconnect notice is queued and runs on the next Update.
    /// </summary>
    public virtual void Disconnect( bool bNotifyImmediate, EDisconnectReason reason )
    {
        BeginWriteSocket();
        if( mSocket != null )
        {
            try
            {
                // Shutdown and Disconnect apply only when the socket reports Connected; an error
                // from Disconnect is ignored so that Close still runs.
                if( mSocket.Connected )
                {
                    mSocket.Shutdown( SocketShutdown.Both );
                    try
                    {
                        mSocket.Disconnect( false );
                    }
                    catch( Exception )
                    {
                    }
                }
                mSocket.Close();
            }
            catch( Exception ex )
            {
                DebugLog.Error( ex );
            }
            mSocket = null;

            mIpEndPoint = null;
            // Resetting both counters drops leftover bytes so they are never parsed as part of a
            // later socket's data.
            mCurProcessFillSize = 0;
            mUnparsedNoticeSize = 0;
        }
        EndWriteSocket();

        if( bNotifyImmediate )
        {
            OnDisconnected( reason );
        }
        else
        {
            AddNotify( ENotifyType.Disconnect,new Hashtable { {"reason",reason} } );
        }    
    }

    /// <summary>
    /// True whenever a socket object exists, bound or not.
    /// </summary>
    public virtual bool IsConnected()
    {
        return mSocket != null;
    }

    uint GetReceiveBufferSize()
    {
        return (uint)mReceiveBuffSize;
    }

    uint GetProcessBufferSize()
    {
        return (uint)mProcessBuffSize;
    }

    public virtual void BeginReceive( int port )
    {
    }

    public virtual Socket GetSocket()
    {
        return mSocket;
    }

    /// <summary>
    /// Monitor locks are reentrant, so a thread already holding one may enter it again; each Begin
    /// must be matched by its End on the same thread.
    /// </summary>
    protected virtual void BeginWriteSocket() { Monitor.Enter(mMutexSocket); }
    protected virtual void EndWriteSocket() { Monitor.Exit( mMutexSocket ); }

    protected virtual void BeginWriteRcvBuffer() { Monitor.Enter( mMutexRcvBuff ); }
    protected virtual void EndWriteRcvBuffer() { Monitor.Exit( mMutexRcvBuff ); }

    protected virtual void BeginWriteProcessBuffer() { Monitor.Enter( mMutexProcessBuff ); }
    protected virtual void EndWriteProcessBuffer() { Monitor.Exit( mMutexProcessBuff ); }

    protected virtual void BeginNotifyList() { Monitor.Enter( mMutexNotifyList ); }
    protected virtual void EndNotifyList() { Monitor.Exit( mMutexNotifyList ); }

    void AddNotify( ENotifyType type, Hashtable param )
    {
        NotifyInfo notifyInfo = new NotifyInfo( type );
        notifyInfo.AddValues( param );

        BeginNotifyList();
        mNotifyList.Add( notifyInfo );
        EndNotifyList();
    }

    /// <summary>
    /// Removes and returns the oldest notice, or null when the queue is empty.
    /// </summary>
    NotifyInfo PopNotify()
    {
        NotifyInfo notifyInfo = null;
        BeginNotifyList();
        try
        {
            if( mNotifyList.Count>0 )
            {
                notifyInfo = mNotifyList[ 0 ];
                mNotifyList.RemoveAt( 0 );
            }
        }
        catch( Exception ex )
        {
            DebugLog.Error( ex );
        }
        EndNotifyList();

        return notifyInfo;
    }

    /// <summary>
    /// Drains until PopNotify returns null, so notices queued while handlers run are also processed
    /// in this pass; an exception from a handler is logged and the loop goes on.
    /// </summary>
    void NotifyPump()
    {
        for( var notify = PopNotify(); notify != null; notify = PopNotify() )
        {
            try
            {
                ProcessNotify( notify );
            }
            catch( Exception ex )
            {
                DebugLog.Error( ex );
            }
        }
    }

    void ProcessNotify( NotifyInfo notifyInfo )
    {
        var type = notifyInfo.GetNotifyType();
        if( type == ENotifyType.ReceiveData )
            ProcessNotify_ReceiveData( notifyInfo );
        else if( type == ENotifyType.Disconnect )
            ProcessNotify_Disconnect( notifyInfo );
        else if( type == ENotifyType.ConnectState )
            ProcessNotify_ConnectState( notifyInfo );
    }

    /// <summary>
    /// Must be called regularly from the thread that should run the On* hooks; no notice is
    /// dispatched otherwise.
    /// </summary>
    public virtual void Update( float deltaTime )
    {
        NotifyPump();
    }

    /// <summary>
    /// Posts a receive into the whole receive buffer; each completed callback copies the data out
    /// and then posts the next, forming a loop. Returns false, without logging, when there is no
    /// socket or posting throws.
    /// </summary>
    protected virtual bool ReceiveClient_Coroutine()
    {
        ReceiveParam param = new ReceiveParam( this, (uint)mReceiveBuff.Length );
        bool needReceive = false;
        
        BeginWriteSocket();
        if( mSocket != null )
        {
            try
            {
                EndPoint serverEnd = new IPEndPoint( IPAddress.Any, 0 );
                mSocket.BeginReceiveFrom( mReceiveBuff, 0, mReceiveBuff.Length, SocketFlags.None, 
                    ref serverEnd, ReceiveClient_Callback, param );
                needReceive = true;
            }
            catch( Exception )
            {
            }
        }
        EndWriteSocket();

        return needReceive;
    }

    void ReceiveClient_Callback( IAsyncResult ar )
    {
        var receiver = this;
        ReceiveParam param = ar.AsyncState as ReceiveParam;

        var client = param.GetServer();

        if( client == null ) return;

        int receiveSize = 0;
        bool needDisconnect = false;
        bool receiveBuffFull = false;

        BeginWriteSocket();
        var clientSocket = param.GetSocket();
        // Matches only while the socket that started this receive is still current.
        if( clientSocket != null && clientSocket.Equals( mSocket ) )
        {
            try
            {
                EndPoint endPoint = new IPEndPoint( IPAddress.Any, 0 );
                try
                {
                    receiveSize = clientSocket.EndReceiveFrom( ar, ref endPoint );
                }
                catch( Exception )
                {
                }

                // An exception from EndReceiveFrom also leaves receiveSize at 0, so nothing is
                // copied or queued for that receive.
                if( receiveSize == 0 )
                {
                    needDisconnect = true;
                }
                else
                {
                    // 通知应用程序
                    BeginWriteProcessBuffer();
                    // Locks are taken in the order socket, process buffer, receive buffer;
                    // ProcessNotify_ReceiveData takes only the process buffer lock, so the two
                    // paths keep a consistent order.
                    BeginWriteRcvBuffer();
                    // A datagram larger than the free space is cut to fit: with capacity 1000,
                    // fill 900 and size 200, 100 bytes are copied and the notice records 100; a
                    // full buffer copies 0.
                    if( mCurProcessFillSize + receiveSize > receiver.GetProcessBufferSize() )
                    {
                        DebugLog.Error( "[UdpServerBase] ProcessBuffSize overflow!!!!!!" );
                        receiveSize = (int)( receiver.GetProcessBufferSize() - mCurProcessFillSize );
                    }
                    Buffer.BlockCopy( mReceiveBuff, 0, mProcessBuff, mCurProcessFillSize, receiveSize );
                    mCurProcessFillSize += receiveSize;
                    EndWriteRcvBuffer();
                    EndWriteProcessBuffer();

                    // Queued after the copy, so each notice's size matches bytes already in
                    // mProcessBuff.
                    AddNotify( ENotifyType.ReceiveData,new Hashtable { {"size",receiveSize},{"sender",endPoint } } );
                }
            }
            catch( Exception ex )
            {
                DebugLog.Error( "[UdpServerBase]::Receive_Callback: " + ex );
            }
        }
        else
        {
            // Set when this receive's socket is no longer current, and then the loop is not
            // re-armed; otherwise a new receive is posted, even after an error.
            receiveBuffFull = true;
        }
        EndWriteSocket();

        if( !receiveBuffFull )
            ReceiveClient_Coroutine();
    }

    /// <summary>
    /// Uses BeginSend, which takes no destination address; a failure to start is logged and returns
    /// false.
    /// </summary>
    public virtual bool SendServer_Coroutine( byte[] sendData )
    {
        SendParam param = new SendParam( this, (uint)sendData.Length );
        bool needSend = false;

        BeginWriteSocket();
        if( mSocket != null )
        {
            try
            {
                mSocket.BeginSend( sendData, 0, sendData.Length, SocketFlags.None, 
                    SendToServer_Callback, param );
                needSend = true;
            }
            catch( Exception ex )
            {
                DebugLog.Error( ex );
            }
        }
        EndWriteSocket();

        return needSend;
    }

    void SendToServer_Callback( IAsyncResult ar )
    {
        SendParam param = ar.AsyncState as SendParam;

        var client = param.GetServer();

        if( client == null ) return;

        BeginWriteSocket();
        Socket clientSocket = param.GetSocket();
        if( clientSocket != null && clientSocket.Equals( mSocket ) )
        {
            try
            {
                int size = clientSocket.EndSendTo( ar );

                if( size != (int)param.GetSendSize() )
                    DebugLog.Error( "[TcpClient] SendToServer_Callback: not send complete!" );
            }
            catch( Exception ex )
            {
                DebugLog.Error( "[TcpClient]::SendToServer_Callback: " + ex );
            }
        }
        else
        {
            DebugLog.Error( "[TcpClient] SendToServer_Callback: Can't convert socket."  );
        }
        EndWriteSocket();
    }

    void ProcessNotify_ReceiveData( NotifyInfo notifyInfo )
    {
        BeginWriteProcessBuffer();
        // Parsing is capped at bytes already announced: those left over by earlier notices plus
        // this datagram. E.g. with 10 left over, this datagram 50, and fill 90 because a later
        // datagram was already copied in, parseSize is min(90, 60) = 60, and the later 30 bytes
        // wait for their own notice.
        int parseSize = Math.Min( mCurProcessFillSize, mUnparsedNoticeSize + (int)notifyInfo.GetParam().GetObject( "size" ) );
        // UnPackMessage is given offset 0 and the parse length; a null result ends the loop,
        // leaving any partial message for a later notice.
        NetMessage message = parseSize > 0 ? NetMessage.UnPackMessage( mProcessBuff, 0, parseSize ) : null;
        while( message != null )
        {
            // 移动剩余字节至缓存头部
            int messageByteSize = message.GetTotalMessageSize();
            // E.g. fill 60 and a 40-byte message leave fill 20 and parseSize 20; a message at
            // least as large as the fill empties the buffer.
            if( mCurProcessFillSize - messageByteSize > 0 )
            {
                Buffer.BlockCopy( mProcessBuff, messageByteSize, mProcessBuff, 0, mCurProcessFillSize - messageByteSize );
                mCurProcessFillSize -= messageByteSize;
            }
            else
            {
                mCurProcessFillSize = 0;
            }
            parseSize = Math.Max( 0, parseSize - messageByteSize );
            // The lock is released while OnReceiveData runs, so the receive callback can keep
            // appending during the handler.
            EndWriteProcessBuffer();

            try
            {
                // Only bytes up to this notice's datagram are parsed, so messages are tagged
                // with this notice's sender.
                EndPoint sender = notifyInfo.GetParam().GetObject( "sender" ) as EndPoint;
                message.SetSender( sender );
                OnReceiveData( message );
            }
            catch( Exception ex )
            {
                DebugLog.Error( ex );
            }


            BeginWriteProcessBuffer();
            // A Disconnect during the handler resets the fill to 0, and this min then ends the
            // loop.
            parseSize = Math.Min( parseSize, mCurProcessFillSize );
            if( parseSize > 0 )
                message = NetMessage.UnPackMessage( mProcessBuff, 0, parseSize );
            else
                message = null;
        }
        // The unparsed remainder carries into the next ReceiveData notice; e.g. 20 bytes holding a
        // partial message are counted again along with the next datagram.
        mUnparsedNoticeSize = Math.Min( parseSize, mCurProcessFillSize );
        EndWriteProcessBuffer();
    }

    void ProcessNotify_Disconnect( NotifyInfo notifyInfo )
    {
        EDisconnectReason reason = (EDisconnectReason)notifyInfo.GetParam().GetObject( "reason" );
        OnDisconnected( reason );
    }

    void ProcessNotify_ConnectState( NotifyInfo notifyInfo )
    {
        EConnectState state = (EConnectState)notifyInfo.GetParam().GetObject( "state" );
        OnConnectStateChanged( state );
    }

    protected virtual void OnReceiveData( NetMessage message )
    {
    }

    protected virtual void OnConnectStateChanged( EConnectState state )
    {
    }

    protected virtual void OnDisconnected( EDisconnectReason reason )
    {
    }
}
