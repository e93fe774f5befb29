/*
 * Second connection to the stored game-server address, kept separate from the main client. It has
 * its own observer, set through RegisterThiefNotify, and uses NetworkManager's Thief ConnectToDo
 * slot. On success, it too publishes itself as G.GameClient_GS, sends user data and runs the
 * pending action. On failure, it runs the failure action and ends itself through EndThiefClient.
 * Packets are decoded, unpacked and dispatched by id. Two commands are acknowledged without
 * reading their payload, and switch and notice replies are handled the same way as in the
 * game-server client.
 */
using System;

[Serializable]
public class GameClient_Thief : OnlineGameClient 
{
	const uint RET_SWITCH_UNAVAILABLE = 1005;
	const uint RET_NOTICE_UNAVAILABLE = 1006;

	/// <summary>
	/// Holds only one observer; registering again replaces it.
	/// </summary>
	protected IThiefClientObserver mThiefClientObserver = null;
	
	public GameClient_Thief() : base( REV_BUFF_SIZE, PROCESS_BUFF_SIZE)
	{
		
	}
	
	public virtual bool RegisterThiefNotify(IThiefClientObserver notify)
	{
		mThiefClientObserver = notify;
		
		return true;
	}
	
	/// <summary>
	/// Clears the observer whichever instance is passed in.
	/// </summary>
	public virtual bool UnregisterThiefNotify(IThiefClientObserver notify)
	{	 
		mThiefClientObserver = null;
		return true;
	}
	
    protected override void OnConnectStateChanged(EConnectState state)
    {
		// Read before the switch, and the Thief slot is cleared after it for every state. Unlike
		// the game-server client, this does not depend on an observer being registered.
		ConnectToDo todo = Singleton<NetworkManager>.Instance().GetThiefConnectToDo() ;

        switch (state)
        {
		case EConnectState.Succeed :
                G.GameClient_GS = this;
                PlayerSettingsManager.Instance().SendUserData();
                if (null != todo && null != todo.mToDo)
                    todo.mToDo();
			break;
		case EConnectState.Fail :
			{
                if (null != todo && null != todo.mFailToDo)
                    todo.mFailToDo();
                // Here the failure action runs before the client is ended, the reverse of the
                // game-server client's order.
                Singleton<NetworkManager>.Instance().EndThiefClient(); 
			}
			break;
		}
		
		Singleton<NetworkManager>.Instance().SetThiefConnectToDo(null); 
    }

    protected override void OnDisconnected(EDisconnectReason reason)
    {
        // Only the first disconnect with an observer set reaches NetworkManager. No toast or
        // loading-dialog handling happens here.
        if (mThiefClientObserver != null)
        {
            mThiefClientObserver.OnThiefClientDisconnected(reason);
			
			Singleton<NetworkManager>.Instance().SetThiefConnectToDo(null);
            mThiefClientObserver = null;
        }
    }

    protected override void OnReceiveData(NetMessage message)
    {
        OnlinePacket packet = new OnlinePacket(message);
        if (!packet.Decode())
        {
            DebugLog.Error("can't decode packet");
            return;
        }


        if(!packet.UnPack() )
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
			// Upload acknowledgements return true without reading data or msgCode.
			case (int)eWebMSGID.eWebCmd_UploadChestBag:
				ret = Process_UploadChestBag();
				break;
			case (int)eWebMSGID.eWebCmd_UploadIAP:
				ret = Process_UploadIAP();
				break;
		case (int)eWebMSGID.eWebCmd_GetClientSwitch:
				ret = Process_Switch(data, msgCode);
				break;
			case (int)eWebMSGID.eWebCmd_GetPushNotice:
				ret = Process_GetGamePushNotice(data, msgCode);
				break;
        }

        return ret;
    }
	
	private bool Process_UploadChestBag()
	{
		return true;
	}
	
	private bool Process_UploadIAP()
	{
		return true;
	}

    private bool Process_Switch(byte[] data, uint msgCode)
    {
        // An unavailable switch reply returns false before its payload is parsed.
        if (RET_SWITCH_UNAVAILABLE == msgCode)
            return false;

        G2C_GetClientSwitch getMsg = new G2C_GetClientSwitch();

        getMsg.SetBytes(data);

        CheatManager.Instance().ReceiveCheat(getMsg);
        return true;
    }

    private bool Process_GetGamePushNotice(byte[] data, uint msgCode)
    {
        if (RET_NOTICE_UNAVAILABLE == msgCode)
            return false;

        G2C_NoticeMsg noticeMsg = new G2C_NoticeMsg();

        noticeMsg.SetBytes(data, 0);

        GamePusherManager.Instance().ReceivePushUnit(noticeMsg);
        return true;
    }
}
