/*
 * Owns the client's connections. There is one main GameClient slot (the directory client first,
 * then the game-server client), a separate Thief client, an optional UDP client, and a list of
 * ended clients still shutting down. It observes the main and Thief clients and relays main-client
 * connect and disconnect events to registered INotifyGameClient listeners. Static fields hold the
 * game-server address, stored from the server-list reply, plus server and session ids. Two
 * ConnectToDo slots carry the actions for when a pending connection succeeds or fails. Update and
 * FixedUpdate drive the live clients, and Update also drains the ended-client list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class NetworkManager : Singleton<NetworkManager>, IGameClientObserver, 
	IThiefClientObserver
{
    GameClient mGameClient; 	//与服务器连接的客户端
	GameClient_Thief mThiefClient;
	
    /// <summary>
    /// Action for the pending main-client connection. The clients clear it once they have used it.
    /// </summary>
    ConnectToDo mConnectToDo;
	
	ConnectToDo mThiefConnectToDo;
	
	/// <summary>
	/// These ids and the address below are static, so every instance sees the same values.
	/// </summary>
	[NonSerialized]
	static ulong mSessionId;
	[NonSerialized]
	static ushort	mLoginServerId; 	
	[NonSerialized]
	static ushort	mGameServerId;
    List<INotifyGameClient> mGameClientNotifyList = new List<INotifyGameClient>();
    /// <summary>
    /// True while listeners are being notified. Removals requested during that time go to
    /// mPendingDelGCNotifyList and are applied afterwards, so the index loop over
    /// mGameClientNotifyList is not shifted mid-iteration.
    /// </summary>
    bool mLockGameClientDeleteNotify = false;
    List<INotifyGameClient> mPendingDelGCNotifyList = new List<INotifyGameClient>();
    [NonSerialized]
    static NetAddr mGS_Addr;
	
	UDPClient mUdpClient;
	/// <summary>
	/// Clients ended by EndClient or EndThiefClient wait here after RealEndSocket, still receiving
	/// Update, until IsRealEndSocket reports them finished.
	/// </summary>
	List<GameClient> mUnuseClientList = new List<GameClient>();
	
	
    public static NetAddr GetGSAddr()
    {
        return mGS_Addr;
    }

    public static void SetGSAddr(NetAddr addr)
    {
        mGS_Addr = addr;
    }

    /// <summary>
    /// False if no address was stored or the address reports itself invalid. Both game-server
    /// connect methods check this first.
    /// </summary>
    public static bool IsVaildAddr()
    {
        return mGS_Addr != null && mGS_Addr.IsVaild();
    }
	
	public static ushort GetGameServerId()
	{
		return mGameServerId;
	}
	
	public static ushort GetLoginServerId()
	{
		return mLoginServerId;
	}
	
	public static ulong GetSessionId()
	{
		return mSessionId;
	}
	
	public static void SetLoginServerId(ushort id)
	{
		mLoginServerId = id;
	}
	
	public static void SetSessionId( ulong id)
	{
		mSessionId = id;
	}
	
	public static void SetGameServerId(ushort id)
	{
		mGameServerId = id;
	}
	
	/// <summary>
	/// Resolves the local host name and returns the first address in the lookup result.
	/// </summary>
	public static System.Net.IPAddress GetIp()
	{
		System.Net.IPHostEntry host = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName());
		return host.AddressList[0];
	}

	public virtual void   SetConnectToDo( ConnectToDo todo )
	{
        mConnectToDo = todo;
	}

	public virtual ConnectToDo GetConnectToDo()
	{
		return mConnectToDo;
	}
	
	public virtual void   SetThiefConnectToDo( ConnectToDo todo)
	{
		mThiefConnectToDo = todo;
	}

	public  virtual ConnectToDo GetThiefConnectToDo()
	{
		return mThiefConnectToDo;
	}
	
	public virtual void Timeout()
	{
		if(mGameClient != null)
		{

		}
	}
	
	public virtual bool IsHost()
	{
		return false;
	}

    public virtual bool IsClient()
    {
        return mGameClient != null; 
    }

    public virtual GameClient GetClient()
    {
        return mGameClient;
    }
	
	public virtual GameClient_Thief GetThiefClient()
	{
		return mThiefClient;
	}
	
	public virtual UDPClient GetUDPClient()
	{
		return mUdpClient;
	}
	
	/// <summary>
	/// Returns false if a UDP client already exists. The client is stored before Bind and set back
	/// to null if Bind fails, so a failed attempt can be retried.
	/// </summary>
	public virtual bool CreateUdpClient()
	{
		if(null != mUdpClient)
			return false;
		UDPClient_Thief udpClient = new UDPClient_Thief();
		
        bool ret = false;
        try
        {
            ret =  udpClient.Create();
        }
        catch (Exception e)
        {
            DebugLog.Error(e);
        }
		
        if( !ret )
        {
            DebugLog.Error("UDP can not create!!");
		  return false;
        }
			
        mUdpClient = udpClient;
		mUdpClient.SetEndPoint(IPManager.Instance().GetIP(), IPManager.Instance().GetPort());		
		if(!udpClient.Bind())
		{
			DebugLog.Error("UDP can not connect!!");
			mUdpClient = null;
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Forces every parked client's socket closed and empties the list, without waiting for
	/// IsRealEndSocket.
	/// </summary>
	public virtual void CloseAllSocket()
	{
		for(int i = 0; i < mUnuseClientList.Count;i++)
			if(mUnuseClientList[i] != null)
				mUnuseClientList[i].RealEndSocket();
			
		
		mUnuseClientList.Clear();
	}

    /// <summary>
    /// Refuses while any main client exists, so EndClient must run first. The slot and observer are
    /// set before Connect and both are undone if Connect returns false.
    /// </summary>
    public virtual bool ConnectWebDirHost()
    {
        if (mGameClient != null)
        {
            DebugLog.Error("GameClient has been create!!");
            return false;
        }

        GameClient_Dir gameClient = new GameClient_Dir();

        bool ret = false;
        try
        {
            ret = gameClient.Create();
        }
        catch (Exception e)
        {
            DebugLog.Error(e);
        }

        if (!ret )
        {
            DebugLog.Error("GameClient_Dir can not create!!");
            return false;
        }
        mGameClient = gameClient;
        mGameClient.RegisterNotify(this);

        if (false == gameClient.Connect(IPManager.Instance().GetIP(), IPManager.Instance().GetPort()))
        {
            DebugLog.Error("GameClient_Dir can not connect!!");
            mGameClient = null;
            gameClient.UnregisterNotify(this);
            return false;
        }

        return true;
    }
	
	/// <summary>
	/// Unlike the directory connect, an existing main client is only unregistered and dropped, not
	/// ended. Process_GetSvrList ends the directory client before calling this.
	/// </summary>
	public virtual bool ConnectWebGameHost()
	{
		if(mGameClient != null)
		{
			mGameClient.UnregisterNotify (this);
			mGameClient = null;
		}
		
		if( !IsVaildAddr()) 
		{
			Debug.Log("Missing Target Host");
			return false;
		}
		
		GameClient_GameServer gameClient = new GameClient_GameServer();
		
        bool ret = false;
        try
        {
            ret =  gameClient.Create();
        }
        catch (Exception e)
        {
            DebugLog.Error(e);
        }
		
		
        if( !ret )
        {
            DebugLog.Error("GameClient can not create!!");
            return false;
        }

        // The stored address's ucaIp bytes become the IPAddress, and ushPort becomes the port.
        System.Net.IPAddress ipAddr = new System.Net.IPAddress(GetGSAddr().ucaIp) ;
        int port = (int)GetGSAddr().ushPort;
        mGameClient = gameClient;
        mGameClient.RegisterNotify(this);
        if (false == gameClient.Connect(ipAddr, port))
        {
            DebugLog.Error("GameClient can not create!!");
            mGameClient = null;
            gameClient.UnregisterNotify(this);
            return false;
        }

        return true;
				 
	}
	
	/// <summary>
	/// Refuses if a Thief client already exists or no valid address is stored. It connects to the
	/// same address as the game-server client.
	/// </summary>
	public virtual bool ConnectThief()
	{
		if(mThiefClient != null)
		{
			DebugLog.Error("GameClientT has been create!!");
            return false;
		}
		
		if( !IsVaildAddr()) 
		{
			Debug.Log("TMissing Target Host");
			return false;
		}
		
		GameClient_Thief gameClient = new GameClient_Thief();
		
        bool ret = false;
        try
        {
            ret =  gameClient.Create();
        }
        catch (Exception e)
        {
            DebugLog.Error(e);
        }
		
		
        if( !ret )
        {
            DebugLog.Error("GameClientT can not create!!");
            return false;
        }

        System.Net.IPAddress ipAddr = new System.Net.IPAddress(GetGSAddr().ucaIp);
        int port = (int)GetGSAddr().ushPort;
        mThiefClient = gameClient;
        mThiefClient.RegisterThiefNotify(this);
        if (false == gameClient.Connect(ipAddr, port))
        {
            DebugLog.Error("GameClientT can not create!!");
            mThiefClient = null;
            gameClient.RegisterThiefNotify(this);
            return false;
        }

        return true;
	}

    public virtual bool EndClient()
    {
        // 直接断开连接
        return EndClient(EDisconnectReason.Self);
    }

    /// <summary>
    /// The reason is not read, so both overloads behave alike. The client is unregistered, its
    /// socket closed, and it is parked for UpdateUnuseClient. G.GameClient_GS is cleared whichever
    /// client type was in the slot.
    /// </summary>
    public virtual bool EndClient(EDisconnectReason reason)
    {
        if (mGameClient == null)
            return false;

        mGameClient.UnregisterNotify(this);
        mGameClient.RealEndSocket(); 
		
		GameClient client = mGameClient;
		mUnuseClientList.Add(client);
		
		G.GameClient_GS = null;
        mGameClient = null;		
        return true;
    }
	
	/// <summary>
	/// Updates each parked client and collects those whose IsRealEndSocket is now true. They are
	/// removed after the loop, through delList, so the list is not changed while being indexed.
	/// </summary>
	private void UpdateUnuseClient(float deltaTime)
	{
		List<GameClient> delList = new List<GameClient>();
		
		int i = 0;
		for(i = 0; i < mUnuseClientList.Count; i++)
		if(mUnuseClientList[i] != null)
		{
			mUnuseClientList[i].Update(deltaTime);
			if(mUnuseClientList[i].IsRealEndSocket())
				delList.Add(mUnuseClientList[i]);
		}
		
		if(delList.Count > 0)
		{
			for(i = 0; i < delList.Count; i++)
			if(delList[i] != null && mUnuseClientList.Contains(delList[i]))
               mUnuseClientList.Remove(delList[i]);
			
			delList.Clear();
		}
	}
	
    public virtual bool EndThiefClient()
    {
        return EndThiefClient(EDisconnectReason.Self);
    }

    /// <summary>
    /// Parks the Thief client the same way EndClient does, but leaves G.GameClient_GS untouched.
    /// </summary>
    public virtual bool EndThiefClient(EDisconnectReason reason)
    {
        if (mThiefClient == null)
            return false;

        mThiefClient.UnregisterThiefNotify(this);
        mThiefClient.RealEndSocket();
		
		GameClient client = mThiefClient;
		mUnuseClientList.Add(client);
		
        mThiefClient = null;
        return true;
    }
	
    /// <summary>
    /// A listener already in the list is rejected with false.
    /// </summary>
    public virtual bool RegisterGameClientNotify(INotifyGameClient notify)
    {
        if (mGameClientNotifyList.Contains(notify))
            return false;

        mGameClientNotifyList.Add(notify);
        return true;
    }

    /// <summary>
    /// Returns true even if the listener was never registered. During notification, the removal
    /// waits until EndNotifyGameClient.
    /// </summary>
    public virtual bool UnregisterGameClientNotify(INotifyGameClient notify)
    {
        if (!mLockGameClientDeleteNotify)
            mGameClientNotifyList.Remove(notify);
        else
            mPendingDelGCNotifyList.Add(notify);
        return true;
    }

    void BeginNotifyGameClient()
    {
        mLockGameClientDeleteNotify = true;
    }

    /// <summary>
    /// Unlocks first, then applies every removal queued while listeners were being called.
    /// </summary>
    void EndNotifyGameClient()
    {
        mLockGameClientDeleteNotify = false;

        if (mPendingDelGCNotifyList.Count > 0)
        {
            foreach (INotifyGameClient notify in mPendingDelGCNotifyList)
                mGameClientNotifyList.Remove(notify);
			
            mPendingDelGCNotifyList.Clear();
        }
    }

    /// <summary>
    /// Returns false without connecting if the client or the address is null.
    /// </summary>
    bool TryConnect(GameClient client, System.Net.IPAddress ipAddr, int port)
    {
        if (client == null)
        {
            DebugLog.Error("Client is null!!!");
            return false;
        }
        if ( null == ipAddr)
        {
            DebugLog.Error("IP is NULL!!!");
            return false;
        }
        return client.Connect(ipAddr, port);
    }

    /// <summary>
    /// Advances the main, UDP and Thief clients, then the parked clients. Parked clients are only
    /// removed after being updated.
    /// </summary>
    public virtual void Update(float deltaTime)
    {
        if (mGameClient != null)
            mGameClient.Update(deltaTime);
		
        if (mUdpClient != null)
            mUdpClient.Update(deltaTime);
		
		if(mThiefClient != null)
			mThiefClient.Update(deltaTime);
		
		UpdateUnuseClient(deltaTime);
    }
	
	public virtual void FixedUpdate(float deltaTime)
	{
		if (mGameClient != null)
            mGameClient.FixedUpdate(deltaTime);
		
		if(mThiefClient != null)
			mThiefClient.FixedUpdate(deltaTime);
	}

    /// <summary>
    /// Closes the live main and Thief sockets directly instead of parking them.
    /// </summary>
    public virtual void OnApplicationQuit()
    {
        if (mGameClient != null)
        {
            mGameClient.UnregisterNotify(this);
            mGameClient.RealEndSocket();
        }

        if (mUdpClient != null)
        {
        }
		
		if(mThiefClient != null)
		{
			mThiefClient.UnregisterNotify(this);
			mThiefClient.RealEndSocket();
		}
    }

    /// <summary>
    /// Listeners are called with removal locked, so a listener that unregisters itself inside the
    /// callback is removed after the loop.
    /// </summary>
    public virtual void OnGameClientConnectState(EConnectState state)
    {
        BeginNotifyGameClient();
        for (int i = 0; i < mGameClientNotifyList.Count; ++i)
            mGameClientNotifyList[i].OnGameClientConnectState(state);
        EndNotifyGameClient();
    }

    /// <summary>
    /// Once every listener has heard of the disconnect, the main slot and G.GameClient_GS are
    /// cleared so a later connect call is not refused.
    /// </summary>
    public virtual void OnGameClientDisconnected(EDisconnectReason reason)
    {
        BeginNotifyGameClient();
        for (int i = 0; i < mGameClientNotifyList.Count; ++i)
            mGameClientNotifyList[i].OnGameClientDisconnected(reason);
        EndNotifyGameClient();
        G.GameClient_GS = null;
        mGameClient = null;
    }
	
	/// <summary>
	/// Only the slot is cleared. The client is not added to the parked list.
	/// </summary>
	public virtual void OnThiefClientDisconnected(EDisconnectReason reason)
	{
		mThiefClient = null;
	}
}
