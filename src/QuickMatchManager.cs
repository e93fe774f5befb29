/*
 * Runs quick matches. At construction it tries to load three career tables (Speed, Survival,
 * Eliminate) under keys 1 to 3. Per-stage best time, star count and lock flags are read from and
 * written to PlayerSettingsManager under formatted keys. QuickBegin is the entry path: it aborts
 * any running match, maps the match type to a control mode, bumps the play counter, builds that
 * mode's game data and asks GameCtrlManager to begin. UnlockAllMap clears every lock, saves, then
 * calls the registered IUnlockAllLevel listeners, and removals requested during that loop are
 * deferred until it ends.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class QuickMatchManager
{
    /// <summary>
    /// Each template is filled with level id then child id, so level 2 child 3 gives
    /// Quick_2_3_TIME; the lock template is also passed to GameConfigHelper when tables load.
    /// </summary>
    readonly string QUICKMATCH_TIME_PATH = "Quick_{0}_{1}_TIME";
    readonly string QUICKMATCH_STAR_PATH = "Quick_{0}_{1}_STAR";
    readonly string QUICKMATCH_LOCK_PATH = "Quick_{0}_{1}_LOCK";
    readonly string TOTAL_PLAY = "Quick_Total_Play";
    public const int MAX_LEVEL = 9;

    static QuickMatchManager mInstance;
    int mTotalPlay;

    /// <summary>
    /// Table loading happens here, so the first Instance() call pays for reading all three configs.
    /// </summary>
    public QuickMatchManager() 
    {
        LoadTable();
        // Defaults to 0 when the key has never been written.
        mTotalPlay = PlayerSettingsManager.Instance().GetInt(TOTAL_PLAY, 0);
    }

    public static QuickMatchManager Instance()
    {
        if (mInstance == null)
            mInstance = new QuickMatchManager();

        return mInstance;
    }

    public void UpdateTotalPlay()
    {
        // Pre-increment, so the stored value is the new count.
        PlayerSettingsManager.Instance().SetInt(TOTAL_PLAY, ++mTotalPlay);
    }

    /// <summary>
    /// Clamps to the byte range, so a count of 300 is reported as 255.
    /// </summary>
    public byte GetTotalPlay()
    {
        if (mTotalPlay > byte.MaxValue)
            return byte.MaxValue;
        else
            return (byte)mTotalPlay;
    }

    public void RegisterNotify(IUnlockAllLevel notify)
    {
        // A listener already present is not added twice.
        if (!mNotifyList.Contains(notify))
            mNotifyList.Add(notify);
    }

    public void UnRegisterNotify(IUnlockAllLevel notify)
    {
        // While listeners are being called, removal is queued in mPendingDelList so the list being
        // indexed does not shrink mid-loop; EndNotify applies the queue.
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

    /// <summary>
    /// Keyed by config_name position plus one; a level whose config failed to load has no entry.
    /// </summary>
    private Dictionary<int, CareerData> mDictLevel = new Dictionary<int, CareerData>();
    readonly string CONFIG_PATH = "config/Quick/";

    /// <summary>
    /// Set by QuickBegin to the stage most recently started.
    /// </summary>
    CareerChildData mLastChanllengeData;

    List<IUnlockAllLevel> mNotifyList = new List<IUnlockAllLevel>();
    List<IUnlockAllLevel> mPendingDelList = new List<IUnlockAllLevel>();

    /// <summary>
    /// True only between BeginNotify and EndNotify.
    /// </summary>
    bool mLockNotify = false;

    public EGameCtrlMode GetGCModeByMatchType(int type)
    {
        switch (type)
        {
            // Story and Speed share NormalMode; any unlisted type falls through to the zero value
            // of EGameCtrlMode.
            case GameMatchType.GAME_TYPE_STORY:
            case (int)EChanllengeMatchType.ECMT_Speed:
                return EGameCtrlMode.NormalMode;
            case (int)EChanllengeMatchType.ECMT_Survival:
                return EGameCtrlMode.SurvivalMode;
            case (int)EChanllengeMatchType.ECMT_Eliminate:
                return EGameCtrlMode.EliminateMode;
            default:
                break;
        }

        return 0;
    }

    public void SetLastCareerChildData(CareerChildData data)
    {
        mLastChanllengeData = data;
    }

    public CareerChildData GetLastCareerChildData()
    {
        return mLastChanllengeData;
    }

    public string GetModeName(int type)
    {
        switch (type)
        {
            case GameMatchType.GAME_TYPE_STORY:
                return GameMessageManager.Instance().GetString(MessageString.STRING_MODESTORY);
            case (int)EChanllengeMatchType.ECMT_Speed:
                return GameMessageManager.Instance().GetString(MessageString.STRING_MODESPEED);
            case (int)EChanllengeMatchType.ECMT_Survival:
                return GameMessageManager.Instance().GetString(MessageString.STRING_MODESURVIVE);
            case (int)EChanllengeMatchType.ECMT_Eliminate:
                return GameMessageManager.Instance().GetString(MessageString.STRING_MODEELIMINATE);
            default:
                // Unknown types yield an empty name rather than a lookup.
                return string.Empty;
        }
    }

    /// <summary>
    /// Order fixes the level ids: Speed is 1, Survival 2, Eliminate 3. LoadTable and UnlockAllMap
    /// both rely on it.
    /// </summary>
    readonly string[] config_name = { "Speed", "Survival", "Eliminate" };

    public float GetBestTime(int levelId, int childId)
    {
        // Returns -1 when no time has been recorded for that stage.
        return PlayerSettingsManager.Instance().GetFloat(string.Format(QUICKMATCH_TIME_PATH, levelId, childId), -1f);
    }

    public int GetStarCount(int levelId, int childId)
    {
        return PlayerSettingsManager.Instance().GetInt(string.Format(QUICKMATCH_STAR_PATH, levelId, childId));
    }

    public bool GetCareerChildIsLock(int levelId, int childId)
    {
        // The first child of every level is always open, without consulting settings.
        if (childId == 0)
            return false;

        return PlayerSettingsManager.Instance().GetBoolean(string.Format(QUICKMATCH_LOCK_PATH, levelId, childId));
    }

    public CareerData GetCareer(int levelId)
    {
        // Null when the level was not loaded.
        if (mDictLevel.ContainsKey(levelId))
            return mDictLevel[levelId];

        return null;
    }

    public void UnlockAllMap()
    {
        // Walks levels 1 to 3 and every child index below mChildCount, writing an unlocked flag
        // for each.
        for (int index = 0; index < config_name.Length; ++index)
        {
            CareerData cd = GetCareer(index + 1);
            if ( cd != null )
            for (int c = 0; c < cd.mChildCount; ++c)
            {
                PlayerSettingsManager.Instance().SetBoolean(string.Format(QUICKMATCH_LOCK_PATH, (index + 1), c), false);
            }
        }

        // Saved before notifying so listeners that query lock state in their callback see the new
        // values.
        PlayerSettingsManager.Instance().Save();

        NotifyUnlockAllMap();
    }

    public void CheckCarBag(CareerChildData data, bool isWin)
    {
        if (data == null)
            return;
    }

    public void UnlockNextMap(CareerChildData ccd)
    {
        if (ccd == null)
            return;

        CareerData cd = GetCareer(ccd.mCareerLevel);
        if (cd == null)
            return;

        // The last child has no successor to unlock.
        if (ccd.mChildId == cd.mChildCount - 1)
            return;

        PlayerSettingsManager.Instance().SetBoolean(string.Format(QUICKMATCH_LOCK_PATH, (ccd.mCareerLevel), (ccd.mChildId + 1)), false);

        PlayerSettingsManager.Instance().Save();
    }

    /// <summary>
    /// Keeps the lowest time and the highest star count per stage, and calls Save only if either
    /// changed.
    /// </summary>
    public void SaveCareer(CareerChildData ccd, float time, int star)
    {
        if (ccd == null)
            return;

        bool needSave = false;

        //Time
        int iTime = (int)GetBestTime(ccd.mCareerLevel, ccd.mChildId);
        // The stored time is truncated to int, so the -1 default and any stored value under one
        // second both count as no record and are replaced unconditionally.
        if (iTime <= 0)
        {
            PlayerSettingsManager.Instance().SetFloat(string.Format(QUICKMATCH_TIME_PATH, ccd.mCareerLevel, ccd.mChildId), time);
            needSave = true;
        }
        else
        {
            // A lower time wins: a stored 42.5 is replaced by 40.1 but not by 43.0.
            if (time < GetBestTime(ccd.mCareerLevel, ccd.mChildId))
            {
                PlayerSettingsManager.Instance().SetFloat(string.Format(QUICKMATCH_TIME_PATH, ccd.mCareerLevel, ccd.mChildId), time);
                needSave = true;
            }
        }

        //Star
        if (star > GetStarCount(ccd.mCareerLevel, ccd.mChildId))
        {
            PlayerSettingsManager.Instance().SetInt(string.Format(QUICKMATCH_STAR_PATH, ccd.mCareerLevel, ccd.mChildId), star);
            needSave = true;
        }

        if ( needSave )
            PlayerSettingsManager.Instance().Save();
    }

    public CareerChildData GetNextChildData(CareerChildData curChildData)
    {
        if (curChildData == null)
            return null;

        CareerData cd = GetCareer(curChildData.mCareerLevel);
        if (cd == null)
            return null;

        // Returns null at the last child of the level.
        if (cd.mChildCount - 1 == curChildData.mChildId)
            return null;

        // Looks up the successor by position childId + 1 in mChildData.
        CareerChildData nextCCD = cd.mChildData[curChildData.mChildId + 1];
        if (nextCCD == null)
            return null;

        return nextCCD;
    }

    /// <summary>
    /// Only packages the arguments as a quick-type challenge; nothing is started.
    /// </summary>
    public ChanllengeData QuickChanllengeForPage(int mathcType, CareerChildData ccd, LevelData levelData)
    {
        ChanllengeData cd = new ChanllengeData();

        cd.mType = (int)EChanllengeType.ECT_Quick;
        cd.mathcType = mathcType;
        cd.ccd = ccd;
        cd.levelData = levelData;

        return cd;
    }

    public ChanllengeData QuickChanllenge(int mathcType, CareerChildData ccd, LevelData levelData)
    {
        QuickBegin(QuickChanllengeForPage(mathcType, ccd, levelData));

        return null;
    }

    public void QuickBegin(ChanllengeData cd)
    {
        if (cd == null)
            return;

        // A running match is aborted first so BeginNewMatch starts from the NotPlaying state.
        if (Singleton<GameCtrlManager>.Instance().GetCurMode() != EGameCtrlMode.NotPlaying)
            Singleton<GameCtrlManager>.Instance().AbortNowMatch();

        int gcType = (int)GetGCModeByMatchType(cd.mathcType);
        Singleton<GameCtrlManager>.Instance().GetDataMainMenu().SetMode((EGameCtrlMode)gcType);

        // The play count rises even if no mode case matches below or the match then fails to
        // start.
        UpdateTotalPlay();

        switch (gcType)
        {
            case (int)EGameCtrlMode.NormalMode:
                DoNormalSpeed(cd.ccd, cd.levelData);
                break;
            case (int)EGameCtrlMode.EliminateMode:
                DoEliminate(cd.ccd, cd.levelData);
                break;
            case (int)EGameCtrlMode.SurvivalMode:
                DoSurvival(cd.ccd, cd.levelData);
                break;
        }

        // Recorded after dispatch whatever the outcome, so GetLastCareerChildData reflects the
        // latest attempt.
        SetLastCareerChildData(cd.ccd);
    }

    void DoNormalSpeed(CareerChildData ccd, LevelData levelData)
    {
        // Returns without starting anything if either argument is null.
        if (ccd == null)
            return;

        if (levelData == null)
            return;

        NormalSpeedGameData data = new NormalSpeedGameData();
        GameCtrlData gcData = new GameCtrlData();

        // AI roster and speed settings are copied from the stage's career level data into the mode
        // data.
        data.mTotalLap = ccd.mLap;
        data.mAiCount = ccd.mCareerLevelData.mAiCount;
        data.mAiCarList = ccd.mCareerLevelData.mAiCarList;
        data.mAiCharaList = ccd.mCareerLevelData.mAiCharaList;
        data.mAiParam = ccd.mCareerLevelData.mAiSpeed;
        data.mAiParam2 = ccd.mCareerLevelData.mAiBehindAdd;
        data.mIsStoryMode = false;
        data.mCCD = ccd;

        // Stored under the key NormalSpeed in the control data passed to BeginNewMatch.
        gcData.SetObject("NormalSpeed", data);

        //Try Start
        if (!Singleton<GameCtrlManager>.Instance().BeginNewMatch(levelData, gcData))
        {
            // A refused start is only logged; no state set earlier in QuickBegin is rolled back.
            Debug.Log("Cant start Match-" + levelData.GetLevelID());
        }
    }

    void DoEliminate(CareerChildData ccd, LevelData levelData)
    {
        GameCtrlData gcData = new GameCtrlData();
        EliminateGameData data = new EliminateGameData();

        // Eliminate ignores the stage lap count and uses fixed values: 15 laps and 20 seconds each
        // for warm-up and check time.
        data.mTotalLap = 15;
        data.mAiCount = ccd.mCareerLevelData.mAiCount;
        data.mAiCarList = ccd.mCareerLevelData.mAiCarList;
        data.mAiCharaList = ccd.mCareerLevelData.mAiCharaList;
        data.mAiParam = ccd.mCareerLevelData.mAiSpeed;
        data.mAiParam2 = ccd.mCareerLevelData.mAiBehindAdd;
        data.mWarmUpTime = 20f;
        data.mCheckTime = 20f;
        data.mIsStoryMode = false;
        data.mCCD = ccd;

        gcData.SetObject("Eliminate", data);

        //Try Start
        if (!Singleton<GameCtrlManager>.Instance().BeginNewMatch(levelData, gcData))
        {
            Debug.Log("Cant start Match-" + levelData.GetLevelID());
        }
    }

    void DoSurvival(CareerChildData ccd, LevelData levelData)
    {
        GameCtrlData gcData = new GameCtrlData();
        SurvivalGameData data = new SurvivalGameData();

        data.mTotalLap = ccd.mLap;
        data.mIsStoryMode = false;
        // The survival time limit comes from the END slot of the stage's time array.
        data.mTotalTime = ccd.mTime[(int)ETimeType.END];
        data.mCCD = ccd;

        gcData.SetObject("Survival", data);

        if (!Singleton<GameCtrlManager>.Instance().BeginNewMatch(levelData, gcData))
        {
            Debug.Log("Cant start Match-" + levelData.GetLevelID());
        }
    }

    /// <summary>
    /// In-memory flag: RemindUnlock raises it, IsNeedRemind reads it, Reminded clears it; it is not
    /// persisted.
    /// </summary>
    bool mRemindUnlock = false;
    public void Reminded()
    {
        mRemindUnlock = false;
    }

    public bool IsNeedRemind()
    {
        return mRemindUnlock;
    }

    public void RemindUnlock()
    {
        mRemindUnlock = true;
    }

    void LoadTable()
    {
        for (int index = 0; index < config_name.Length; ++index)
        {
            // Config file name and level id come from the same index, for example
            // config/Quick/Survival with id 2.
            LoadNewConfig(CONFIG_PATH + config_name[index], index + 1);
        }
    }

    /// <summary>
    /// Reads childCount stages from the CSV. For each one: a line with match type, direction flag,
    /// start point and director; a line with map id, name and description; a line with lap count
    /// then ETimeType.MAX times; the AI block; a reward-count line; then a line of rewards.
    /// </summary>
    bool LoadCareerChildData(int careerId, CareerData cd, Csv csv, int childCount)
    {
        if (cd == null || csv == null)
            return false;

        List<CareerChildData> list = new List<CareerChildData>();
        for (int index = 0; index < childCount; ++index)
        {
            CareerChildData ccd = new CareerChildData();
            ccd.mCareerLevel = careerId;
            ccd.mChildId = index;
            // Only child 0 starts unlocked in the parsed data.
            ccd.mIsLock = index == 0 ? false : true;
            ccd.mMatchType = csv.ReadInt();
            // Any nonzero integer reads as true.
            ccd.mIsForward = System.Convert.ToBoolean(csv.ReadInt());
            ccd.mStartAtPoint = csv.ReadInt();
            ccd.mDirectorId = csv.ReadInt();
            csv.NextLine();
            ccd.mMapId = csv.ReadInt();
            ccd.mMapName = csv.ReadString();
            ccd.mMapDesc = csv.ReadString();
            csv.NextLine();
            ccd.mLap = csv.ReadInt();
            for (int tIndex = 0; tIndex < (int)ETimeType.MAX; ++tIndex)
            {
                ccd.mTime[tIndex] = csv.ReadFloat();
            }
            csv.NextLine();
            ccd.mCareerLevelData = LoadCareerLevelData(csv);
            // A stage with no AI block or zero rewards is logged and left out of the list.
            if (ccd.mCareerLevelData == null)
            {
                Debug.LogError("Missing Career LevelData");
                continue;
            }
            ccd.mRewardCount = csv.ReadInt();
            if (ccd.mRewardCount == 0)
            {
                Debug.LogError("Missing Career Reward");
                continue;
            }
            csv.NextLine();
            ccd.mReward = new int[ccd.mRewardCount];
            for (int rIndex = 0; rIndex < ccd.mRewardCount; ++rIndex)
            {
                ccd.mReward[rIndex] = csv.ReadInt();
            }
            csv.NextLine();

            list.Add(ccd);
        }

        // The array holds only the stages that parsed fully, so it can be shorter than childCount.
        cd.mChildData = list.ToArray();

        return true;
    }

    /// <summary>
    /// Expects one line with the AI count, then one line per AI with car id, speed and a third
    /// float read with a 1.0f argument.
    /// </summary>
    CareerLevelData LoadCareerLevelData(Csv csv)
    {
        if (csv == null)
            return null;

        CareerLevelData clData = new CareerLevelData();
        clData.mAiCount = csv.ReadInt();
        csv.NextLine();

        // With zero AIs the per-AI arrays stay unassigned and no further lines are consumed.
        if (clData.mAiCount == 0)        
            return clData;        
        
        clData.mAiSpeed = new float[clData.mAiCount];
        clData.mAiCarList = new int[clData.mAiCount];
        clData.mAiBehindAdd = new float[clData.mAiCount];
        for (int index = 0; index < clData.mAiCount; ++index)
        {
            clData.mAiCarList[index] = csv.ReadInt();
            clData.mAiSpeed[index] = csv.ReadFloat();
            clData.mAiBehindAdd[index] = csv.ReadFloat(1.0f);
            csv.NextLine();
        }

        return clData;
    }

    void NotifyUnlockAllMap()
    {
        BeginNotify();

        // Indexes by position, and UnRegisterNotify defers removals while mLockNotify is set, so
        // the count stays stable during the loop.
        for (int notifyIndex = 0; notifyIndex < mNotifyList.Count; ++notifyIndex)
        {
            mNotifyList[notifyIndex].OnUnlockAllLevel();
        }

        EndNotify();
    }

    void BeginNotify() { mLockNotify = true; }

    /// <summary>
    /// Clears the lock, then drops each queued listener that is still registered and empties the
    /// queue.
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

    void LoadNewConfig(string path, int index)
    {
        // The lock key template is handed over together with the level index.
        CareerData cd = GameConfigHelper.ReadConfigForGameMatch(path, QUICKMATCH_LOCK_PATH, index);
        if (cd == null)
        {
            // On failure the level is simply absent, so GetCareer returns null for that id.
            DebugLog.Error("Missing Data in " + path + "-" + index);
            return;
        }

        // Dictionary.Add throws if the same index is loaded twice.
        mDictLevel.Add(index, cd);
    }
}
