/*
 * Fetches a game-server address and then hands off to the real connections. When the socket
 * connects, it sends a server-list request. Each reply is decoded and unpacked in OnReceiveData,
 * and ProcessCmd routes it by message id. A normal reply stores the address in NetworkManager,
 * ends this client, and opens the game-server client, the Thief client, or both, depending on
 * which pending ConnectToDo is set. A version-mismatch reply goes to LoginManager instead. If the
 * connection fails, both pending failure actions run and both slots are cleared.
 */
using System;

[Serializable]
public class GameClient_Dir : OnlineGameClient
{
    /// <summary>
    /// Outgoing command id for the request. Replies are matched in ProcessCmd by
    /// eWebMSGID.eWebCmd_GetSvrList, not by this value.
    /// </summary>
    const int CMD_REQUEST_SERVER_LIST = 5001;

    public GameClient_Dir()        : base(REV_BUFF_SIZE, PROCESS_BUFF_SIZE)
    {

    }

    protected override void OnConnectStateChanged(EConnectState state)
    {
        // The observer hears the new state before this client sends its request or cleans up.
        if (mGameClientObserver != null)
            mGameClientObserver.OnGameClientConnectState(state);

        switch (state)
        {
            case EConnectState.Succeed:
                SendData(CMD_REQUEST_SERVER_LIST, new C2G_ServerInfo());
                break;
            case EConnectState.Fail:
			{
				//链接登陆服务器失败
				SystemCaller.Instance().CancelLoadingDialog();	

				// The Thief and main actions both run on failure, because a server-list reply is
				// what would have started either connection. Both slots are cleared afterwards so
				// neither action fires a second time.
				ConnectToDo todo = Singleton<NetworkManager>.Instance().GetThiefConnectToDo() ;
				if(null != todo && null != todo.mFailToDo)
					todo.mFailToDo();
				
				todo = Singleton<NetworkManager>.Instance().GetConnectToDo();
				if (null != todo && null != todo.mFailToDo)
					todo.mFailToDo();
				
				Singleton<NetworkManager>.Instance().SetConnectToDo(null);
                Singleton<NetworkManager>.Instance().SetThiefConnectToDo(null);

                // Unregisters this client from NetworkManager and parks it in the list of ended
                // clients.
                Singleton<NetworkManager>.Instance().EndClient(); 
			}
                break;
        }
    }

    protected override void OnDisconnected(EDisconnectReason reason)
    {
        if (mGameClientObserver != null)
        {
            mGameClientObserver.OnGameClientDisconnected(reason);
            // Self is the reason that NetworkManager.EndClient passes. Only other reasons show the
            // reconnect toast and drop the pending main action.
            if(reason != EDisconnectReason.Self)
			{
                SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString((int)TextForMATLID.TEXT_NETWORK_INTERRUPT_RECONNECT));			
                SystemCaller.Instance().CancelLoadingDialog();
				Singleton<NetworkManager>.Instance().SetConnectToDo(null);
			}

            // Clearing the observer makes a second disconnect callback for this client do nothing.
            mGameClientObserver = null;
        }
    }

    protected override void OnReceiveData(NetMessage message)
    {
        OnlinePacket packet = new OnlinePacket(message);
        // Decode and UnPack must both succeed. If either fails, the message is logged and dropped.
        if (!packet.Decode())
        {
            DebugLog.Error("can't decode packet");
            return;
        }

        if (!packet.UnPack())
        {
            DebugLog.Error("can't unpack packet!! size: " + message.GetTotalMessageSize());
            return;
        }

        ProcessCmd(packet.GetMsgId(), packet.GetIMEICode(), packet.GetCode(),
            message.GetBackData());
    }

    protected virtual bool ProcessCmd(int cmd, string userId, uint msgCode, byte[] data)
    {
        bool ret = false;
        switch(cmd)
        {
            case (int)eWebMSGID.eWebCmd_GetSvrList:
                ret = Process_GetSvrList(data, msgCode);
                break;

        }

        return ret;
    }

    bool Process_GetSvrList(byte []data, uint msgCode)
    {
        G2C_ServerInfo msg = new G2C_ServerInfo();
        msg.SetBytes(data);

        // On a version mismatch, the parsed message goes to LoginManager and no address is stored
        // or connection opened.
        if (msgCode == (uint)ServerReturnCode.CLIENT_VER_NOT_MATCH)
        {
            LoginManager.Instance().VersionNotMatch(msg);
        }
        else
        {
            // The address must be stored before the connect calls, because ConnectWebGameHost and
            // ConnectThief both refuse to connect without a valid stored address.
            NetworkManager.SetGSAddr(msg.GetServerInfo());
            Singleton<NetworkManager>.Instance().EndClient();
			ConnectToDo todo = Singleton<NetworkManager>.Instance().GetConnectToDo();
			
			if(null != todo)
                Singleton<NetworkManager>.Instance().ConnectWebGameHost();
				
			todo = Singleton<NetworkManager>.Instance().GetThiefConnectToDo();
			if(null != todo)
				Singleton<NetworkManager>.Instance().ConnectThief();
        }

        // Returns true on both branches.
        return true;
    }
}
