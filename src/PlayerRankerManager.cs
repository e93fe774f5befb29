/*
 * Manages a player's leaderboard session and builds each level's scene environment effects.
 * PlayerRankerManager is a lazily created singleton. It fetches rank info, the ranking list and
 * the winner list over a server connection, caches each reply, and broadcasts it to registered
 * IRanker listeners. A lock flag holds back listener removals made during a broadcast until the
 * broadcast ends. It also keeps the player's name, mobile number, best score, challenge count and
 * SIM subscriber code, and starts ranked matches and score uploads. SceneDirectorManager loads
 * three CSV tables into template lists when it is built. For a level's director id it copies the
 * matching templates into a current list and drives that list through init, per-frame update,
 * start/stop and termination.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using CarPhy;

[Serializable]
public class PlayerRankerManager
{
    /// <summary>
    /// Number of seconds a cached ranking list counts as fresh. NeedRefreshList compares it with
    /// Time.realtimeSinceStartup minus the fetch time, and the constructor sets it to 1800, which
    /// is 30 minutes.
    /// </summary>
    readonly int GET_LIST_TIME_INTERVAL;
    
    [NonSerialized]
    public const int MOBILE_LEN = 11;
    
    /// <summary>
    /// Created on the first Instance() call and returned by every later call.
    /// </summary>
    [NonSerialized]
    static PlayerRankerManager mInstance;
    
    /// <summary>
    /// Only stored and returned by its accessor pair; nothing in this class acts on it.
    /// </summary>
    bool misRemindTipMsg;
        
    /// <summary>
    /// When true, UpdateUserMobileNum ignores mobile numbers from ranking replies, so the value
    /// already held is kept.
    /// </summary>
    bool misLockMobile;
    
    /// <summary>
    /// Empty until SetIMSICode receives a non-empty code; IsGetCode and the carrier prefix checks
    /// read it.
    /// </summary>
    string mIMSICode;
    
    /// <summary>
    /// Filled with the device id only when a non-empty IMSI arrives. LoadIMSICode queries the SIM
    /// only while this is still empty.
    /// </summary>
    string mIMEICode;
    
    /// <summary>
    /// Listeners that receive every broadcast; RegisterNotify keeps out duplicates.
    /// </summary>
    List<IRanker> mNotifyList;
    
    /// <summary>
    /// Listeners whose removal was asked for during a broadcast. EndNotify removes them from
    /// mNotifyList and then clears this list.
    /// </summary>
    List<IRanker> mPendingDelList;
    
    /// <summary>
    /// True only between BeginNotify and EndNotify, that is, while a broadcast loop is running.
    /// </summary>
    bool mLockNotify;
    
    /// <summary>
    /// Created in the constructor and never replaced, so a null list inside it means no ranking
    /// list has been received yet. getTime records when the list arrived.
    /// </summary>
    RankResult mResult;
    
    UserUnit mUserUnit;
    
    /// <summary>
    /// Null until the first rank-info reply. After that, RequestInfo replays this copy and does not
    /// contact the server again.
    /// </summary>
    G2C_GetRankInfo mRankInfo;
    
    G2C_WinnerList mWinnerList;
    
    PlayerActionRecorder mRecorder;
    
    /// <summary>
    /// Holds the same settings key that the constructor and UpdateChanllengeTime pass as a literal.
    /// </summary>
    readonly string RANKER_CHANLLENGE;
    
    /// <summary>
    /// Persisted count of ranked matches started, restored from settings on construction.
    /// </summary>
    uint mChanllengeTimes;
    
    /// <summary>
    /// Counts CheckRankSum calls in this session only; it is never saved.
    /// </summary>
    int rankSum;
    
    /// <summary>
    /// Score of the latest race. UploadScore compares it with the best score, and UploadData sends
    /// it.
    /// </summary>
    uint mCurScore;
    
    /// <summary>
    /// Time of the last race in hundredths of a second, as stored by GetRaceTimeScore.
    /// </summary>
    uint mRaceTime;

	public PlayerRankerManager () {
        this.GET_LIST_TIME_INTERVAL = 1800;
        this.mIMSICode = string.Empty;
        this.mIMEICode = string.Empty;
        this.mNotifyList = new List<IRanker> ();
        this.mPendingDelList = new List<IRanker> ();
        this.RANKER_CHANLLENGE = "Ranker_Times";
        this.mResult = new RankResult ();
        this.mUserUnit = new UserUnit ();
        // Reads the settings manager inside the constructor, so that manager must already be
        // usable when Instance() is first called.
        this.mChanllengeTimes = PlayerSettingsManager.Instance ().GetUInt ("Ranker_Times");
	}
    
    public static PlayerRankerManager Instance () { // 单实例获取
        if (mInstance == null) {
            mInstance = new PlayerRankerManager ();
        }
        return mInstance;
    }
    
    public virtual uint GetChanllengeTimes () {
        return this.mChanllengeTimes;
    }
    
    public virtual void UpdateChanllengeTime () {
        // Increments the count and then saves at once, so the new count persists on its own.
        // Example: a stored value of 4 becomes 5 both in memory and in settings.
        PlayerSettingsManager.Instance ().SetUInt ("Ranker_Times", this.mChanllengeTimes = this.mChanllengeTimes + 1);
        PlayerSettingsManager.Instance ().Save ();
    }
    
    public virtual void SetRecorder (PlayerActionRecorder recorder) {
        this.mRecorder = recorder;
    }
    
    public virtual PlayerActionRecorder GetRecorder () {
        return this.mRecorder;
    }
    
    public virtual bool GetIsRemindTipMsg () {
        return this.misRemindTipMsg;
    }
    
    public virtual void SetIsRemindTipMsg (bool value) {
        this.misRemindTipMsg = value;
    }
    
    public virtual string GetPlayerName () {
        return this.GetUserName ();
    }
    
    public virtual uint GetPlayerRank () {
        // Both rank and score fall back to 0 while no ranking list has arrived.
        return ((bool)(this.mResult != null && this.mResult.list != null)) ? this.mResult.list.GetRank () : 0u;
    }
    
    public virtual uint GetPlayerScore () {
        return ((bool)(this.mResult != null && this.mResult.list != null)) ? this.mResult.list.GetScore () : 0u;
    }
    
    public virtual uint GetMapId () {
        return (this.mRankInfo != null) ? this.mRankInfo.GetMapId () : 0u;
    }
    
    public virtual uint GetKindId () {
        return (this.mRankInfo != null) ? this.mRankInfo.GetKindId () : 0u;
    }
    
    public virtual uint GetCarId () {
        return (this.mRankInfo != null) ? this.mRankInfo.GetCarId () : 0u;
    }
    
    public virtual uint GetLaps () {
        // Falls back to 1 lap rather than 0, so BeginMatch never gets a zero-lap total before rank
        // info arrives.
        return (this.mRankInfo != null) ? this.mRankInfo.GetLaps () : 1u;
    }
    
    public virtual float GetMaxRaceTime () {
        // Casting the list's race time to int drops any fraction before the value is returned as a
        // float. It returns 0 when there is no list.
        return (float)((this.mResult.list != null) ? ((int)this.mResult.list.GetRaceTime ()) : 0);
    }
    
    public virtual string GetRankInfoContent () {
        return (this.mRankInfo != null) ? this.mRankInfo.GetInfo () : string.Empty;
    }
    
    public virtual string GetRankInfoTitle () {
        return (this.mRankInfo != null) ? this.mRankInfo.GetTitle () : string.Empty;
    }
    
    /// <summary>
    /// With cached info, ReceiveRankInfo runs synchronously, which still cancels the loading dialog
    /// and ends the client. Otherwise the method connects first and sends the request only once the
    /// connection succeeds; ReceiveRankInfo is the matching reply handler.
    /// </summary>
    public virtual void RequestInfo () {
        if (this.mRankInfo != null) {    // 不为空代表上次请求过拿到了信息
            this.ReceiveRankInfo (this.mRankInfo);
        } else {
            ConnectToDo connectCallback = new ConnectToDo ();
            connectCallback.mToDo = delegate () {
                this.OnGetRankingInfoSucc ();
            };
            connectCallback.mFailToDo = delegate () {
                this.OnGetRankingInfoFail ();
            };
            LoginManager.Instance().ConnectServer(connectCallback);
        }
    }
    
    /// <summary>
    /// Closes the loading dialog and the connection, caches the info, then notifies listeners
    /// inside BeginNotify/EndNotify. This way a listener that unregisters itself from its callback
    /// is removed only after the loop ends.
    /// </summary>
    public virtual void ReceiveRankInfo (G2C_GetRankInfo rankInfo) {        // 请求排行榜信息回包
        SystemCaller.Instance ().CancelLoadingDialog ();
        NetworkManager.Instance ().EndClient ();
        this.mRankInfo = rankInfo;
        this.BeginNotify ();
        for (int i = 0; i < this.mNotifyList.Count; i++) {
            IRanker ranker = (IRanker)this.mNotifyList[i];
            ranker.UpdateRankerText (rankInfo);
        }
        this.EndNotify ();
    }
    
    void OnGetRankingInfoSucc () {
        if (G.GameClient_GS != null) {
            C2G_GetRankInfo pbdata = new C2G_GetRankInfo ();
            // The request carries no fields. If the game-server client is null, nothing is sent.
            G.GameClient_GS.SendData (0x138F, pbdata);
        }
    }
    
    /// <summary>
    /// Shows a warning dialog built from message-table strings. The other two failure handlers use
    /// the same title and OK text and differ only in the body text.
    /// </summary>
    public virtual void OnGetRankingInfoFail () {
        CallSysDialog callinfo = new CallSysDialog ();
        callinfo.mTitle = GameMessageManager.Instance ().GetString (1132);
        callinfo.mText = GameMessageManager.Instance ().GetString (1133);
        callinfo.mOKText = GameMessageManager.Instance ().GetString (1020);
        SystemCaller.Instance ().CreateWarningDialog (callinfo);
    }
    
    /// <summary>
    /// Unlike the ranking list, the winner list is never served from cache; every call reconnects.
    /// </summary>
    public virtual void RequestWinnerList () {
        this.RequestWinnerListNow ();
    }
    
    /// <summary>
    /// Caches the list for GetWinnerList and broadcasts it under the same lock as the other receive
    /// handlers.
    /// </summary>
    public virtual void ReceiveWinnerList (G2C_WinnerList winnerList) {
        SystemCaller.Instance ().CancelLoadingDialog ();
        NetworkManager.Instance ().EndClient ();
        this.mWinnerList = winnerList;
        this.BeginNotify ();
        for (int i = 0; i < this.mNotifyList.Count; i++) {
            IRanker ranker = (IRanker)this.mNotifyList[i];
            ranker.UpdateWinnerList (winnerList);
        }
        this.EndNotify ();
    }
    
    void RequestWinnerListNow () {
        ConnectToDo connectCallback = new ConnectToDo ();
        connectCallback.mToDo = delegate () {
            this.OnGetWinnerListSucc ();
        };
        connectCallback.mFailToDo = delegate () {
            this.OnGetWinnerListFail ();
        };
        LoginManager.Instance().ConnectServer(connectCallback);
    }
    
    void OnGetWinnerListSucc () {
        if (G.GameClient_GS != null) {
            C2G_WinnerList pbdata = new C2G_WinnerList ();
            G.GameClient_GS.SendData (0x1397, pbdata);
        }
    }

    public virtual void OnGetWinnerListFail () {
        CallSysDialog callinfo = new CallSysDialog ();
        callinfo.mTitle = GameMessageManager.Instance ().GetString (1132);
        callinfo.mText = GameMessageManager.Instance ().GetString (1200);
        callinfo.mOKText = GameMessageManager.Instance ().GetString (1020);
        SystemCaller.Instance ().CreateWarningDialog (callinfo);
    }
    /// <summary>
    /// A fresh cached list is replayed through ReceiveRankingList. Otherwise the method connects
    /// with the loading dialog shown.
    /// </summary>
    public virtual void RequestRankingList () {
        if (!this.NeedRefreshList ()) {
            this.ReceiveRankingList (this.mResult.list);
        } else {
            this.RequestRankingListNow (true);
        }
    }
    
    /// <summary>
    /// Besides caching, this copies name, score and mobile from the reply into mUserUnit. The
    /// server's score therefore replaces the local best score, even if it is lower.
    /// </summary>
    public virtual void ReceiveRankingList (G2C_TopList topList) {
        SystemCaller.Instance ().CancelLoadingDialog ();
        NetworkManager.Instance ().EndClient ();
        this.mResult.list = topList;
        // NeedRefreshList measures the list's age from this timestamp.
        this.mResult.getTime = Time.realtimeSinceStartup;
        this.UpdateUserName (topList.GetName ());
        this.UpdateBestScore (topList.GetScore ());
        this.UpdateUserMobileNum (topList.GetMobile ());
        this.BeginNotify ();
        for (int i = 0; i < this.mNotifyList.Count; i++) {
            IRanker ranker = (IRanker)this.mNotifyList[i];
            ranker.UpdateRanker (topList);
        }
        this.EndNotify ();
    }
    
    /// <summary>
    /// showDialog is passed through to ConnectServer. UploadSuccess passes false so its refresh
    /// runs without a loading dialog.
    /// </summary>
    void RequestRankingListNow (bool showDialog) {
        ConnectToDo connectCallback = new ConnectToDo ();
        connectCallback.mToDo = delegate () {
            this.OnGetRankingListSucc ();
        };
        connectCallback.mFailToDo = delegate () {
            this.OnGetRankingListFail ();
        };
        LoginManager.Instance().ConnectServer(connectCallback, showDialog);
    }
    
    void OnGetRankingListSucc () {
        if (G.GameClient_GS != null) {
            C2G_TopList pbdata = new C2G_TopList ();
            G.GameClient_GS.SendData (0x138B, pbdata);
        }
    }
    
    public virtual void OnGetRankingListFail () { // 拿排行榜信息挂了
        CallSysDialog callinfo = new CallSysDialog ();
        callinfo.mTitle = GameMessageManager.Instance ().GetString (1132);
        callinfo.mText = GameMessageManager.Instance ().GetString (1134);
        callinfo.mOKText = GameMessageManager.Instance ().GetString (1020);
        SystemCaller.Instance ().CreateWarningDialog (callinfo);
    }
    
    /// <summary>
    /// result is 1 when UploadSuccess calls this and 0 when UploadFail calls it.
    /// </summary>
    public virtual void ReceiveUploadScore (int result) { // 向服务端提交成绩返回
        this.BeginNotify ();
        for (int i = 0; i < this.mNotifyList.Count; i++) {
            IRanker ranker = (IRanker)this.mNotifyList[i];
            ranker.UpdateRankScore (result);
        }
        this.EndNotify ();
    }
    
    /// <summary>
    /// Example: a list fetched at 100 s and checked at 1000 s has an age of 900, which is below
    /// 1800, so the result is false. Checked at 2000 s the age is 1900, so the result is true. With
    /// no list the result is always true.
    /// </summary>
    public virtual bool NeedRefreshList () { // 是否需要重刷排行榜
        int result;
        if (this.mResult.list != null && Time.realtimeSinceStartup - this.mResult.getTime < this.GET_LIST_TIME_INTERVAL) {
            result = 0;
        } else {
            result = 1;
        }
        return result != 0;
    }
    
    public virtual string GetUserMobileNum () { // 玩家手机号码
        return (this.mUserUnit != null) ? this.mUserUnit.mMobileNum : string.Empty;
    }
    
    public virtual string GetUserName () { // 玩家名字
        return (this.mUserUnit != null) ? this.mUserUnit.mCharName : string.Empty;
    }
    
    public virtual void UpdateUserName (string str) {
        if (this.mUserUnit != null) {
            if (!string.IsNullOrEmpty (str)) {
                this.mUserUnit.mCharName = str;
            } else {
                // An empty server name is replaced by a message-table prefix plus the device id
                // with its first 12 characters removed. The id must have at least 12 characters;
                // for example, a 15-character id keeps its last 3.
                this.mUserUnit.mCharName = (GameMessageManager.Instance ().GetString (1047) + SysInfo.GetDeviceId ().Remove (0, 12));
            }
        }
    }
    
    public virtual void UpdateUserMobileNum (string mobile) {
        // Skips the update for an empty number or while the mobile number is locked.
        if (this.mUserUnit != null && !string.IsNullOrEmpty (mobile) && !this.misLockMobile) {
            this.mUserUnit.mMobileNum = mobile;
        }
    }
    
    public virtual void SetIsLockMobile (bool value) {
        this.misLockMobile = value;
    }

    public virtual uint GetBestScore () { // 玩家最好成绩
        return (this.mUserUnit != null) ? this.mUserUnit.mBestScore : 0u;
    }
    
    /// <summary>
    /// Overwrites the best score without comparing, so a lower value also replaces it.
    /// </summary>
    public virtual void UpdateBestScore (uint score) {
        if (this.mUserUnit != null) {
            this.mUserUnit.mBestScore = score;
        }
    }
    
    public virtual bool IsGotRankingInfo () { // 是否拿到了排行榜信息
        return this.mRankInfo != null;
    }
    
    public virtual bool IsGotRankingList () { // 是否拿到了排行榜
        return this.mResult.list != null;
    }
    
    public virtual void CheckRankSum () { // 十七期竞技 增加两次排行榜请求减少提示弹框的次数
        this.rankSum++;
        // The remind check starts at the second call and then repeats on every later call for as
        // long as all three player and garage conditions hold.
        if (this.rankSum >= 2 && !GarageManager.Instance ().IsBuyCar (0x2ee3) && PlayerInfoManager.Instance ().IsHighCarBag () && PlayerInfoManager.Instance ().IsRemindCar ()) {
            PlayerInfoManager.Instance ().RemindCar ();
        }
    }
    
    /// <summary>
    /// An empty code triggers NoSIM and leaves the stored codes unchanged. A non-empty code is
    /// stored together with the device id, and then listeners receive it.
    /// </summary>
    public virtual void SetIMSICode (string str) {
        Debug.Log ("imsi-" + str);
        if (string.IsNullOrEmpty (str)) {
            SystemCaller.Instance ().NoSIM ();
        } else {
            this.mIMSICode = str;
            this.mIMEICode = SysInfo.GetDeviceId ();
            this.NotifyGetCode ();
        }
    }
    
    public virtual string GetIMSICode () {
        return this.mIMSICode;
    }
    
    public virtual bool IsGetCode () {
        return !string.IsNullOrEmpty (this.mIMSICode);
    }

    // 重新拆分联通电信移动的判定
    // 移动号段：139 ，138，137，136 ，135 ，134 ，159 ，158 ，157 ，150 ，151 ，152 ，182 ，18 ，183 ，187 ，188 ，181 , IMSI国际标 46000 46002
    // 联通号段：130 , 131 ，132 ，155 ，156 ，186 ，185 , 连通 46001
    // 电信号段：133 , 153 ，180 ，189 ，IMSI国际标 46003
    public virtual bool IsTel () {
        // Outside play mode every carrier check returns false. In play mode, IsTel is also true
        // when the cheat manager forces the Tel configuration, even without a matching prefix.
        if (Application.isPlaying) {
            bool result = !string.IsNullOrEmpty (this.mIMSICode) ? this.mIMSICode.StartsWith("46003") : false;
            if (!result) {
                result = CheatManager.Instance().UseTelConfig();
            }
            return result;
        }
        return false;
    }
    
    public virtual bool IsChinaMobile () {
        if (Application.isPlaying) {
            bool result;
            // Checks three prefixes in turn, and any one match makes the result true.
            if (string.IsNullOrEmpty (this.mIMSICode)) { result = false; } else {
                result = this.mIMSICode.StartsWith ("46000");
                if (!result) {
                    result = this.mIMSICode.StartsWith ("46002");
                }
                if (!result) {
                    result = this.mIMSICode.StartsWith ("46007");
                }
            }
            return result;
        }
        return false;
    }
    
    public virtual bool IsChinaUniom () {
        if (Application.isPlaying) {
            bool result = !string.IsNullOrEmpty (this.mIMSICode) ? this.mIMSICode.StartsWith ("46001") : false;
            return result;
        }
        return false;
    }
    
    public virtual G2C_TopList GetRankingList () {
        return (this.mResult != null) ? this.mResult.list : null;
    }
    
    public virtual G2C_WinnerList GetWinnerList () { // 获取冠军车
        return this.mWinnerList;
    }
    
    /// <summary>
    /// The game mode is switched to Rank before the level lookup, so it stays Rank even if the
    /// method returns early here.
    /// </summary>
    public virtual void BeginMatch () { // 开始排行榜比赛
        GameCtrlManager.Instance().GetDataMainMenu().SetMode(EGameCtrlMode.Rank);
        // The level is looked up by map id, which is 0 while rank info is missing. If no level
        // data is found, the method returns without counting a challenge.
        LevelData localData = LevelDataManager.Instance ().GetData ((int)(this.GetMapId ()));
        if (localData == null) {
            return;
        }
        RankGameData rankData = new RankGameData ();
        GameCtrlData ctrlData = new GameCtrlData ();
        rankData.mTotalLap = (int)(this.GetLaps ());
        rankData.mUseHinder = true;
        rankData.mCCD = new CareerChildData ();
        // CreateLevelDirector below matches mDirectorId against the director table's script ids.
        rankData.mCCD.mDirectorId = 4;
        ctrlData.SetObject ("Rank", rankData);
        if (!GameCtrlManager.Instance().BeginNewMatch (localData, ctrlData)) {
            Debug.Log ("Cant start Match-" + localData.GetLevelID ());
        }
        // The challenge count increases even when BeginNewMatch fails and only logs.
        this.UpdateChanllengeTime ();
    }
    
    public virtual uint GetRaceTime () {
        return this.mRaceTime;
    }
    
    /// <summary>
    /// Also stores the race time as a side effect. Example: a time of 65.5 gives mRaceTime 6550;
    /// with a max of 9000, (9000 - 6550) / 100 = 24.5, which truncates to 24, and 24 * 1000 gives
    /// 24000. A time at or over the max gives 0.
    /// </summary>
    public virtual int GetRaceTimeScore (float time) { // 获取比赛时间得分
        this.mRaceTime = (uint)(time * 100);
        int Ms = (int)((this.GetMaxRaceTime () - (int)this.mRaceTime) / 100);
        return (Ms > 0) ? Ms * 1000 : 0;
    }
    
    public virtual uint GetCurScore () {
        return this.mCurScore;
    }
    
    public virtual void SetCurScore (uint score) {
        this.mCurScore = score;
    }
    
    /// <summary>
    /// When the score equals the best score, or there is no user unit, the recorder is dropped and
    /// nothing is sent. Only a different score connects and uploads. No fail callback is attached
    /// to the connection.
    /// </summary>
    public virtual void UploadScore () { // 上传成绩
        if (this.mUserUnit == null) {
            this.mRecorder = null;
        } else if (this.mUserUnit.mBestScore == this.mCurScore) {
            this.mRecorder = null;
            SystemCaller.Instance ().CreateToast (GameMessageManager.Instance ().GetString (1048));
        } else {
            ConnectToDo connectCallback = new ConnectToDo ();
            connectCallback.mToDo = delegate () {
                this.UploadData ();
            };
            LoginManager.Instance().ConnectServer(connectCallback);
        }
    }
    
    /// <summary>
    /// Stores the uploaded score as the best score, starts a ranking refresh without a dialog, then
    /// broadcasts success at once without waiting for that refresh.
    /// </summary>
    public virtual void UploadSuccess () {
        SystemCaller.Instance ().CancelLoadingDialog ();
        NetworkManager.Instance().EndClient();
        this.UpdateBestScore (this.mCurScore);
        SystemCaller.Instance ().CreateToast (GameMessageManager.Instance ().GetString (1049));
        this.RequestRankingListNow (false);
        this.ReceiveUploadScore (1);
    }
    
    /// <summary>
    /// Leaves the best score unchanged and broadcasts 0.
    /// </summary>
    public virtual void UploadFail () {
        SystemCaller.Instance ().CancelLoadingDialog ();
        NetworkManager.Instance().EndClient();
        SystemCaller.Instance ().CreateToast (GameMessageManager.Instance ().GetString (1050));
        this.ReceiveUploadScore (0);
    }
    
    void UploadData () {
        // Needs both the game-server client and the user unit; otherwise the method does nothing.
        if (G.GameClient_GS == null || null == mUserUnit) {
            return;
        }
        C2G_UploadScore pbdata = new C2G_UploadScore ();
        pbdata.SetData (this.mUserUnit.mCharName, this.mUserUnit.mMobileNum, this.mCurScore);
        // The packet is encoded with keys from PELNEVELKeysManager before sending.
        pbdata.Encode (PELNEVELKeysManager.Instance ().GetKeys (0x5c8c));
        G.GameClient_GS.SendData (0x138A, pbdata);
    }
    /// <summary>
    /// Because the broadcast loops re-read Count on each pass, a listener registered during a
    /// broadcast also receives the broadcast that is running.
    /// </summary>
    public virtual void RegisterNotify (IRanker notify) {
        if (!this.mNotifyList.Contains (notify)) {
            this.mNotifyList.Add (notify);
        }
    }
    
    /// <summary>
    /// During a broadcast, removal is held back. Removing from the list mid-loop would shift the
    /// indices and skip the next listener.
    /// </summary>
    public virtual void UnRegisterNotify (IRanker notify) {
        if (!this.mLockNotify) {
            if (this.mNotifyList.Contains (notify)) {
                this.mNotifyList.Remove (notify);
            }
        } else if (!this.mPendingDelList.Contains (notify)) {
            this.mPendingDelList.Add (notify);
        }
    }
    
    /// <summary>
    /// The SIM is queried only while no device code is stored. SetIMSICode stores the answer.
    /// </summary>
    public virtual void LoadIMSICode () {
        if (string.IsNullOrEmpty (this.mIMEICode)) {
            SystemCaller.Instance ().GetSimCardSubscriberId ();
        }
    }
    
    void NotifyGetCode () {
        this.BeginNotify ();
        for (int i = 0; i < this.mNotifyList.Count; i++) {
            ((IRanker)this.mNotifyList[i]).GetIMSI (this.mIMSICode);
        }
        this.EndNotify ();
    }
    
    void BeginNotify () {
        this.mLockNotify = true;
    }
    
    /// <summary>
    /// The lock is cleared before the pending removals are applied, and then the pending list is
    /// emptied.
    /// </summary>
    void EndNotify () {
        this.mLockNotify = false;

        if (this.mPendingDelList.Count > 0) {
            for (int i = 0; i < this.mPendingDelList.Count; i++) {
                if (this.mNotifyList.Contains (this.mPendingDelList[i])) {
                    this.mNotifyList.Remove (this.mPendingDelList[i]);
                }
            }
            this.mPendingDelList.Clear ();
        }
    }
}

/// <summary>
/// Scene director manager. Which will manager all the scene's effects and activity's effects
/// </summary>
[Serializable]
public class SceneDirectorManager : Singleton<SceneDirectorManager>
{
    // Template Paths
    [NonSerialized]
    private const string
        mStaticEffect_Path = "config/Environment/StaticTable.csv";
    
    /// <summary>
    /// Rows in this table are effect type, template id and a parameter string. The static table
    /// uses the same layout.
    /// </summary>
    [NonSerialized]
    private const string
        mActivityEffect_Path = "config/Environment/ActivityTable.csv";
    
    /// <summary>
    /// Rows in this table are name, script id and a ';'-separated script list.
    /// </summary>
    [NonSerialized]
    private const string
        mDirectorEffect_Path = "config/Environment/DirectorTable.csv";
    
    /// <summary>
    /// Parsed director rows. CreateLevelDirector searches them by mScriptId.
    /// </summary>
    List<DirectorData>
        mDirectorDataList;
    
    /// <summary>
    /// Static templates, looked up by id when an entry has source type 1.
    /// </summary>
    List<SceneDirectorObject>
        mStaticSceneEffectList;
    
    /// <summary>
    /// Activity templates, looked up by id when an entry has source type 2.
    /// </summary>
    List<SceneDirectorObject>
        mActivitySceneEffectList;
    
    /// <summary>
    /// Copies for the level that is running. The lifecycle methods drive them, and Terminate
    /// empties the list.
    /// </summary>
    List<SceneDirectorObject>
        mCurrentSceneEffectList;

	/// <summary>
	/// All three CSV tables are read inside the constructor, so the first use of the singleton pays
	/// the loading cost.
	/// </summary>
	public SceneDirectorManager ()
	{
        #region Init Class
        this.mDirectorDataList = new List<DirectorData> ();
        this.mStaticSceneEffectList = new List<SceneDirectorObject> ();
        this.mActivitySceneEffectList = new List<SceneDirectorObject> ();
        this.mCurrentSceneEffectList = new List<SceneDirectorObject> ();
        #endregion
        // Static and activity templates load before the director rows, although the director rows
        // only refer to them later by id.
        LoadEffects ();//  加载活动特效数据
	}
    
    /// <summary>
    /// Only the first director with a matching script id is built, and the quality check runs even
    /// when no director matches. Templates are appended without clearing, so Terminate must run
    /// between levels or effects pile up.
    /// </summary>
    public virtual void CreateLevelDirector (CareerChildData data) {  // 根据比赛数据创建场景环境特效
        if (data == null) {
            return;
        }
        for (int i = 0; i < this.mDirectorDataList.Count; i++) {
            if (data.mDirectorId == this.mDirectorDataList[i].mScriptId) {
                this.CreateLevelDirector (this.mDirectorDataList[i]);
                break;
            }
        }
        this.DetectMobileState ();
    }
    
    /// <summary>
    /// type here is the source type, 1 for static or 2 for activity, not the 1000x effect type; any
    /// other value returns null.
    /// </summary>
    public virtual SceneDirectorObject GetSceneEffect (int type, int id) {
        switch (type) {// 从静态场景或者活动场景列表中找出某个效果/
            case 1: // 静态
                return this.FindSceneEffect (id, this.mStaticSceneEffectList);
            case 2: // 活动
                return this.FindSceneEffect (id, this.mActivitySceneEffectList);
        }
        return null;
    }
    
    /// <summary>
    /// Searches only the current level's copies and matches both the id and the 1000x effect type.
    /// </summary>
    public virtual SceneDirectorObject GetSceneEffectInCurrent(int type, int id)
    {
        for (int i = 0; i < mCurrentSceneEffectList.Count; i++)
        {
            if (id == mCurrentSceneEffectList[i].mId && type == mCurrentSceneEffectList[i].mType)
            {
                return mCurrentSceneEffectList[i];
            }
        }
        return null;
    }
    
    /// <summary>
    /// Every method from here through Resume fans the call out to each current copy in list order.
    /// </summary>
    public virtual void OnScenceInit () { // 场景初始化
        for (int i = 0; i < this.mCurrentSceneEffectList.Count; i++) {
            this.mCurrentSceneEffectList[i].OnScenceInit ();
        }
    }
    
    public virtual void LateUpdate (float deltaTime) {// 帧调用
        for (int i = 0; i < this.mCurrentSceneEffectList.Count; i++) {
            this.mCurrentSceneEffectList[i].LateUpdate (deltaTime);
        }
    }
    
    /// <summary>
    /// Each copy terminates before the list is cleared, so later lifecycle calls reach no effect
    /// until a new director is built.
    /// </summary>
    public virtual void Terminate () {                // 结束
        for (int i = 0; i < this.mCurrentSceneEffectList.Count; i++) {
            this.mCurrentSceneEffectList[i].Terminate ();
        }
        this.mCurrentSceneEffectList.Clear ();
    }
    
    public virtual void Start (ESCENE_EFFECT_CONTROL_TYPE type) {     
        for (int i = 0; i < this.mCurrentSceneEffectList.Count; i++) {
            this.mCurrentSceneEffectList[i].Start (type);
        }
    }
    
    public virtual void Stop (ESCENE_EFFECT_CONTROL_TYPE type) {
        for (int i = 0; i < this.mCurrentSceneEffectList.Count; i++) {
            this.mCurrentSceneEffectList[i].Stop (type);
        }
    }
    
    public virtual void Suspend (ESCENE_EFFECT_CONTROL_TYPE type) {   // 对调试有用的暂停 继续
        for (int i = 0; i < this.mCurrentSceneEffectList.Count; i++) {
            this.mCurrentSceneEffectList[i].Suspend (type);
        }
    }
    
    public virtual void Resume (ESCENE_EFFECT_CONTROL_TYPE type) {
        for (int i = 0; i < this.mCurrentSceneEffectList.Count; i++) {
            this.mCurrentSceneEffectList[i].Resume (type);
        }
    }
    
    void LoadEffects () { // 加载环境特效
        this.LoadStaticEffects ();
        this.LoadActivityEffects ();
        this.LoadDirectorTables ();
    }
    
    /// <summary>
    /// Unknown types skip the row. Unlike the static table, type 10005 is not accepted here.
    /// </summary>
    void LoadActivityEffects () {  // 加载场景环境特效
        Csv csv = new Csv (mActivityEffect_Path);
        while (csv.CanRead ()) {
            int type = csv.ReadInt ();
            int id = csv.ReadInt ();
            string param = csv.ReadString ();
            SceneDirectorObject obj = null;
            PDTable table = null;
            switch (type) {
                case 10001://EDescType_AvtivitySkyBox
                    obj = new SceneDirectorObject_SkyBox_Activity ();
                    obj.mType = type;
                    obj.mId = id;
                    break;
                case 10002://EDescType_AvtivityAmbientt
                    obj = new SceneDirectorObject_Ambient_Activity ();
                    obj.mType = type;
                    obj.mId = id;
                    break;
                case 10003://EDescType_AvtivityFog
                    obj = new SceneDirectorObject_Fog_Activity ();
                    obj.mType = type;
                    obj.mId = id;
                    break;
                case 10004: //EDescType_AvtivityWeather
                    obj = new SceneDirectorObject_Weather_Activity ();
                    obj.mType = type;
                    obj.mId = id;
                    break;
                default:
                    csv.NextLine ();
                    continue;
            }
            table = this.CreateParamTable (param);
            // A row whose parameter string is empty yields no table, and its object is discarded.
            if (null == table) { csv.NextLine (); continue; }
            obj.SetParam (table);
            this.mActivitySceneEffectList.Add (obj);
            csv.NextLine ();
        }
        csv.Close ();
        csv = null;
    }
    
    /// <summary>
    /// A row with an empty script string is logged and skipped. A row whose entries are all invalid
    /// still gets added, with an empty array.
    /// </summary>
    void LoadDirectorTables () {   // 加载场景导演数据
        Csv csv = new Csv (mDirectorEffect_Path);
        while (csv.CanRead ()) {
            string name = csv.ReadString ();
            int scriptID = csv.ReadInt ();
            ScriptParam[] param = this.GetScriptParam (csv.ReadString ());
            if (null == param) {
                DebugLog.Log ("Missing Data");
                csv.NextLine ();
                continue;
            }
            DirectorData data = new DirectorData ();
            data.mName = name;
            data.mScriptId = scriptID;
            data.mScriptArr = param;
            this.mDirectorDataList.Add (data);
            csv.NextLine ();
        }
        csv.Close ();
        csv = null;
    }
    
    /// <summary>
    /// Same parsing as the activity loader, plus type 10005 for scene effects.
    /// </summary>
    void LoadStaticEffects () { // 加载静态环境特效
        Csv csv = new Csv (mStaticEffect_Path);
        while (csv.CanRead ()) {
            int type = csv.ReadInt ();
            int id = csv.ReadInt ();
            string param = csv.ReadString ();
            SceneDirectorObject obj = null;
            PDTable table = null;
            switch (type) {
                case 10001://EDescType_StaticSkyBox
                    obj = new SceneDirectorObject_SkyBox_Static ();
                    obj.mType = type;
                    obj.mId = id;
                    break;
                case 10002://EDescType_StaticAmbient
                    obj = new SceneDirectorObject_Ambient_Static ();
                    obj.mType = type;
                    obj.mId = id;
                    break;
                case 10003://EDescType_StaticFog
                    obj = new SceneDirectorObject_Fog_Static ();
                    obj.mType = type;
                    obj.mId = id;
                    break;
                case 10004://EDescType_StaticWeather
                    obj = new SceneDirectorObject_Weather_Static ();
                    obj.mType = type;
                    obj.mId = id;
                    break;
                case 10005://EDescType_SceneEffect
                    obj = new SceneDirectorObject_SceneEffect_Static ();
                    obj.mType = type;
                    obj.mId = id;
                    break;
                default:
                    csv.NextLine ();
                    continue;
            }
            table = this.CreateParamTable (param);
            if (null == table) {
                csv.NextLine ();
                continue;
            }
            obj.SetParam (table);
            this.mStaticSceneEffectList.Add (obj);
            csv.NextLine ();
        }
        csv.Close ();
        csv = null;
    }
    
    /// <summary>
    /// Example: "a=1,10001,3;b=2,10002,5" gives two ScriptParams. Entries that fail to parse are
    /// dropped rather than failing the whole row.
    /// </summary>
    ScriptParam[] GetScriptParam (string param) {  // 获取脚本参数
        if (string.IsNullOrEmpty (param)) {
            return null;
        }
        List<ScriptParam> tempScriptParamList = new List<ScriptParam> ();
        string[] statigEffectTemplateStringArray = param.Split (new char[] { ';' });
        if (statigEffectTemplateStringArray == null) {
            return null;
        }
        for (int i = 0; i < statigEffectTemplateStringArray.Length; i++) {
            ScriptParam tempParam = this.GetScriptParamFromString (statigEffectTemplateStringArray[i]);
            if (tempParam != null) {
                tempScriptParamList.Add (tempParam);
            }
        }
        return tempScriptParamList.ToArray ();
    }
    
    /// <summary>
    /// Example: "SkyPath=sky/day;TintColor=255,128,0,255" stores SkyPath as a string and TintColor
    /// as Color(1, 0.502, 0, 1). Empty segments, such as after a trailing ';', are skipped.
    /// </summary>
    PDTable CreateParamTable (string param) {  //创建参数字典表
        if (string.IsNullOrEmpty (param)) {
            return null;
        }
        string[] staticEffectTemplateArray = param.Split (new char[] { ';' });
        if (staticEffectTemplateArray == null) {
            return null;
        }
        PDTable tempPDTable = new PDTable ();
        for (int i = 0; i < staticEffectTemplateArray.Length; i++) {
            if (string.IsNullOrEmpty (staticEffectTemplateArray[i])) {
                continue;
            }
            // Any key containing "Color" is stored as a Color object, and every other key as a
            // string.
            string[] tempStringArr = staticEffectTemplateArray[i].Split (new char[] { '=' });
            if (tempStringArr[0].Contains ("Color")) {
                Color templateColor = this.GetColorFromString (tempStringArr[0], tempStringArr[1]);
                tempPDTable.SetObject (tempStringArr[0], templateColor);
            } else {
                tempPDTable.SetString (tempStringArr[0], tempStringArr[1]);
            }
        }
        return tempPDTable;
    }
    
    /// <summary>
    /// Exactly one '=' is needed. The value is a comma list of source type, effect type and
    /// template id; for example, "sky=1,10001,3" gives source 1, type 10001 and id 3.
    /// </summary>
    ScriptParam GetScriptParamFromString (string paramString) { // 从字符串获取脚本参数
        if (string.IsNullOrEmpty (paramString)) {
            return null;
        }
        string[] tempString = paramString.Split (new char[] { '=' });
        if (tempString.Length != 2) {
            DebugLog.Warning (tempString[0] + " not match 2 now is " + tempString.Length);
            return null;
        }
        int[] directorData = ConvertHelper.StringToIntArray (tempString[1], 0, ',');
        ScriptParam param = new ScriptParam ();
        param.mSourceType = directorData[0];
        param.mType = directorData[1];
        param.mId = directorData[2];
        return param;
    }
    
    /// <summary>
    /// Components are read on a 0–255 scale and divided by 255. An empty string gives Color.clear.
    /// </summary>
    Color GetColorFromString (string headStr, string colorString) {  // 从字符串获取颜色
        if (string.IsNullOrEmpty (colorString)) {
            return Color.clear;
        }
        float[] color = ConvertHelper.StringToFloatArray (colorString, 0, ',');
        if (color.Length != 4) {
            DebugLog.Warning (headStr + " is not match 4 now is " + color.Length);
        }
        return new Color (color[0] / 255f, color[1] / 255f, color[2] / 255f, color[3] / 255f);
    }
    
    /// <summary>
    /// Matches by id only, so the first template with that id wins.
    /// </summary>
    SceneDirectorObject FindSceneEffect (int id, List<SceneDirectorObject> list) { // 根据id从列表里查找脚本对象
        if (null == list) {
            return null;
        }
        for (int i = 0; i < list.Count; i++) {
            if (id == list[i].mId) {
                return list[i];
            }
        }
        return null;
    }
    
    /// <summary>
    /// Each entry's template is copied through its type-specific copy constructor, so per-level
    /// state never changes the shared template. Source types other than 1 or 2 find no template, so
    /// the else branches only ever see activity templates. A template whose class does not match
    /// the entry's effect type makes the cast throw.
    /// </summary>
    void CreateLevelDirector (DirectorData dd) {   // 创建场景环境
        if (dd == null || dd.mScriptArr == null) {
            return;
        }
        for (int i = 0; i < dd.mScriptArr.Length; i++) {
            SceneDirectorObject temp = this.GetSceneEffect (dd.mScriptArr[i].mSourceType, dd.mScriptArr[i].mId);
            if (temp != null) {
                switch (dd.mScriptArr[i].mType) {
                    case 10001:
                        if (1 == dd.mScriptArr[i].mSourceType) {
                            this.mCurrentSceneEffectList.Add (new SceneDirectorObject_SkyBox_Static ((SceneDirectorObject_SkyBox_Static)temp));
                        } else {
                            this.mCurrentSceneEffectList.Add (new SceneDirectorObject_SkyBox_Activity ((SceneDirectorObject_SkyBox_Activity)temp));
                        }
                        break;
                    case 10002: 
                        if (1 == dd.mScriptArr[i].mSourceType) {
                            this.mCurrentSceneEffectList.Add (new SceneDirectorObject_Ambient_Static ((SceneDirectorObject_Ambient_Static)temp));
                        } else {
                            this.mCurrentSceneEffectList.Add (new SceneDirectorObject_Ambient_Activity ((SceneDirectorObject_Ambient_Activity)temp));
                        }
                        break;
                    case 10003:
                        if (1 == dd.mScriptArr[i].mSourceType) {
                            this.mCurrentSceneEffectList.Add (new SceneDirectorObject_Fog_Static ((SceneDirectorObject_Fog_Static)temp));
                        } else {
                            this.mCurrentSceneEffectList.Add (new SceneDirectorObject_Fog_Activity ((SceneDirectorObject_Fog_Activity)temp));
                        }
                        break;
                    case 10004:
                        if (1 == dd.mScriptArr[i].mSourceType) {
                            this.mCurrentSceneEffectList.Add (new SceneDirectorObject_Weather_Static ((SceneDirectorObject_Weather_Static)temp));
                        } else {
                            this.mCurrentSceneEffectList.Add (
                                    new SceneDirectorObject_Weather_Activity ((SceneDirectorObject_Weather_Activity)temp));
                        }
                        break;
                    case 10005:
                        if (1 == dd.mScriptArr[i].mSourceType) {
                            this.mCurrentSceneEffectList.Add (new SceneDirectorObject_SceneEffect_Static ((SceneDirectorObject_SceneEffect_Static)temp));
                        }
                        break;
                    default:
                        // Type 10005 entries from the activity source are ignored, because there
                        // is no activity scene-effect class.
                        continue;
                }
            }
        }
    }
    
    /// <summary>
    /// Runs after the director is built and turns off global fog on the low quality setting,
    /// whatever a fog effect set up.
    /// </summary>
    void DetectMobileState () { // 检测手机状态
        if (EGAME_QUALITY.EGAME_QUALITY_LOW == QualitySettingManager.Instance ().GetCurrentQuailty ()) {
            RenderSettings.fog = false;
        }
    }
}

#region Data Class
/// <summary>
/// One script entry: source type (1 static, 2 activity), 1000x effect type and template id.
/// </summary>
[Serializable]
public class ScriptParam
{
    public int
        mSourceType;

    public int
        mType;
        
    public int
        mId;
}

/// <summary>
/// One director row: its name, the script id it is selected by, and the entries it builds.
/// </summary>
[Serializable]
public class DirectorData
{
    public string
        mName;
    
    public int
        mScriptId;
    
    public ScriptParam[]
        mScriptArr;
}
#endregion

#region SceneEvent

/// <summary>
/// Base effect with empty hooks. Subclasses override only the hooks they need; type and id identify
/// the effect in lookups.
/// </summary>
[Serializable]
public class SceneDirectorObject
{
    public int
        mType;

    public int
        mId;

    public SceneDirectorObject ()
    {
        
    }

    /// <summary>
    /// Copies only type and id; subclasses copy their own fields.
    /// </summary>
    public SceneDirectorObject (SceneDirectorObject other)
    {
        this.mType = other.mType;
        this.mId = other.mId;
    }

    public virtual void SetParam (PDTable param)  
    {
        
    }

    public virtual void LateUpdate (float deltaTime)  
    {
        
    }

    public virtual void OnScenceInit ()  
    {
        
    }

    public virtual void Terminate ()          
    {
        
    }

    public virtual void Start (ESCENE_EFFECT_CONTROL_TYPE type)    
    {
        
    }

    public virtual void Stop (ESCENE_EFFECT_CONTROL_TYPE type)     
    {
        
    }

    public virtual void Suspend (ESCENE_EFFECT_CONTROL_TYPE type)  
    {
        
    }

    public virtual void Resume (ESCENE_EFFECT_CONTROL_TYPE type)   
    {
        
    }
}

/// <summary>
/// Static sky box effect: a material path and a tint applied when the scene initialises.
/// </summary>
[Serializable]
public class SceneDirectorObject_SkyBox_Static : SceneDirectorObject
{
    public string
        mSkyPath;
    
    public Color
        mTintColor;

    public SceneDirectorObject_SkyBox_Static ()
    {
        
    }

    public SceneDirectorObject_SkyBox_Static (SceneDirectorObject_SkyBox_Static other)
        : base (other)    // 静态背景初始化
    {
        // The three-argument Color sets alpha to 1, so the copy always has full alpha whatever the
        // template's alpha was.
        this.mTintColor = new Color (other.mTintColor.r, other.mTintColor.g, other.mTintColor.b);
        this.mSkyPath = string.Copy (other.mSkyPath);
    }

    public override void SetParam (PDTable param)   // 设置字典
    {
        if (null == param) {
            return;
        }
        this.mSkyPath = param.GetString ("SkyPath");
        // The cast expects TintColor to hold a Color, which CreateParamTable stores for any key
        // containing "Color".
        this.mTintColor = (Color)param.GetObject ("TintColor");
    }

    public override void OnScenceInit ()       // 场景初始化
    {
        Material mat = ObjectLoader.LoadMaterial (this.mSkyPath);
        // Unity's bool conversion on the material is false when loading fails. In that case the
        // tint is skipped, but the skybox is still assigned the null result.
        if ((bool)mat) {
            if (mat.HasProperty ("_Tint")) {
                mat.SetColor ("_Tint", this.mTintColor);
            } else {
                DebugLog.Error ("Error!!!SkyBox Missing TintColor");
            }
        }
        RenderSettings.skybox = mat;
    }
}
#endregion
