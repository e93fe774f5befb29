/*
 * Runs a daily task bag. Task definitions are read from an XML config into mTaskCfgDic, and each
 * day a bag of tasks is drawn from them and saved to player settings with the draw date; while
 * that date still matches, the bag is reloaded instead of redrawn. Progress arrives through
 * OnSyncTaskData, which marks tasks finished, and OnTaskAccepted pays the reward and unlocks the
 * next task. Update polls about every half second, refreshes the time left in the day and redraws
 * the bag once the date changes. Listeners are called between BeginNotify and EndNotify, so
 * unregistering during a callback is deferred.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;

/// <summary>
/// 任务管理器
/// </summary>
[System.Serializable]
public class TaskManager
{
    [NonSerialized]
    private static TaskManager mInstance;

    /// <summary>
    /// 任务数据在PlayerSetting中的Key
    /// </summary>
    private readonly string TASK_DATA_KEY = "TaskData";
	/// <summary>
    /// 任务随机年，月，日在PlayerSetting中的Key
    /// </summary>
    private readonly string TASK_RND_YEAR_MOON_DAY = "TaskRandomTime";
    /// <summary>
    /// 任务数据文件路径
    /// </summary>
    private readonly string TASK_CFG_PATH = "config/TaskSys/TaskCfg";

    /// <summary>
    /// 任务数据库
    /// </summary>
    protected Dictionary<uint, TaskCfg> mTaskCfgDic = new Dictionary<uint, TaskCfg>();
    /// <summary>
    /// 玩家当前任务背包
    /// </summary>
    protected Dictionary<uint, Task> mPlayerTaskBag = new Dictionary<uint, Task>();

    /// <summary>
    /// 通知类数组
    /// </summary>
    protected List<ITask> mNotifyList = new List<ITask>();
    /// <summary>
    /// 未决注销列表
    /// </summary>
    protected List<ITask> mPendingDelList = new List<ITask>();
    /// <summary>
    /// True while a notification loop runs; UnRegisterNotify then queues into mPendingDelList
    /// instead of changing mNotifyList.
    /// </summary>
    protected bool mLockNotify = false;

	/// <summary>
    /// 任务剩余时间(单位:秒)
    /// </summary>
    protected float mTaskTimeLeft = 0;
    /// <summary>
    /// 每帧累计单位
    /// </summary>
    protected float mCheckTimePass = 0.5f;

	/// <summary>
    /// 任务随机时间
    /// </summary>
    protected int mRndTime_Year = 1970;
    /// <summary>
    /// With the year default, the stored draw date starts at year 1970, month 1, day 1. When
    /// nothing is saved, isRandomToday is therefore false and Initialize draws a fresh bag.
    /// </summary>
    protected int mRndTime_Month = 1;
    protected int mRndTime_Day = 1;

    /// <summary>
    /// 检查任务是否完成,用于主界面点击完成任务关闭提示
    /// </summary>
    protected bool mCheckTaskIsFinished = false;

    /// <summary>
    /// 是否禁用TaskSystem
    /// </summary>
    protected bool mDisableTaskSys = false;

    public TaskManager()
    {
    }
    public static TaskManager Instance()
    {
        if( null == mInstance )
			mInstance = new TaskManager();
        return mInstance;
    }

    /// <summary>
    /// 初始化系统
    /// </summary>
    public virtual void Initialize()
    {
        // When disabled, only the data collector is switched off; configs, bag and draw date are
        // not loaded, and Update returns early.
        if (IsTaskSysDisable())
        {
            TaskDataCollector.Instance().DisableCollector(IsTaskSysDisable());
            return;
        }
        // Order matters: configs must exist before a bag is built from them, and the stored draw
        // date must be loaded before InitTaskBag chooses between LoadTask and RandomTaskBag.
        LoadTaskCfg();
		LoadRandomTime();
        TaskDataCollector.Instance().Initialize();
		InitTaskBag();
    }

    /// <summary>
    /// 注册通知
    /// </summary>
    /// <param name="notify"></param>
    public virtual void RegisterNotify(ITask notify)
    {
        if (!mNotifyList.Contains(notify))
            mNotifyList.Add(notify);        
    }
    /// <summary>
    /// 注销通知
    /// </summary>
    /// <param name="notify"></param>
    public virtual void UnRegisterNotify(ITask notify)
    {
        // During a notification loop the removal is deferred to EndNotify, so the index-based loop
        // over mNotifyList neither skips nor overruns listeners.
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

    public virtual TaskCfg GetTaskCfg(uint id)
    {
        if (!mTaskCfgDic.ContainsKey(id))
            return null;

        return mTaskCfgDic[id];
    }
    public virtual TaskCfg GetTaskCfgByType( ETaskDataType type )
    {
        // Returns the first match in dictionary enumeration order; RandomTaskBag uses this with
        // DT_Special_FTT to find the bag's first task.
        foreach (TaskCfg cfg in mTaskCfgDic.Values)
        {
            if (cfg != null && cfg.mType == (uint)type)
                return cfg;
        }
        return null;
    }

    /// <summary>
    /// 获取解锁任务背包中指定的任务
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public virtual Task GetTaskFromBag(uint id)
    {
        if (!mPlayerTaskBag.ContainsKey(id))
            return null;

        return mPlayerTaskBag[id];
    }

    /// <summary>
    /// 收到数据统计系统通知,玩家行为结果
    /// </summary>
    /// <param name="type"></param> <param name="key"></param>
    public virtual void OnSyncTaskData(ETaskDataType type, uint key, uint data)
    {        
        // The collector's value replaces mFinishCnt rather than adding to it. Only a task in
        // State_Unlock can become finished, so locked, finished or accepted tasks just record the
        // count. For example, count 5 with total 5 on an unlocked task calls OnTaskFinished.
        foreach (uint taskID in mPlayerTaskBag.Keys)
        {
            Task task = mPlayerTaskBag[taskID];
            if (task.mType == type && task.mKey == key)
            {
                task.mFinishCnt = data;
                if (task.mFinishCnt >= task.mTotalCnt && task.mState == ETaskState.State_Unlock)
                {
                    OnTaskFinished(taskID);
                }
            }
        }
        // Saves after every sync, even when no task matched.
        this.SaveTask();
    }

    /// <summary>
    /// 达成领取条件
    /// </summary>
    /// <param name="id"></param>
    public virtual void OnTaskFinished(uint id)
    {
		TaskCfg cfg = GetTaskCfg(id);
        Task task = GetTaskFromBag(id);
        if (null == task || null == cfg)
            return;

        // The state changes before the collector report and the listener callbacks, so anything
        // they query already sees the task as finished. The report uses DT_Special_FTT with key 1,
        // the same data type RandomTaskBag uses to pick the first task.
        task.mState = ETaskState.State_Finish;        

		// 记录 - 已完成任务数
        TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Special_FTT, 1, 1);
        // Stays set until PopTaskUI or ResetPopTaskUI clears it; CheckIFPopTaskUI reads it.
        mCheckTaskIsFinished = true;

        BeginNotify();
		for(int i = 0; i < mNotifyList.Count; i++)
			mNotifyList[i].OnTaskFinished(id);
        EndNotify();
    }
    /// <summary>
    /// 领取完成条件后
    /// </summary>
    /// <param name="id"></param>
    public virtual void OnTaskAccepted(uint id)
    {
        Task task = GetTaskFromBag(id);
        TaskCfg cfg = GetTaskCfg(id);
        if (null == task || null == cfg)
            return;
        // Rewards are doubled when CanFristPurchase returns false and are cast to int after
        // multiplying, so a gold reward of 100 pays 200 and 15 diamonds pay 30.
        float Incease = 1;
        if (!WalletManager.Instance().CanFristPurchase())
        {
            Incease = 2;
        }
        int goldReward = (int)(cfg.mGoldReward * Incease);
        int diamondReward = (int)(cfg.mDiamondReward * Incease);
        task.mState = ETaskState.State_Accepted;
        WalletManager.Instance().MoneyAddition(goldReward);
        WalletManager.Instance().GemAddition(diamondReward);

        // The toast text starts with message 10006. It adds the gold line and the diamond line
        // only for positive amounts, with a newline between them only when both appear.
        string rewardStr = GameMessageManager.Instance().GetString(10006);
        if (goldReward > 0)
            rewardStr += StringEx.ComposeString(GameMessageManager.Instance().GetString(10007), goldReward);
        if (diamondReward > 0)
        {
            rewardStr += ((goldReward > 0) ? "\n" : "");
            rewardStr += StringEx.ComposeString(GameMessageManager.Instance().GetString(10008), diamondReward);
        }
        SystemCaller.Instance().CreateToast(rewardStr);

        // 解锁下一个任务
        Task nextTask = GetTaskFromBag(cfg.mNextTaskID);
        if (null != nextTask)
        {
            nextTask.mState = ETaskState.State_Unlock;
            OnSyncTaskData(nextTask.mType, nextTask.mKey, nextTask.mFinishCnt);
        }
        else
            SaveTask();

        BeginNotify();
		for(int i = 0; i < mNotifyList.Count; i++)
			mNotifyList[i].OnTaskAccepted(id);		
        EndNotify();
    }

    public virtual Dictionary<uint, TaskCfg> GetTaskCfgDic()
    {
        return mTaskCfgDic;
    }
    public virtual Dictionary<uint, Task> GetTaskDic()
    {
        return mPlayerTaskBag;
    }

    #region ------------ [分支方法] ------------
    /// <summary>
    /// 是否禁用TaskSys
    /// </summary>
    /// <returns></returns>
    public virtual bool IsTaskSysDisable()
    {
        return mDisableTaskSys;
    }


    /// <summary>
    /// 存储玩家任务背包
    /// </summary>
    void SaveTask()
    {
        // Writes each task as 'id,state,finishCnt' with the numeric state, joined by '|', e.g.
        // '3,1,0|7,2,4'. The trailing '|' is cut, and an empty bag writes an empty byte array.
        string str = string.Empty;

        foreach (Task task in mPlayerTaskBag.Values)
        {
            if (null == task)
                continue;
            uint state = (uint)task.mState;

            str += task.mID + ",";
            str += state + ",";
            str += task.mFinishCnt + "|";
        }
        if (str.Length > 0)
            str = str.Remove(str.Length - 1);

        PlayerSettingsManager.Instance().SetByteArray(TASK_DATA_KEY, Encoding.Default.GetBytes(str));
    }
    /// <summary>
    /// 读取玩家任务背包
    /// </summary>
    public virtual void LoadTask()
    {
        // With nothing stored the bag stays empty.
        byte[] data = PlayerSettingsManager.Instance().GetByteArray(TASK_DATA_KEY);
        if (null == data)
            return;

        string str = Encoding.Default.GetString(data);

        string[] taskStr = str.Split(new char[] { '|' });

        foreach( string curTask in taskStr )
        {
            string[] taskTokens = curTask.Split(new char[] { ',' });

            // Records with fewer than three fields are skipped, such as the single empty string
            // that Split returns for empty data.
            if (taskTokens.Length < 3)
            {
                continue;
            }

            // Convert.ToUInt32 throws on a non-numeric field, which aborts the rest of the load;
            // the third field is the finish count.
            uint taskID    = Convert.ToUInt32(taskTokens[0]);
            uint taskState = Convert.ToUInt32(taskTokens[1]);
            uint taskIndex = Convert.ToUInt32(taskTokens[2]);

            // IDs no longer in the config yield a null task and are dropped. Add throws if the
            // same ID appears twice, which SaveTask does not write since it saves dictionary
            // entries.
            Task task = CreateTaskByCfg(this.GetTaskCfg(taskID));

            if (null != task)
            {
                task.mState     = (ETaskState)taskState;
                task.mFinishCnt = taskIndex;
                mPlayerTaskBag.Add(task.mID, task);
            }
        }
    }
	
	/// <summary>
    /// 存储随机时间
    /// </summary>
    public virtual void SaveRandomTime()
    {        
        string str = string.Empty;

        // Stamps the current local date as the draw date, both in memory and in player settings as
        // 'year|month|day', so isRandomToday holds until the date changes.
        mRndTime_Year = System.DateTime.Now.Year;
        mRndTime_Month = System.DateTime.Now.Month;
        mRndTime_Day = System.DateTime.Now.Day;

        str += mRndTime_Year.ToString() + "|";
        str += mRndTime_Month.ToString() + "|";
        str += mRndTime_Day.ToString();
        
        PlayerSettingsManager.Instance().SetByteArray(TASK_RND_YEAR_MOON_DAY, Encoding.Default.GetBytes(str));
    }
    /// <summary>
    /// 读取随机时间
    /// </summary>
    public virtual void LoadRandomTime()
    {
        byte[] data = PlayerSettingsManager.Instance().GetByteArray(TASK_RND_YEAR_MOON_DAY);
        if (null == data)
            return;

        string str = Encoding.Default.GetString(data);

        string[] time = str.Split(new char[] { '|' });
        // Data with fewer than three parts leaves the defaults or earlier values in place.
        if (time.Length >= 3)
        {
            mRndTime_Year = System.Convert.ToInt32(time[0]);
            mRndTime_Month = System.Convert.ToInt32(time[1]);
            mRndTime_Day = System.Convert.ToInt32(time[2]);
        }
    }
    /// <summary>
    /// 是否是今天的随机时间
    /// </summary>
    public virtual bool isRandomToday()
    {
        // Compares with the local clock, so passing midnight or changing the device date makes
        // this false.
        if (System.DateTime.Now.Year == mRndTime_Year &&
            System.DateTime.Now.Month == mRndTime_Month &&
            System.DateTime.Now.Day == mRndTime_Day)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 获取已完成任务的总数
    /// </summary>
    public virtual uint GetFinishTaskCnt()
    {
        uint retValue = 0;
        foreach (Task task in mPlayerTaskBag.Values)
        {
            if (null == task)
                continue;

            // Finished and accepted tasks both count here, while GetCanAcceptCnt counts only
            // finished ones whose reward has not yet been taken.
            if (task.mState == ETaskState.State_Finish || task.mState == ETaskState.State_Accepted)
                retValue++;
        }
        return retValue; 
    }
    /// <summary>
    /// 获取任务总数
    /// </summary>
    /// <returns></returns>
    public virtual uint GetTotalTaskCnt()
    {
        return (uint)this.mPlayerTaskBag.Count;
    }
    /// <summary>
    /// 获取可领取任务总数
    /// </summary>
    public virtual uint GetCanAcceptCnt()
    {
        uint retValue = 0;
        foreach (Task task in mPlayerTaskBag.Values)
        {
            if (null == task)
                continue;

            if (task.mState == ETaskState.State_Finish)
                retValue++;
        }
        return retValue;         
    }
    /// <summary>
    /// 获取任务剩余时间(单位:秒)
    /// </summary>
    public virtual int GetTaskTimeLeft()
    {
        return (int)mTaskTimeLeft;
    }

    public virtual void Update(float deltaTime)
    {
        if (IsTaskSysDisable())
            return;

        // mCheckTimePass starts at 0.5, so the first Update with any positive delta passes the
        // check at once. After that it is reset to 0, and roughly each half second of accumulated
        // delta runs the work below.
        mCheckTimePass += deltaTime;

        if (mCheckTimePass <= 0.5f)
            return;

        // Seconds left in the day are the day-length constant minus the seconds since local
        // midnight; GetTaskTimeLeft truncates this to int.
        mTaskTimeLeft = (float)(TimeHelper.SECONDS_PER_DAY - System.DateTime.Now.Subtract(System.DateTime.Today).TotalSeconds);
		// Once the date differs from the draw date, the bag is redrawn and listeners get
		// OnTaskOverDue. The redraw restamps the date, so this fires once per date change.
		if( !isRandomToday() )
		{
			RandomTaskBag();
			BeginNotify();
			for(int i = 0; i < mNotifyList.Count; i++)
				mNotifyList[i].OnTaskOverDue();			
			EndNotify();
		}

		mCheckTimePass = 0;
    }

    /// <summary>
    /// 重新随机任务背包,并通知任务过期
    /// </summary>
    public virtual void CheckRandomTaskBag()
    {
        // Redraws unconditionally, unlike Update, which first compares the draw date.
        RandomTaskBag();
        BeginNotify();
        for (int i = 0; i < mNotifyList.Count; i++)
            mNotifyList[i].OnTaskOverDue(); 
			EndNotify();
    }
    /// <summary>
    /// 检查是否弹出任务UI
    /// </summary>
    public virtual bool CheckIFPopTaskUI()
    {
        return mCheckTaskIsFinished;
    }
    /// <summary>
    /// 弹出任务UI
    /// </summary>
    public virtual void PopTaskUI()
    {
        // The flag is cleared even when the task page is missing or already visible. The
        // mission-finished box opens only on top of a task page that was just shown.
        ResetPopTaskUI();
        UipTask uipTask = Singleton<UiManager>.Instance().GetUiPage(typeof(UipTask)) as UipTask;
        if (null != uipTask && !uipTask.IsVisible())
        {
            uipTask.ShowModal();
            UipMissionFinished uipMsgBox = Singleton<UiManager>.Instance().GetUiPage(typeof(UipMissionFinished)) as UipMissionFinished;
            if (null != uipMsgBox)
            {
                uipMsgBox.ShowModal();
                uipMsgBox.IsAchievementResult(false);
            }
        }
    }

    public virtual void ResetPopTaskUI()
    {
        mCheckTaskIsFinished = false;
    }
    #endregion
    #region ------------ [后继方法] ------------
	private void LoadTaskCfg()
    {
        // Expects a TASKS node holding ELEM entries with id, type, key and state attributes and
        // optional child nodes. If the file is invalid or TASKS is not found, the dictionary stays
        // empty.
        ConfigXml cfgXml = new ConfigXml(TASK_CFG_PATH);
        if (!cfgXml.IsValid())
            return;

        if (!cfgXml.FindNode("TASKS"))
            return;

        if (!cfgXml.IntoNode())
            return;

        while (cfgXml.FindNode("ELEM"))
        {
            uint id = cfgXml.GetAttrib_UInt("id", 0);
            uint type = cfgXml.GetAttrib_UInt("type", 0);
            uint key = cfgXml.GetAttrib_UInt("key", 0);
            uint state = cfgXml.GetAttrib_UInt("state", 0);           
            // Entries with id or type 0 are skipped before being entered. A missing child node
            // leaves that field at its default.
            if (id == 0 || type == 0 || !cfgXml.IntoNode())
                continue;

            TaskCfg cfg = new TaskCfg();
            cfg.mID = id;
            cfg.mType = type;
            cfg.mState = state;
            cfg.mKey = key;

            if (cfgXml.FindNode("Name"))
                cfg.mName = cfgXml.GetData();
            if (cfgXml.FindNode("Content"))
                cfg.mContent = cfgXml.GetData();
            if (cfgXml.FindNode("StarCnt"))
                cfg.mStarCnt = cfgXml.GetData_UInt(0);
            if (cfgXml.FindNode("TotalCnt"))
                cfg.mTotalCnt = cfgXml.GetData_UInt(0);
            if (cfgXml.FindNode("NextID"))
                cfg.mNextTaskID = cfgXml.GetData_UInt(0);
            if (cfgXml.FindNode("PrevID"))
                cfg.mPrevTaskID = cfgXml.GetData_UInt(0);
            if (cfgXml.FindNode("GoldReward"))
                cfg.mGoldReward = cfgXml.GetData_UInt(0);
            if (cfgXml.FindNode("DiamondReward"))
                cfg.mDiamondReward = cfgXml.GetData_UInt(0); 

            // Dictionary.Add throws on a repeated id, so the config must list each id once.
            if (cfg.mID > 0)
                mTaskCfgDic.Add(cfg.mID, cfg);

            // Steps back out of the ELEM before searching for the next one.
            cfgXml.OutNode();
        }
        cfgXml.Close();
        cfgXml = null;
    }
    private void InitTaskBag()
    {
        mTaskTimeLeft = (float)(TimeHelper.SECONDS_PER_DAY - System.DateTime.Now.Subtract(System.DateTime.Today).TotalSeconds);
        // Within the same day the saved bag is restored; otherwise a new one is drawn.
        if( isRandomToday() )
            LoadTask();
        else
            RandomTaskBag();
    }
    private void RandomTaskBag()
    {
        // Clears both the bag and the collector's data, so progress from the previous bag does not
        // carry into the new one.
        mPlayerTaskBag.Clear();

        TaskDataCollector.Instance().ClearData();

        int bagSize = 5;
        List<TaskCfg> cfgPool = new List<TaskCfg>();

        // The seed is the sum of year, month, day and second. Draws on the same day at different
        // seconds can differ, and dates whose sums match can repeat a seed.
        UnityEngine.Random.seed = System.DateTime.Now.Year + System.DateTime.Now.Month + System.DateTime.Now.Day + System.DateTime.Now.Second;

        foreach( TaskCfg cfg in mTaskCfgDic.Values )
        {
            // Only configs whose state field equals 2 enter the draw pool.
            if (null == cfg || cfg.mState != 2)
                continue;

            cfgPool.Add(cfg);
        }

        // When a DT_Special_FTT config exists, its task goes in first as unlocked with a zero
        // count and leaves the pool. Its target is capped at the pool size and then sets how many
        // other tasks are drawn: a target of 5 draws 5 from 8 remaining configs and becomes 3 with
        // 3 left. Without such a config the default of 5 is used.
        TaskCfg firstTaskCfg = GetTaskCfgByType(ETaskDataType.DT_Special_FTT);
        Task firstTask = CreateTaskByCfg(firstTaskCfg);
        if (null != firstTask)
        {
            firstTask.mState = ETaskState.State_Unlock;
            mPlayerTaskBag.Add(firstTask.mID, firstTask);
            cfgPool.Remove(firstTaskCfg);

            firstTask.mFinishCnt = 0;
            firstTask.mTotalCnt = (uint)Mathf.Min(firstTask.mTotalCnt, cfgPool.Count);
            bagSize = (int)firstTask.mTotalCnt;
        }               

        while( bagSize > 0 && cfgPool.Count > 0 )
        {
            // Random.value can return 1.0, which gives an index equal to Count, so that index is
            // pulled back to the last element.
            int randPool = (int)(UnityEngine.Random.value * cfgPool.Count);
            if (randPool == cfgPool.Count)
                randPool--;

            TaskCfg selectedCfg = cfgPool[randPool];
            cfgPool.RemoveAt(randPool);

            // Each picked config leaves the pool, so the loop ends after at most pool-size picks
            // even if an entry is skipped.
            if (mPlayerTaskBag.ContainsKey(selectedCfg.mID))
                continue;

            Task task = CreateTaskByCfg(selectedCfg);
            if (null != task)
            {
                mPlayerTaskBag.Add(task.mID, task);
                bagSize--;
            }
        }

        // Saving the bag with today's date makes Initialize and Update reload it instead of
        // redrawing it until the date changes.
        SaveRandomTime();
        this.SaveTask();
    }
    private Task CreateTaskByCfg(TaskCfg taskCfg)
    {
        if (null == taskCfg)
            return null;
        Task task = new Task();
        task.mID         = taskCfg.mID;
        task.mType       = (ETaskDataType)taskCfg.mType;
        task.mKey        = taskCfg.mKey;
        // The task starts in the state stored in its config. RandomTaskBag overrides this for the
        // first task and LoadTask for saved ones.
        task.mState      = (ETaskState)taskCfg.mState;
        task.mFinishCnt  = 0;
        task.mTotalCnt   = taskCfg.mTotalCnt;
        return task;
    }

    private void BeginNotify()
    {
        mLockNotify = true;
    }
    private void EndNotify()
    {
        // Applies the removals that were requested while listeners were being called.
        mLockNotify = false;
        if( mPendingDelList.Count > 0 )
        {
            for (int i = 0; i < mPendingDelList.Count; i++ )
            {
                if (mNotifyList.Contains(mPendingDelList[i] ))
                    mNotifyList.Remove(mPendingDelList[i] );
            }
            mPendingDelList.Clear();
        }
    }

    #endregion
}
