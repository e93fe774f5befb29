/*
 * Keeps a lazily created shared instance that tracks the tutorial's current step and broadcasts
 * step changes to registered ITutorial listeners. Listeners that unregister during a broadcast are
 * queued and removed once it ends. It also caches the tutorial mask page from the UI manager and
 * spawns tutorial objects through other managers.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 教学遮罩管理器
/// </summary>
[Serializable]
public class TutorialMaskManager
{
	public TutorialMaskManager ()
	{
		mNotifyList = new List<ITutorial>();
		mPendingDelList = new List<ITutorial>();
	}
	
	/** 获得教学遮罩的唯一实例 */
	[NonSerialized]
	private static TutorialMaskManager mInstance;
	public static TutorialMaskManager Instance ()
	{
		if(null == mInstance)
			mInstance = new TutorialMaskManager();
		
		return mInstance;
	}
	/** 注册遮罩消息通知 */
	public virtual void RegisterNotify (ITutorial notify)
	{
		if(!mNotifyList.Contains(notify))
			mNotifyList.Add(notify);
	}
	
	/** 确定不使用遮罩消息通知时才可取消 */
	public virtual void UnRegisterNotify (ITutorial notify)
	{
		// While a broadcast runs, removal is deferred so the index loop in GoOnTutorial does not
		// skip entries.
		if (!mLockNotify)
		{
			if(mNotifyList.Contains(notify))
				mNotifyList.Remove(notify);	
		}
		else
		{
			if(!mPendingDelList.Contains(notify))
				mPendingDelList.Add(notify);
		}
	}
	
	/** 获得教学遮罩当前步数 */
	public virtual int GetCurrStep ()
	{
		return mCurrStep;	
	}
	
	/** 携带消息继续教学遮罩(对于阻塞式的step控制，是否允许跳了少量step) */
	public virtual void GoOnTutorial (int step)
	{
		// A lower step is ignored and an equal step notifies again: with mCurrStep 3,
		// GoOnTutorial(2) does nothing, while 3 or 5 notifies listeners.
		if(step >= mCurrStep)
		{
			mCurrStep = step;
			BeginNotify();
			for(int i=0; i<mNotifyList.Count; ++i)
			{
				mNotifyList[i].OnTutorialAction(step);
			}
			EndNotify();
		}
	}
	/** 开始向监听者发送消息*/
	private void BeginNotify ()
	{
		mLockNotify = true;
	}
	
	/** 结束向监听者发送消息 */
	private void EndNotify()
	{
		mLockNotify = false;
		if (mPendingDelList.Count > 0)
		{
			for (int i = 0; i < mPendingDelList.Count; ++i)
			{
				if (mNotifyList.Contains(mPendingDelList[i]))
					mNotifyList.Remove(mPendingDelList[i]);	
			}
			
			mPendingDelList.Clear();
		}
	}
	
	/** 设置教学遮罩完成的标记 */
	public virtual void SetIsFinishedTutorial (bool isFinished)
	{
		mIsFinishedTutorial = isFinished;
	}
	
	/** 获取教学遮罩完成的标记 */
	public virtual bool IsFinishedTutorial ()
	{
		return mIsFinishedTutorial;
	}
	
	public virtual void CreateSampleCar ()
	{
		Singleton<SceneHinderManager>.Instance().TutorialCreatePingMinChe();	
	}
	
	public virtual void CreateMissile ()
	{
        System.Collections.Generic.List<Player> attactList = Singleton<PlayerManager>.Instance().GetAllNonHostPlayerList();

        if (attactList == null)
            return;

        // Only the first non-host player gets a missile prop and attacks the host; with none,
        // nothing happens.
        if (attactList.Count > 0)
		{
            attactList[0].AddStoreProp((int)EPropType.MissileProp, false);
            attactList[0].AttackHost();
		}
	}
	
	public virtual UipTutorialMask GetUipTutorialMask ()
	{
		// The page is looked up on first use and cached; ClearTutorialMask forces a fresh lookup.
		if(null == mUipTutorialMask)
			RenewTutorialMask();
		return mUipTutorialMask;
	}
	
	/** 清空教学遮罩 */
	public virtual void ClearTutorialMask ()
	{
		mUipTutorialMask = null;	
	}
	
	/** 刷新教学遮罩 */
	public virtual void RenewTutorialMask ()
	{
        mUipTutorialMask = (UipTutorialMask)Singleton<UiManager>.Instance().GetUiPage(typeof(UipTutorialMask));
	}
	
	UipTutorialMask mUipTutorialMask = null;
	List<ITutorial> mNotifyList;
	List<ITutorial> mPendingDelList;
	bool mLockNotify = false;
	bool mIsFinishedTutorial = false;
	int mCurrStep = 0;
};//public class TutorialMaskManager
