/*
 * Broadcasts a triggered skill type to every registered IPetSkillTrigger listener, in registration
 * order. It uses the same scheme as PetManager: a listener unregistered during a broadcast is
 * queued and removed only when the broadcast ends, so the index loop never skips anyone.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class PetSkillTrigger
{	
	[NonSerialized]
	private static PetSkillTrigger mInstance;			//实例变量
	
	#region 通知队列变量
	protected List<IPetSkillTrigger> mNotifyList;
	protected List<IPetSkillTrigger> mPendingDelList;
	protected bool mLockNotify;
	#endregion
	
	#region 构造
	public PetSkillTrigger()
	{
		mNotifyList = new List<IPetSkillTrigger>();
		mPendingDelList = new List<IPetSkillTrigger>();
	}
	#endregion
	
	#region 单件
	public static PetSkillTrigger Instance()
	{
		if(null == mInstance)
			mInstance = new PetSkillTrigger();
		
		return mInstance;
	}
	#endregion
	
	#region 通知
	public virtual void RegisterNotify( IPetSkillTrigger notify )
	{	
		if (!mNotifyList.Contains(notify)) 
			mNotifyList.Add(notify);
	}
	
	/// <summary>
	/// While a broadcast runs, the listener is only queued; EndNotify removes it afterwards.
	/// </summary>
	public virtual void UnRegisterNotify( IPetSkillTrigger notify )
	{
		if (!mLockNotify) 
		{
			if (mNotifyList.Contains(notify)) 
				mNotifyList.Remove(notify);
			return;
		}
		
		if (!mPendingDelList.Contains(notify)) 
			mPendingDelList.Add(notify);
	}
	#endregion
	
	#region 触发技能判断
	/// <summary>
	/// Triggers no checks itself; every call notifies all listeners at once.
	/// </summary>
	public virtual void TriggerPetSkill(ESkillType skillType)
	{
		NotifyPetSkillTriggered(skillType);
	}
	#endregion
	
	#region 通知锁定定义
	private void BeginNotify()															//开始通知锁定等
	{
		mLockNotify = true;
	}
	
	private void EndNotify()															//结束通知锁定等
	{
		mLockNotify = false;

		if (mPendingDelList.Count > 0)
		{
			for (int i = 0; i < mPendingDelList.Count; i++)
				if (mNotifyList.Contains(mPendingDelList[i]))
					mNotifyList.Remove(mPendingDelList[i]);
			mPendingDelList.Clear();
		}
	}
	
	private void NotifyPetSkillTriggered(ESkillType skillType)
	{
		BeginNotify();
		
		// Count is reread on each step, so a listener registered during the broadcast is also
		// called in it.
		for (int i = 0; i < mNotifyList.Count; i++)
		{
			mNotifyList[i].OnPetSkillTriggered(skillType);
		}
		
		EndNotify();
	}
	#endregion

}
