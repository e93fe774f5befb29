/*
 * Tracks raid state from the server: the kind, map and car ids, a countdown of remaining time, and
 * a persisted local play count. A page call routes a raid query or start request through
 * LoginManager.ConnectServer, and OnReceiveServerData stores the reply, updates fields by result
 * code and forwards it to every IRaidMatch listener. Update, fed frame deltas, runs the countdown
 * and tells listeners once when it reaches zero. Listener removal during a notification loop is
 * deferred until the loop ends.
 */
using UnityEngine;

using System.Collections.Generic;

[System.Serializable]
public class RaidManager
{
    string mIMEICode = string.Empty;

    [System.NonSerialized]
    private const string RAID_PLAY_COUNT = "RaidPlayCount";

    List<IRaidMatch> mNotifyList = new List<IRaidMatch>();
    List<IRaidMatch> mPendingDelList = new List<IRaidMatch>();

    bool mLockNotify = false;

    int mRaidPlayCount;

	public RaidManager()
    {
        // Starts from the GlobeVar small enemy car until the server supplies a car id.
        mCarId = GlobeVar.SMALL_ENEMYCARNO;
        mRaidPlayCount = PlayerSettingsManager.Instance().GetInt(RAID_PLAY_COUNT, 0);
    }

    [System.NonSerialized]
    private static RaidManager mInstance;
    public static RaidManager Instance()
    {
        if (mInstance == null)
            mInstance = new RaidManager();
        return mInstance;
    }

    public void UpdateRaidPlayCount()
    {
        // Each increment is written and saved at once.
        mRaidPlayCount++;
        PlayerSettingsManager.Instance().SetInt(RAID_PLAY_COUNT, mRaidPlayCount);
        PlayerSettingsManager.Instance().Save();
    }

    public uint GetTotalRaidPlayCount()
    {
        return (uint)mRaidPlayCount;
    }

    G2C_GetRaidInfo mRaidInfo;

    int mKindId = (int)EGetItemKindID.EGIKI_NONE;
    int mMapId = 0;
    int mCarId;
    float mRemainTime = 0;
    float mCheckTimePass = 0.0f;
	
    /// <summary>
    /// Deltas are accumulated and acted on at most every half second; the accumulated time is then
    /// consumed in one step.
    /// </summary>
    public void Update(float deltaTime)
    {
        mCheckTimePass += deltaTime;

        if (mCheckTimePass < 0.5f)
            return;

        if (mRemainTime > 0)
        {
            // Clamps at zero: remaining 1.2 after ticks of 0.5, 0.5 and 0.5 goes to 0.7, 0.2, then
            // 0.
            if (mRemainTime >= mCheckTimePass)
                mRemainTime -= mCheckTimePass;
            else
                mRemainTime = 0;
            // Fires only on the tick that reaches zero; later ticks skip the block because
            // mRemainTime is no longer positive.
            if (mRemainTime == 0)
            {
                BeginNotify();
                for (int notifyIndex = 0; notifyIndex < mNotifyList.Count; ++notifyIndex)
                {
                    mNotifyList[notifyIndex].OnCountDownFinished();
                }
                EndNotify();
            }
        }

        mCheckTimePass = 0;
    }

    public float GetRemainTime()
    {
        return mRemainTime;
    }

    public void SetKindId(int kindId)
    {
        this.mKindId = kindId;
    }

    public int GetKindId()
    {
        return mKindId;
    }

    public void SetMapId(int mapId)
    {
        this.mMapId = mapId;
    }

    public int GetMapId()
    {
        return mMapId;
    }

    public void SetCarId(int carId)
    {
        mCarId = carId;
    }

    public int GetCarId()
    {
        return mCarId;
    }

    public void PageRequestRaidInfo()
    {
        ConnectToDo ctd = new ConnectToDo();
        // Request is sent only after the connection succeeds; a failed connection shows the raid
        // error dialog.
        ctd.mToDo = DoRequestRaidInfo;
        ctd.mFailToDo = FailGetInfo;
        LoginManager.Instance().ConnectServer(ctd);
    }

    public void PageRequestStartRaid()
    {
        ConnectToDo ctd = new ConnectToDo();
        ctd.mToDo = DoRequestStartRaid;
        ctd.mFailToDo = FailGetInfo;
        LoginManager.Instance().ConnectServer(ctd);
    }

    public void OnReceiveServerData(G2C_GetRaidInfo info, uint msgCode)
    {
        // Closes the loading dialog and ends the network client before handling the result.
        SystemCaller.Instance().CancelLoadingDialog();

        Singleton<NetworkManager>.Instance().EndClient();
        mRaidInfo = info;

        switch (msgCode)
        {
            case (uint)ServerReturnValue.CMD_ERROR_NO:
                // The reply time is truncated to a whole number before being stored.
                mRemainTime = (int)info.GetRaidRemainTime();
                SetKindId((int)info.GetRaidKindId());
                SetMapId((int)info.GetRaidMapId());
                SetCarId((int)info.GetRaidCarId());
                break;
            // On timeout only the remaining time is refreshed, and the timeout warning is shown.
            case (uint)ServerReturnValue.CMD_GET_RAID_REQUEST_TIMEOUT:
                mRemainTime = (int)info.GetRaidRemainTime();
                CallSysDialog csd = new CallSysDialog();

                csd.mTitle = GameMessageManager.Instance().GetString(MessageString.STRING_RAID_REWARD_TITLE);
                csd.mText = GameMessageManager.Instance().GetString(MessageString.STRING_RAID_TIME_OUT);
                csd.mOKText = GameMessageManager.Instance().GetString(MessageString.STRING_DIALOG_2);
                SystemCaller.Instance().CreateWarningDialog(csd);
                break;
            case (uint)ServerReturnValue.CMD_ERROR_INFO_NULL:
                mRemainTime = (int)info.GetRaidRemainTime();
                // A null-info reply resets kind, map and car to their empty values and shows the
                // error dialog.
                SetKindId((int)EGetItemKindID.EGIKI_NONE);
                SetMapId(0);
                SetCarId(0);
                FailGetInfo();
                break;
        }
        // Every listener receives the raw reply and code, including codes not handled above.
        BeginNotify();
        for (int notifyIndex = 0; notifyIndex < mNotifyList.Count; ++notifyIndex)
        {
            mNotifyList[notifyIndex].UpdateRaidState(info, msgCode);
        }
        EndNotify();
    }

    void DoRequestRaidInfo()
    {
        // Sends a query-type request, and only when that client field is non-null.
        if (G.GameClient_GS != null)
            G.GameClient_GS.SendData(NetGlobal.CMD_GET_RAID, new C2G_GetRaidInfo((byte)RAID_REQUEST_TYPE.RaidQuery));
    }

    void DoRequestStartRaid()
    {
        // Same command as the query, with the start request type.
        if (G.GameClient_GS != null)
            G.GameClient_GS.SendData(NetGlobal.CMD_GET_RAID, new C2G_GetRaidInfo((byte)RAID_REQUEST_TYPE.RaidStart));
    }

    public void FailGetInfo()
    {
        CallSysDialog csd = new CallSysDialog();

        csd.mTitle = GameMessageManager.Instance().GetString(MessageString.STRING_RAID_REWARD_TITLE);
        csd.mText = GameMessageManager.Instance().GetString(MessageString.STRING_RAID_ERROR);
        csd.mOKText = GameMessageManager.Instance().GetString(MessageString.STRING_DIALOG_2);
        SystemCaller.Instance().CreateWarningDialog(csd);
    }

    public void RegisterNotify(IRaidMatch notify)
    {
        // Duplicate registrations are ignored.
        if (!mNotifyList.Contains(notify))
            mNotifyList.Add(notify);
    }

    public void UnRegisterNotify(IRaidMatch notify)
    {
        // During a notification loop removal is queued and applied by EndNotify.
        if (!mLockNotify)
        {
            if (mNotifyList.Contains(notify))
                mNotifyList.Remove(notify);
        }
        else
        {
            if (!mPendingDelList.Contains(notify))
                mPendingDelList.Add(notify);
        }
    }

    void BeginNotify() { mLockNotify = true; }

    /// <summary>
    /// Unlocks first, then removes queued listeners still present and clears the queue.
    /// </summary>
    void EndNotify()
    {
        mLockNotify = false;
        if (mPendingDelList.Count > 0)
        {
            for (int index = 0; index < mPendingDelList.Count; ++index)
            {
                if (mNotifyList.Contains(mPendingDelList[index]))
                    mNotifyList.Remove(mPendingDelList[index]);
            }

            mPendingDelList.Clear();
        }
    }
}
