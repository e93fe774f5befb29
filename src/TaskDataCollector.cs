/*
 * Records task progress into a TaskData, reports each change to TaskManager and persists
 * everything through PlayerSettingsManager as a single text blob. One shared instance comes from
 * Instance(). Initialize should run before any sync, because a save writes out only what is in
 * memory and would otherwise replace the stored blob with just the new values. SyncTaskData sets a
 * value, notifies TaskManager and then saves; IncAndSynTaskData first adds to the current value.
 * The blob holds "type,key,value" records joined by '|'. GetSaveStr writes it and
 * LoadCollectorData parses it, restoring values through InitCollectorData without any
 * notification.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class TaskDataCollector
{
	[NonSerialized]
	static TaskDataCollector mInstance = null;
	
    /// <summary>
    /// The instance is created lazily on first call, with no locking.
    /// </summary>
    public static TaskDataCollector Instance()
    {
        if(null == mInstance)
            mInstance = new TaskDataCollector();
        return mInstance;
    }
	protected TaskData mPlayerTaskData;
	/// <summary>
	/// Settings key under which the blob is stored; giving it a different value makes earlier saves
	/// unreachable.
	/// </summary>
	readonly string TASK_DATA_COLLECTOR_KEY;
	/// <summary>
	/// When true, SyncTaskData, and so IncAndSynTaskData, drops updates entirely: nothing is
	/// stored, notified or saved. Loading and ClearData are unaffected.
	/// </summary>
	protected bool mDisableCollector;
	
	public TaskDataCollector()
	{
		TASK_DATA_COLLECTOR_KEY = "TaskDataCollector";
		mPlayerTaskData = new TaskData();
	}

    public virtual void Initialize()
    {
        this.LoadCollectorData();
    }

	public virtual void DisableCollector(bool disable)
	{
		mDisableCollector = disable;
	}
	
	public virtual void ClearData()
	{
		mPlayerTaskData.Clear();
		this.ClearSaveData();
	}
	
	/// <summary>
	/// A stored 4 plus an incData of 2 syncs 6. In an unchecked context the uint sum wraps past
	/// uint.MaxValue without error. An unlisted type reads 0 and is then ignored by the sync.
	/// </summary>
	public virtual void IncAndSynTaskData(ETaskDataType type,int key,uint incData)
    {
        SyncTaskData(type,key,GetTaskDataByType(type,key) + incData);
    }
	
	public virtual void SyncTaskData(ETaskDataType type,int key,uint data)
	{
        if(mDisableCollector)
        {
            return ;
        }
        // Each case stores the value and passes TaskManager the value read back, which equals
        // data. The (uint)key cast turns a negative key into a large number, for example -1 into
        // 4294967295. An unlisted type stores nothing, yet the save below still runs.
        switch(type)
		{
        case ETaskDataType.DT_Match_Victor:
            mPlayerTaskData.SetMatchVictor(key,data);
            TaskManager.Instance().OnSyncTaskData(type,(uint)key,mPlayerTaskData.GetMatchVictor(key));
            break;
        case ETaskDataType.DT_Match_Join:
            mPlayerTaskData.SetMatchJoin(key,data);
            TaskManager.Instance().OnSyncTaskData(type,(uint)key,mPlayerTaskData.GetMatchJoin(key));
            break;
        case ETaskDataType.DT_Item_Buy:
            mPlayerTaskData.SetItemBuy(key,data);
            TaskManager.Instance().OnSyncTaskData(type,(uint)key,mPlayerTaskData.GetItemBuy(key));
            break;
        case ETaskDataType.DT_Item_Use:
            mPlayerTaskData.SetItemUse(key,data);
            TaskManager.Instance().OnSyncTaskData(type,(uint)key,mPlayerTaskData.GetItemUse(key));
            break;
        case ETaskDataType.DT_Upgrade_Car:
            mPlayerTaskData.SetCarUpgrade(key,data);
            TaskManager.Instance().OnSyncTaskData(type,(uint)key,mPlayerTaskData.GetCarUpgrade(key));
            break;
        case ETaskDataType.DT_Special_FTT:
            mPlayerTaskData.SetSpecialTask(key,data);
            TaskManager.Instance().OnSyncTaskData(type,(uint)key,mPlayerTaskData.GetSpecialTask(key));
            break;
        case ETaskDataType.DT_Currency_Buy:
            mPlayerTaskData.SetCurrencyBuy(key,data);
            TaskManager.Instance().OnSyncTaskData(type,(uint)key,mPlayerTaskData.GetCurrencyBuy(key));
            break;
        case ETaskDataType.DT_Currency_Use:
            mPlayerTaskData.SetCurrencyUse(key,data);
            TaskManager.Instance().OnSyncTaskData(type,(uint)key,mPlayerTaskData.GetCurrencyUse(key));
            break;
        case ETaskDataType.DT_Currency_Get:
            mPlayerTaskData.SetCurrencyGet(key,data);
            TaskManager.Instance().OnSyncTaskData(type,(uint)key,mPlayerTaskData.GetCurrencyGet(key));
            break;
        default:
            break;
		}
		
		// Every sync rewrites the whole blob, so the cost grows with the number of keys stored
		// across all nine kinds.
		this.SaveCollectorData();
	}
	
	public virtual TaskData GetTaskData()
	{
		return mPlayerTaskData;
	}

	/// <summary>
	/// Unlisted types return 0, the same as a key that was never recorded.
	/// </summary>
	public virtual uint GetTaskDataByType(ETaskDataType type,int key)
    {
        switch(type)
        {
        case ETaskDataType.DT_Match_Victor:
            return mPlayerTaskData.GetMatchVictor(key);
        case ETaskDataType.DT_Match_Join:
            return mPlayerTaskData.GetMatchJoin(key);
        case ETaskDataType.DT_Item_Buy:
            return mPlayerTaskData.GetItemBuy(key);
        case ETaskDataType.DT_Item_Use:
            return mPlayerTaskData.GetItemUse(key);
        case ETaskDataType.DT_Upgrade_Car:
            return mPlayerTaskData.GetCarUpgrade(key);
        case ETaskDataType.DT_Special_FTT:
            return mPlayerTaskData.GetSpecialTask(key);
        case ETaskDataType.DT_Currency_Buy:
            return mPlayerTaskData.GetCurrencyBuy(key);
        case ETaskDataType.DT_Currency_Use:
            return mPlayerTaskData.GetCurrencyUse(key);       
        case ETaskDataType.DT_Currency_Get:
            return mPlayerTaskData.GetCurrencyGet(key);
        default:
            break;
        }

        return 0;
    }
	
	/// <summary>
	/// Type values are written as their numeric enum values. For example, a victor map {1:3} and an
	/// item-buy map {2:5} give "V,1,3|B,2,5", where V and B are those numbers.
	/// </summary>
	public virtual void SaveCollectorData()
	{
		string saveStr = string.Empty;
		saveStr += this.GetSaveStr(ETaskDataType.DT_Match_Victor,mPlayerTaskData.mMatchVictor);
		saveStr += this.GetSaveStr(ETaskDataType.DT_Match_Join,mPlayerTaskData.mMatchJoin);
		saveStr += this.GetSaveStr(ETaskDataType.DT_Item_Buy,mPlayerTaskData.mItemBuy);
		saveStr += this.GetSaveStr(ETaskDataType.DT_Item_Use,mPlayerTaskData.mItemUse);
		saveStr += this.GetSaveStr(ETaskDataType.DT_Upgrade_Car,mPlayerTaskData.mCarUpgrade);
        saveStr += this.GetSaveStr(ETaskDataType.DT_Special_FTT,mPlayerTaskData.mSpecialTask);
		saveStr += this.GetSaveStr(ETaskDataType.DT_Currency_Buy,mPlayerTaskData.mCurrencyBuy);
		saveStr += this.GetSaveStr(ETaskDataType.DT_Currency_Use,mPlayerTaskData.mCurrencyUse);
		saveStr += this.GetSaveStr(ETaskDataType.DT_Currency_Get,mPlayerTaskData.mCurrencyGet);

		// Only the final '|' is stripped. With no data at all the string stays empty and an empty
		// byte array is stored.
		if(saveStr.Length > 0)
			saveStr = saveStr.Remove(saveStr.Length - 1);		
		
		PlayerSettingsManager.Instance().SetByteArray(TASK_DATA_COLLECTOR_KEY,System.Text.Encoding.Default.GetBytes(saveStr));
	}

	/// <summary>
	/// Stores an empty array rather than removing the key. Loading then splits "" into one empty
	/// unit that fails the length check, so nothing is restored.
	/// </summary>
	public virtual void ClearSaveData()
	{
		PlayerSettingsManager.Instance().SetByteArray(TASK_DATA_COLLECTOR_KEY,System.Text.Encoding.Default.GetBytes(string.Empty));
	}
	
	/// <summary>
	/// A null result means nothing was ever saved. Entries are merged into whatever is already in
	/// memory and are not cleared first. A non-numeric or out-of-range field makes Convert throw,
	/// which stops the rest of the load.
	/// </summary>
	public virtual void LoadCollectorData()
	{
		byte[] ret = PlayerSettingsManager.Instance().GetByteArray(TASK_DATA_COLLECTOR_KEY);
		if( ret == null )
			return ;
		
		string loadStr = System.Text.Encoding.Default.GetString(ret);
		
		string[] unitArray = loadStr.Split (new char[]{'|'});
		string unitStr;
		
		foreach(string i_UnitStr in unitArray)
		{
			unitStr = i_UnitStr;
			string[] dataArray = unitStr.Split(new char[]{','});
			// Units with fewer than three comma fields, such as the empty string left by a cleared
			// save, are skipped; any fields past the third are ignored.
			if(dataArray.Length < 3)
			{
				continue;
			}
			
			uint type =  System.Convert.ToUInt32(dataArray[0]);
			
			int key = System.Convert.ToInt32(dataArray[1]);
			
			uint data =  System.Convert.ToUInt32(dataArray[2]);

			// A number with no matching enum member falls through InitCollectorData's default case
			// and is dropped.
			this.InitCollectorData((ETaskDataType)type,key,data);
		}
	}
	
	/// <summary>
	/// A null dictionary contributes nothing. Pairs come out in dictionary enumeration order, which
	/// does not matter because loading addresses each entry by type and key.
	/// </summary>
	string GetSaveStr(ETaskDataType type,Dictionary<int,uint> dataDic)
	{
		string save = string.Empty;

		if(null == dataDic)
			return save;

		foreach(KeyValuePair<int,uint> i_Pair in dataDic)
		{
            save += (uint)type + ",";
            save += i_Pair.Key + ",";
			save += i_Pair.Value + "|";
		}
		
		return save;
	}
	
	/// <summary>
	/// Uses the same switch as SyncTaskData but neither notifies TaskManager nor saves, so
	/// restoring data fires no progress events and causes no rewrite.
	/// </summary>
	void InitCollectorData(ETaskDataType type,int key,uint data)
	{
        switch(type)
        {
        case ETaskDataType.DT_Match_Victor:
            mPlayerTaskData.SetMatchVictor(key,data);
            break;
        case ETaskDataType.DT_Match_Join:
            mPlayerTaskData.SetMatchJoin(key,data);
            break;
        case ETaskDataType.DT_Item_Buy:
            mPlayerTaskData.SetItemBuy(key,data);
            break;
        case ETaskDataType.DT_Item_Use:
            mPlayerTaskData.SetItemUse(key,data);
            break;
        case ETaskDataType.DT_Upgrade_Car:
            mPlayerTaskData.SetCarUpgrade(key,data);
            break;
        case ETaskDataType.DT_Special_FTT:
            mPlayerTaskData.SetSpecialTask(key,data);
            break;
        case ETaskDataType.DT_Currency_Buy:
            mPlayerTaskData.SetCurrencyBuy(key,data);
            break;
        case ETaskDataType.DT_Currency_Use:
            mPlayerTaskData.SetCurrencyUse(key,data);
            break;
        case ETaskDataType.DT_Currency_Get:
            mPlayerTaskData.SetCurrencyGet(key,data);
            break;
        default:
            break;
        }
	}

}
