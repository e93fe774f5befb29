/*
 * Tracks player achievements. It loads definitions from an XML config, builds one progress record
 * per definition, then overlays progress saved in player settings. Progress arrives through
 * OnSyncAchiveData, which copies a counter into every record of the matching data type and
 * finishes the unlocked ones whose target is reached. Accepting a finished record pays its gold
 * and diamond reward, unlocks the next record in its chain and saves. Listeners are told of each
 * finish and accept, and removals asked for while a notification loop runs are deferred until it
 * ends.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

[System.Serializable]
public class AchievementManager
{
    /// <summary>
    /// Lazily created single instance, kept out of serialization.
    /// </summary>
    [NonSerialized]
    private static AchievementManager mInstance = null;

    /// <summary>
    /// Player-settings key that SaveAchievement writes and LoadAchievement reads the packed
    /// progress string under.
    /// </summary>
    private readonly string ACHIEVEMENT_DATA_KEY = "AchivData";
    private readonly string ACHIV_CFG_PATH = "config/AchievementSys/AchievementCfg";

    /// <summary>
    /// Definitions keyed by id, filled once by LoadAchivCfg.
    /// </summary>
    protected Dictionary<uint, AchievementCfg> mAchivCfgDic = new Dictionary<uint, AchievementCfg>();

    /// <summary>
    /// Per-player records keyed by the same ids as mAchivCfgDic; InitAchivBag adds one per
    /// definition, so GetTotalAchieveCnt equals the number of loaded definitions.
    /// </summary>
    protected Dictionary<uint, Achievement> mPlayerAchivBag = new Dictionary<uint, Achievement>();

    protected List<IAchievement> mNotifyList = new List<IAchievement>();
    /// <summary>
    /// Listeners whose removal was asked for while mLockNotify was set; EndNotify removes them
    /// after the loop.
    /// </summary>
    protected List<IAchievement> mPendingDelList = new List<IAchievement>();
    /// <summary>
    /// True while a notification loop runs, so an UnRegisterNotify call from inside a callback does
    /// not shift mNotifyList under the index loop.
    /// </summary>
    protected bool mLockNotify = false;

    /// <summary>
    /// Set when any achievement finishes; CheckIFPopAchivUI reads it, and ResetPopAchivUI or
    /// PopAchivUI clear it.
    /// </summary>
    protected bool mCheckAchivIsFinished = false;

    /// <summary>
    /// Read through IsAchivSysDisable; when true, Initialize loads nothing and the collector is
    /// told to stay off.
    /// </summary>
    protected bool mDisableAchvSys = false;

    public AchievementManager()
    {}

    public static AchievementManager Instance()
    {
        if (mInstance == null)
        {
            mInstance = new AchievementManager();
        }

        return mInstance;
    }

    /// <summary>
    /// The order matters: records can only be built from loaded definitions, and saved entries
    /// whose id has no record are dropped. So loading saved data before InitAchivBag would restore
    /// nothing.
    /// </summary>
    public virtual void Initialize()
    {
        if (!IsAchivSysDisable())
        {
            LoadAchivCfg();
            InitAchivBag();
            LoadAchievement();
        }

        AchievementCollector.Instance().DisableCollector(IsAchivSysDisable());
    }

    public virtual void RegisterNotify(IAchievement notify)
    {
        // Duplicate registrations are ignored, so each listener hears each event once.
        if (!mNotifyList.Contains(notify))
        {
            mNotifyList.Add(notify);
        }
    }

    public virtual void UnRegisterNotify(IAchievement notify)
    {
        // Inside a notification loop the removal is queued for EndNotify instead of applied.
        // Unknown listeners are ignored in both branches.
        if (mLockNotify == false)
        {
            if (mNotifyList.Contains(notify))
            {
                mNotifyList.Remove(notify);
            }
        }
        else
        {
            if (!mPendingDelList.Contains(notify))
            {
                mPendingDelList.Add(notify);
            }
        }
    }

    public virtual AchievementCfg GetAchivCfg(uint id)
    {
        // Unknown ids give null rather than throwing; callers such as OnAchieveFinished rely on
        // that to bail out.
        return mAchivCfgDic.ContainsKey(id) ? mAchivCfgDic[id] : null;
    }

    public virtual Achievement GetAchivFromBag(uint id)
    {
        return mPlayerAchivBag.ContainsKey(id) ? mPlayerAchivBag[id] : null;
    }

    public virtual void OnSyncAchiveData(EAchvDataType type, uint data)
    {
        // Every record of the given type gets the same count. Example: records of one type with
        // targets 10, 50 and 100 receive 60; the unlocked ones with 10 and 50 finish, and the one
        // with 100 stays unlocked.
        foreach (uint id in mPlayerAchivBag.Keys)
        {
            Achievement achv = mPlayerAchivBag[id];
            if (achv.mType == type)
            {
                achv.mFinishCnt = data;

                // Only State_Unlock records can finish, so repeated syncs do not re-notify
                // finished or accepted ones. Locked records still store the count and are checked
                // again once unlocked.
                if (achv.mFinishCnt >= achv.mTotalCnt && achv.mState == EAchvState.State_Unlock)
                {
                    OnAchieveFinished(id);
                }
            }
        }

        // Saves once, after all matching records are updated.
        SaveAchievement();
    }

    public virtual void OnAchieveFinished(uint id)
    {
        AchievementCfg cfg = GetAchivCfg(id);
        Achievement achv = GetAchivFromBag(id);
        // Needs both a definition and a record; ids that lack either are ignored silently.
        if (achv == null || cfg == null)
            return;

        achv.mState = EAchvState.State_Finish;
        mCheckAchivIsFinished = true;

        // Locks the list so a listener that unregisters itself during the callback is removed only
        // after the loop.
        BeginNotify();

        for (int i = 0; i < mNotifyList.Count; i++)
        {
            mNotifyList[i].OnAchieveFinished(id);
        }

        EndNotify();
    }

    public virtual void OnAchieveAccepted(uint id)
    {
        Achievement achv = GetAchivFromBag(id);
        AchievementCfg cfg = GetAchivCfg(id);

        if (achv == null || cfg == null)
            return;

        float modifier = (WalletManager.Instance().CanFristPurchase()) ? (1.0f) : (1.0f);

        // The unsigned config rewards become int before scaling and are truncated back to int
        // afterwards.
        int goldReward = (int)((int)cfg.mGoldReward * modifier);
        int diamondReward = (int)((int)cfg.mDiamondReward * modifier);

        achv.mState = EAchvState.State_Accepted;
        WalletManager.Instance().MoneyAddition(goldReward);
        WalletManager.Instance().GemAddition(diamondReward);

        // The toast starts with a base message, then the gold line, then a newline and the diamond
        // line, adding each only when its reward is positive. Example: gold 100 and diamond 0 give
        // the base text plus the gold line only.
        string str = GameMessageManager.Instance().GetString(10009);
        if (goldReward > 0)
            str += StringEx.ComposeString(GameMessageManager.Instance().GetString(10007), goldReward);
        if (diamondReward > 0)
        {
            str += (goldReward > 0) ? "\n" : "";
            str += StringEx.ComposeString(GameMessageManager.Instance().GetString(10008), diamondReward);
        }

        SystemCaller.Instance().CreateToast(str);

        // 当前成就领取完成后，将下一级成就解锁
        Achievement nextAchv = GetAchivFromBag(cfg.mNextAchvID);
        if (nextAchv != null)
        {
            nextAchv.mState = EAchvState.State_Unlock;
            // The sync re-checks the newly unlocked record with the count it already holds, so a
            // next tier whose target is already met finishes at once. The sync also saves, which
            // is why only the else branch saves explicitly.
            OnSyncAchiveData(nextAchv.mType, nextAchv.mFinishCnt);
        }
        else
        {
            SaveAchievement();
        }

        // Listeners hear of the accept only after the next tier has been unlocked and the state
        // saved.
        BeginNotify();

        for (int i = 0; i < mNotifyList.Count; i++)
        {
            mNotifyList[i].OnAchieveAccepted(id);
        }

        EndNotify();
    }

    public virtual Dictionary<uint, AchievementCfg> GetAchievementCfgDic()
    {
        return mAchivCfgDic;
    }

    public virtual Dictionary<uint, Achievement> GetAchievementDic()
    {
        return mPlayerAchivBag;
    }

    public virtual void SaveAchievement()
    {
        // Each record becomes "id,state,finishCnt", with records joined by '|' and state as the
        // enum's numeric value. Two records give a string like "3,2,10|4,1,0", and an empty bag
        // gives an empty string.
        string data = string.Empty;

        foreach (Achievement achv in mPlayerAchivBag.Values)
        {
            if (achv == null)
                continue;

            uint iState = (uint)achv.mState;
            data += achv.mID + ",";
            data += iState + ",";
            data += achv.mFinishCnt + "|";
        }

        // 移除字符末尾的"|"
        if (data.Length > 0)
            data = data.Remove(data.Length - 1);

        // 保存到服务器端
        PlayerSettingsManager.Instance().SetByteArray(ACHIEVEMENT_DATA_KEY, Encoding.Default.GetBytes(data));
    }

    public virtual void LoadAchievement()
    {
        // Reverses SaveAchievement, so the field order here must match it.
        byte[] arr = PlayerSettingsManager.Instance().GetByteArray(ACHIEVEMENT_DATA_KEY);

        if (arr == null)
            return;

        string data = Encoding.Default.GetString(arr);

        // 依次处理每一条成就信息
        string[] byt = data.Split(new char[] { '|' });
        foreach (string str in byt)
        {
            string[] tokens = str.Split(new char[] { ',' });

            // Skips malformed entries, including the single empty entry that Split returns for an
            // empty saved string.
            if (tokens.Length < 3)
            {
                continue;
            }

            // Convert.ToUInt32 throws on text that is not a number, so one corrupt field aborts
            // the whole load.
            uint id = Convert.ToUInt32(tokens[0]);
            uint state = Convert.ToUInt32(tokens[1]);
            uint finishCnt = Convert.ToUInt32(tokens[2]);

            Achievement achv = GetAchivFromBag(id);

            // Saved ids with no current record are dropped.
            if (achv != null)
            {
                achv.mState = (EAchvState)(int)state;
                achv.mFinishCnt = finishCnt;

                // The collector receives each restored count per type, once for every record of
                // that type.
                AchievementCollector.Instance().InitAchieveData(achv.mType, achv.mFinishCnt);
            }
        }
    }
    
    public virtual uint GetFinishAchieveCnt()
    {
        uint finishCnt = 0;

        foreach (Achievement achv in mPlayerAchivBag.Values)
        {
            if (achv == null)
                continue;

            // Counts both finished and accepted records; states Finish, Accepted and Unlock give
            // 2.
            if (achv.mState == EAchvState.State_Finish || achv.mState == EAchvState.State_Accepted)
            {
                ++finishCnt;
            }
        }

        return finishCnt;
    }

    public virtual uint GetTotalAchieveCnt()
    {
        return (uint)mPlayerAchivBag.Count;
    }

    public virtual uint GetCanAcceptCnt()
    {
        uint canAcceptCnt = 0;

        foreach (Achievement achv in mPlayerAchivBag.Values)
        {
            if (achv == null)
                continue;

            // Only finished records still waiting to be accepted count here.
            if (achv.mState == EAchvState.State_Finish)
            {
                ++canAcceptCnt;
            }
        }

        return canAcceptCnt;
    }

    public virtual uint GetAchieveCntByType(EAchvDataType type)
    {
        uint cnt = 0;

        foreach (uint id in mPlayerAchivBag.Keys)
        {
            Achievement achv = mPlayerAchivBag[id];
            // Counts records of the type, not their progress.
            if (achv != null && achv.mType == type)
            {
                ++cnt;
            }
        }

        return cnt;
    }

    public virtual uint GetAchieveStep(int achvID)
    {
        // Falls back to 1 for unknown ids, the same value LoadAchivCfg uses when the step
        // attribute is missing.
        uint step = 1;

        AchievementCfg cfg = GetAchivCfg((uint)achvID);

        if (cfg != null)
        {
            step = cfg.mAchvStep;
        }

        return step;
    }

    // 领取完成时, 检查是否需要弹出成就场景
    public virtual bool CheckIFPopAchivUI()
    {
        return mCheckAchivIsFinished;
    }

    // 重置检查成就完成标记
    public virtual void ResetPopAchivUI()
    {
        mCheckAchivIsFinished = false;
    }

    // 弹出UI
    public virtual void PopAchivUI()
    {
        // The flag is cleared first, so a missing or already visible page means the popup is not
        // retried.
        ResetPopAchivUI();

        UipAchievement uipAchv = Singleton<UiManager>.Instance().GetUiPage(typeof(UipAchievement)) as UipAchievement;
        if (uipAchv == null || uipAchv.IsVisible())
            return;

        // step 1. ShowModal Achievement UI
        uipAchv.ShowModal();

        // step 2. ShowModal mission finished UI
        UipMissionFinished uipMissionFinish = Singleton<UiManager>.Instance().GetUiPage(typeof(UipMissionFinished)) as UipMissionFinished;
        if (uipMissionFinish != null)
        {
            uipMissionFinish.ShowModal();
            uipMissionFinish.IsAchievementResult(true);
        }
    }

    public virtual bool IsAchivSysDisable()
    {
        return mDisableAchvSys;
    }

    // load & init

    private void LoadAchivCfg()
    {
        // Reads ACHIEVEMENTS/ELEM nodes. Attributes give the id, type, initial state and step
        // (step defaults to 1), and child nodes give texts, counts, chain links and rewards.
        ConfigXml xml2 = new ConfigXml(ACHIV_CFG_PATH);

        if (!xml2.IsValid())
            return;

        if (!xml2.FindNode("ACHIEVEMENTS"))
            return;

        if (!xml2.IntoNode())
            return;

        while (xml2.FindNode("ELEM"))
        {
            uint id = xml2.GetAttrib_UInt("id", 0);
            uint type = xml2.GetAttrib_UInt("type", 0);
            uint state = xml2.GetAttrib_UInt("state", 0);
            uint step = xml2.GetAttrib_UInt("step", 1);

            // Enter the element before the id/type check so the OutNode in that branch balances
            // it; an element without children is skipped with no OutNode, because nothing was
            // entered.
            if (!xml2.IntoNode())
            {
                continue;
            }

            if (id == 0 || type == 0)
            {
                xml2.OutNode();
                continue;
            }

            AchievementCfg cfg = new AchievementCfg();
            cfg.mID = id;
            cfg.mType = type;
            cfg.mState = state;
            cfg.mAchvStep = step;

            // A missing child leaves its field at the AchievementCfg default.
            if (xml2.FindNode("Name"))
                cfg.mName = xml2.GetData();
            if (xml2.FindNode("Content"))
                cfg.mContent = xml2.GetData();
            if (xml2.FindNode("StarCnt"))
                cfg.mStarCnt = xml2.GetData_UInt(0);
            if (xml2.FindNode("TotalCnt"))
                cfg.mTotalCnt = xml2.GetData_UInt(0);
            if (xml2.FindNode("NextID"))
                cfg.mNextAchvID = xml2.GetData_UInt(0);
            if (xml2.FindNode("PrevID"))
                cfg.mPrevAchvID = xml2.GetData_UInt(0);
            if (xml2.FindNode("GoldReward"))
                cfg.mGoldReward = xml2.GetData_UInt(0);
            if (xml2.FindNode("DiamondReward"))
                cfg.mDiamondReward = xml2.GetData_UInt(0);

            // Dictionary.Add throws if two elements share an id.
            if (cfg.mID > 0)
                mAchivCfgDic.Add(cfg.mID, cfg);

            xml2.OutNode();
        }

        // close
        xml2.Close();
        xml2 = null;
    }

    private void InitAchivBag()
    {
        // Builds one record per definition with progress at zero; LoadAchivCfg must already have
        // run, and LoadAchievement then overwrites state and progress.
        foreach (AchievementCfg cfg in mAchivCfgDic.Values)
        {
            if (cfg == null)
                continue;

            Achievement achv = new Achievement();
            achv.mID = cfg.mID;
            // Config stores type and state as uint; they reach the enums through int.
            achv.mType = (EAchvDataType)(int)cfg.mType;
            achv.mState = (EAchvState)(int)cfg.mState;
            achv.mFinishCnt = 0;
            achv.mTotalCnt = cfg.mTotalCnt;

            mPlayerAchivBag.Add(achv.mID, achv);
        }
    }

    // 开始通知过程
    private void BeginNotify()
    {
        mLockNotify = true;
    }

    // 通知结束
    private void EndNotify()
    {
        mLockNotify = false;

        // Applies the removals deferred during the loop, then empties the queue so they are not
        // applied twice.
        if (mPendingDelList.Count > 0)
        {
            for (int i = 0; i < mPendingDelList.Count; i++)
            {
                if (mNotifyList.Contains(mPendingDelList[i]))
                {
                    mNotifyList.Remove(mPendingDelList[i]);
                }
            }

            mPendingDelList.Clear();
        }
    }
}
