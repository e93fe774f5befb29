/*
 * Handles the game-server connection. On connect, it publishes itself as G.GameClient_GS, sends
 * user data and runs the pending success action. On failure, it ends itself and runs the failure
 * action. Every packet is decoded and unpacked, then ProcessCmd dispatches by message id to one
 * handler per reply. Each handler parses the payload into its G2C message and passes it, usually
 * with the server return code, to the manager that owns the feature. Handlers return true, except
 * the switch and notice handlers, which return false when the server reports the feature
 * unavailable.
 */
using System;

[Serializable]
public class GameClient_GameServer : OnlineGameClient
{
    /// <summary>
    /// Return codes for unavailable switch and notice data. The matching handlers return false
    /// before parsing anything.
    /// </summary>
    const uint RET_SWITCH_UNAVAILABLE = 1005;
    const uint RET_NOTICE_UNAVAILABLE = 1006;

    public GameClient_GameServer()
        : base(REV_BUFF_SIZE, PROCESS_BUFF_SIZE)
    {

    }

    protected override void OnConnectStateChanged(EConnectState state)
    {
        // All connect handling is skipped when no observer is registered, including clearing the
        // pending action.
        if (mGameClientObserver != null)
        {
            mGameClientObserver.OnGameClientConnectState(state);

            switch (state)
            {
                case EConnectState.Succeed:
                    {
                        // Published before SendUserData and the success action run, so code they
                        // trigger can already reach this client through G.GameClient_GS.
                        G.GameClient_GS = this;
                        PlayerSettingsManager.Instance().SendUserData();
                        ConnectToDo todo = Singleton<NetworkManager>.Instance().GetConnectToDo();

                        if (null != todo && null != todo.mToDo)
                            todo.mToDo();
                    }
                    break;
                case EConnectState.Fail:
                    {
                        // On failure, the client is ended and the loading dialog closed before the
                        // failure action runs.
                        Singleton<NetworkManager>.Instance().EndClient();
                        SystemCaller.Instance().CancelLoadingDialog();
                        ConnectToDo todo = Singleton<NetworkManager>.Instance().GetConnectToDo();

                        if (null != todo && null != todo.mFailToDo)
                            todo.mFailToDo();
                    }
                    break;
            }
			
			// The pending action is cleared for every state, success, failure or any other, so it
			// runs at most once per attempt.
			Singleton<NetworkManager>.Instance().SetConnectToDo(null);
        }
    }

    protected override void OnDisconnected(EDisconnectReason reason)
    {
        if (mGameClientObserver != null)
        {
            mGameClientObserver.OnGameClientDisconnected(reason);
            if (reason != EDisconnectReason.Self)
            {
                SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString((int)TextForMATLID.TEXT_NETWORK_INTERRUPT_RECONNECT));
                SystemCaller.Instance().CancelLoadingDialog();
            }
			
			// Only clears the shared reference and pending action if this client is still the
			// published one. A disconnect from an older client then leaves a newer connection's
			// state alone.
			if(G.GameClient_GS == this){
                Singleton<NetworkManager>.Instance().SetConnectToDo(null);
 				G.GameClient_GS = null;
            }

            mGameClientObserver = null;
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

        switch (cmd)
        {
            // Each case parses its own reply type. Two commands, OpenChest and OpenLotteryChest,
            // share Process_OpenChest.
            case (int)eWebMSGID.eWebCmd_UploadScore:
                ret = Process_UploadScore(data, msgCode);
                break;
            case (int)eWebMSGID.eWebCmd_TopList:
                ret = Process_TopList(data, msgCode);
                break;

            case (int)eWebMSGID.eWebCmd_GetLotteryChestInfo:
                ret = Process_GetChestInfo(data, msgCode);
                break;

            case (int)eWebMSGID.eWebCmd_OpenChest:
                ret = Process_OpenChest(data, msgCode);
                break;

            // The rank-info handler is the only one called without the return code.
            case (int)eWebMSGID.eWebCmd_GetRankInfo:
                ret = Process_RankInfo(data);
                break;

            case (int)eWebMSGID.eWebCmd_GetClientSwitch:
                ret = Process_Switch(data, msgCode);
                break;

            case (int)eWebMSGID.eWebCmd_GetPushNotice:
                ret = Process_GetGamePushNotice(data, msgCode);
                break;

            case (int)eWebMSGID.eWebCmd_GetRaidInfo:
                ret = Process_GetRaidInfo(data, msgCode);
                break;

            case (int)eWebMSGID.eWebCmd_GetWinnerList:
                ret = Process_WinnerList(data, msgCode);
                break;

            case (int)eWebMSGID.eWebCmd_ExChangeCDKey:
                ret = Process_ExChangeCdkey(data, msgCode);
                break;

            case (int)eWebMSGID.eWebCmd_UploadUserInfo:
                ret = Process_UploadWinInfo(data, msgCode);
                break;

            // Same handler as eWebCmd_OpenChest, so both replies are parsed as
            // G2C_OpenLotteryChest.
            case (int)eWebMSGID.eWebCmd_OpenLotteryChest:
                ret = Process_OpenChest(data, msgCode);
                break;

            case (int)eWebMSGID.eWebCmd_SendCustomService:
                ret = Process_CustomService(data, msgCode);
                break;

            case (int)eWebMSGID.eWebCmd_GetActivityList:
                ret = Process_GetActivityList(data, msgCode);
                break;
        }

        return ret;
    }

    private bool Process_UploadScore(byte[] data, uint msgCode)
    {
        G2C_UploadScore msg = new G2C_UploadScore();

        msg.SetBytes(data);

        // Only Success and ValidNotPass are reported to PlayerRankerManager. Any other code
        // produces no call.
        switch (msgCode)
        {
            case (uint)ServerReturnCode.Success:
                PlayerRankerManager.Instance().UploadSuccess();
                break;
            case (uint)ServerReturnCode.ValidNotPass:
                PlayerRankerManager.Instance().UploadFail();
                break;
        }
        return true;
    }

    private bool Process_TopList(byte[] data, uint msg)
    {
        G2C_TopList topMsg = new G2C_TopList();

        topMsg.SetBytes(data);

        // ServerBusy only adds a toast. The parsed list is passed to the ranker whatever the code
        // is.
        if( (uint)ServerReturnCode.ServerBusy == msg )
            SystemCaller.Instance().CreateToast(
                GameMessageManager.Instance().GetString( (int)TextForMATLID.TEXT_TOP_LIST_GET_FAIL ));
	
        PlayerRankerManager.Instance().ReceiveRankingList( topMsg );
	
        return true;
    }

    private bool Process_GetChestInfo(byte[] data, uint msg)
    {
        G2C_GetLotteryChestInfo getMsg = new G2C_GetLotteryChestInfo();

        getMsg.SetBytes(data);

        ChestManager.Instance().ReceiveInfo( getMsg );
        return true;
    }

    private bool Process_OpenChest(byte[] data, uint msg)
    {
        G2C_OpenLotteryChest getMsg = new G2C_OpenLotteryChest();

        getMsg.SetBytes(data);

        // The raw return code is forwarded, so ChestManager decides whether the open succeeded.
        ChestManager.Instance().ReceiveChestReward( getMsg, msg );

        return true;
    }

    private bool Process_RankInfo(byte[] data)
    {
        G2C_GetRankInfo getMsg = new G2C_GetRankInfo();

        getMsg.SetBytes(data);

        PlayerRankerManager.Instance().ReceiveRankInfo(getMsg);
        return true;
    }

    private bool Process_Switch(byte[] data, uint msgCode)
    {
        // Checked before parsing, so an unavailable reply's payload is never read and ProcessCmd
        // gets false.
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

        // Uses the two-argument SetBytes with offset 0, unlike most handlers here.
        noticeMsg.SetBytes(data, 0);

        GamePusherManager.Instance().ReceivePushUnit(noticeMsg);
        return true;
    }

    private bool Process_GetRaidInfo(byte[] data, uint msgCode)
    {
        G2C_GetRaidInfo getMsg = new G2C_GetRaidInfo();

        getMsg.SetBytes(data);

        // RaidManager receives both the parsed data and the return code and interprets them
        // itself.
        RaidManager.Instance().OnReceiveServerData(getMsg, msgCode);

        return true;
    }

    private bool Process_WinnerList(byte[] data, uint msgCode)
    {
        G2C_WinnerList msg = new G2C_WinnerList();

        msg.SetBytes(data);

        // Uses the same failure text as Process_TopList. The winner list is still forwarded on
        // ServerBusy.
        if ((uint)ServerReturnCode.ServerBusy == msgCode)
            SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString( (int)TextForMATLID.TEXT_TOP_LIST_GET_FAIL));

        PlayerRankerManager.Instance().ReceiveWinnerList( msg );	
        return true;
    }

    private bool Process_ExChangeCdkey(byte[] data, uint msgCode)
    {
        G2C_ExchangeCDKey msg = new G2C_ExchangeCDKey();
        msg.SetBytes(data);
        ActiveExChangeManager.Instance().NetReceiveExchangeReward(msg, msgCode);
        return true;
    }

    private bool Process_CustomService(byte[] data, uint msgCode)
    {
        G2C_SendCustomService msg = new G2C_SendCustomService();
        msg.SetBytes(data);
        CustomServiceManager.Instance().NetReceiveCustomService(msg, msgCode);
        return true;
    }

    private bool Process_UploadWinInfo(byte[] data, uint msgCode)
    {
        // Only the return code matters: Success ends the submission and any other code counts as a
        // failure. The payload is not read.
        if( (uint)ServerReturnCode.Success == msgCode )
            ChestManager.Instance().OnSubmitUserInfoEnd();
        else
            ChestManager.Instance().OnSubmitUserInfoFail();
        return true;
    }

    private bool Process_GetActivityList(byte[] data, uint msgCode)
    {
        G2C_GetActivityList getMsg = new G2C_GetActivityList();

        getMsg.SetBytes(data, 0);
        // Only the unit list is passed on, and the return code is not checked.
        ActivityManager.Instance().OnReceiveList(getMsg.GetUnitList());
        return true;
    }
}
