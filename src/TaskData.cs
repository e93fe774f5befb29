/*
 * Keeps the player's running counters for nine kinds of task progress, each a dictionary from an
 * integer key to an unsigned count. Every kind has a Set that stores the given value as the new
 * total and a Get that reads it back, giving 0 for a key never set. Clear empties all nine
 * dictionaries in place, so the public dictionary fields never become null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class TaskData
{
	public Dictionary<int,uint> mMatchVictor;
	public Dictionary<int,uint> mMatchJoin;
	public Dictionary<int,uint> mItemBuy;
	public Dictionary<int,uint> mItemUse;
	public Dictionary<int,uint> mCarUpgrade;
    public Dictionary<int,uint> mSpecialTask;
	public Dictionary<int,uint> mCurrencyBuy;
	public Dictionary<int,uint> mCurrencyUse;
	public Dictionary<int,uint> mCurrencyGet;
	
	/// <summary>
	/// Every dictionary is created here, so the Set and Get methods and TaskDataCollector's save
	/// code can use them without null checks.
	/// </summary>
	public TaskData()
	{
		mMatchVictor = new Dictionary<int,uint>();
		mMatchJoin = new Dictionary<int, uint>();
		mItemBuy = new Dictionary<int,uint>();
		mItemUse = new Dictionary<int,uint>();
		mCarUpgrade = new Dictionary<int,uint>();
        mSpecialTask = new Dictionary<int,uint>();
		mCurrencyBuy = new Dictionary<int,uint>();
		mCurrencyUse = new Dictionary<int,uint>();
		mCurrencyGet = new Dictionary<int,uint>();
	}
	
	/// <summary>
	/// TaskDataCollector.ClearData pairs this with wiping the saved copy, so memory and storage are
	/// emptied together.
	/// </summary>
	public virtual void Clear()
	{
		mMatchVictor.Clear();
		mMatchJoin.Clear();
		mItemBuy.Clear();
		mItemUse.Clear();
		mCarUpgrade.Clear();
        mSpecialTask.Clear();
		mCurrencyBuy.Clear();
		mCurrencyUse.Clear();
		mCurrencyGet.Clear();
	}

	/// <summary>
	/// Replaces rather than adds: setting 3 and then 5 for the same match type leaves 5. To count
	/// upward, a caller such as IncAndSynTaskData reads the old value first and passes the sum.
	/// </summary>
	public virtual void SetMatchVictor(int matchType,uint victorCnt)
	{
		if(mMatchVictor.ContainsKey(matchType))
			mMatchVictor[matchType] = victorCnt;
		else
			mMatchVictor.Add(matchType,victorCnt);
	}
	/// <summary>
	/// A missing key yields 0, so a type never seen and a recorded count of zero look the same to
	/// callers.
	/// </summary>
	public virtual uint GetMatchVictor(int matchType)
	{
		if(!mMatchVictor.ContainsKey(matchType))
			return 0;

		return mMatchVictor[matchType];
	}

	public virtual void SetMatchJoin(int matchType,uint joinCnt)
	{
		if(mMatchJoin.ContainsKey(matchType))
			mMatchJoin[matchType] = joinCnt;
		else
			mMatchJoin.Add(matchType,joinCnt);
	}
	public virtual uint GetMatchJoin(int matchType)
	{
		if(!mMatchJoin.ContainsKey(matchType))
			return 0;
		
		return mMatchJoin[matchType];
	}

	/// <summary>
	/// Add is reached only for a new key; calling Add on a key already present would throw
	/// ArgumentException.
	/// </summary>
	public virtual void SetItemBuy(int itemType,uint buyCnt)
	{
		if(mItemBuy.ContainsKey(itemType))
			mItemBuy[itemType] = buyCnt;
		else
			mItemBuy.Add(itemType,buyCnt);
	}
	public virtual uint GetItemBuy(int itemType)
	{
		if(!mItemBuy.ContainsKey(itemType))
			return 0;
		
		return mItemBuy[itemType];
	}

	public virtual void SetItemUse(int itemType,uint useCnt)
	{
		if(mItemUse.ContainsKey(itemType))
			mItemUse[itemType] = useCnt;
		else
			mItemUse.Add(itemType,useCnt);
	}
	public virtual uint GetItemUse(int itemType)
	{
		if(!mItemUse.ContainsKey(itemType))
			return 0;
		
		return mItemUse[itemType];
	}

	public virtual void SetCarUpgrade(int carType,uint upgradeCnt)
	{
		if(mCarUpgrade.ContainsKey(carType))
			mCarUpgrade[carType] = upgradeCnt;
		else
			mCarUpgrade.Add(carType,upgradeCnt);
	}
	public virtual uint GetCarUpgrade(int carType)
	{
		if(!mCarUpgrade.ContainsKey(carType))
			return 0;
		
		return mCarUpgrade[carType];
	}

    public virtual void SetSpecialTask(int taskType,uint finishCnt)
    {
        if(mSpecialTask.ContainsKey(taskType))
            mSpecialTask[taskType] = finishCnt;
        else
            mSpecialTask.Add(taskType,finishCnt);
    }
    public virtual uint GetSpecialTask(int taskType)
    {
        if(!mSpecialTask.ContainsKey(taskType))
            return 0;

        return mSpecialTask[taskType];
    }

	/// <summary>
	/// Counts are unsigned and only ever overwritten here; spending is kept apart in mCurrencyUse,
	/// so this total never goes down when currency is used.
	/// </summary>
	public virtual void SetCurrencyBuy(int currencyType,uint buyNum)
	{
		if(mCurrencyBuy.ContainsKey(currencyType))
			mCurrencyBuy[currencyType] = buyNum;
		else
			mCurrencyBuy.Add(currencyType,buyNum);
	}
	public virtual uint GetCurrencyBuy(int currencyType)
	{
		if(!mCurrencyBuy.ContainsKey(currencyType))
			return 0;
		
		return mCurrencyBuy[currencyType];
	}
	
	public virtual void SetCurrencyUse(int currencyType,uint useNum)
	{
		if(mCurrencyUse.ContainsKey(currencyType))
			mCurrencyUse[currencyType] = useNum;
		else
			mCurrencyUse.Add(currencyType,useNum);
	}
	public virtual uint GetCurrencyUse(int currencyType)
	{
		if(!mCurrencyUse.ContainsKey(currencyType))
			return 0;
		
		return mCurrencyUse[currencyType];
	}
	
	public virtual void SetCurrencyGet(int currencyType,uint getNum)
	{
		if(mCurrencyGet.ContainsKey(currencyType))
			mCurrencyGet[currencyType] = getNum;
		else
			mCurrencyGet.Add(currencyType,getNum);
	}
	public virtual uint GetCurrencyGet(int currencyType)
	{
		if(!mCurrencyGet.ContainsKey(currencyType))
			return 0;
		
		return mCurrencyGet[currencyType];
	}
}
