/*
 * Keeps a list of countdowns keyed by event type, shared through a lazily created singleton.
 * AddFreezeEvent starts a countdown for a type that has none. TickFreezeEvent subtracts the frame
 * delta from every entry and drops those that reach zero. ContainsEvent reports whether a type is
 * still frozen, so callers tick once per frame and query before acting.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class FEParam
{
    public EFreezeEventType mEventType;
    public float mFreezeTimeLeft;

    public virtual bool TickFreezeTime(float deltaTime)
    {
        // Returns true once the remaining time reaches zero or below; for example 0.3 left with a
        // 0.5 delta leaves -0.2 and reports expired.
        mFreezeTimeLeft -= deltaTime;
        return (mFreezeTimeLeft <= 0) ? true : false;
    }
}

/// <summary>
/// 事件冻结器
/// </summary>
[Serializable]
public class EventFreezer
{
    [NonSerialized]
    private static EventFreezer mInstance;

    /// <summary>
    /// 事件队列
    /// </summary>
    protected List<FEParam> mFEParamList = new List<FEParam>();
    protected List<FEParam> mPendingDelList = new List<FEParam>();


    public EventFreezer()
    {
    }

    public static EventFreezer Instance()
    {
        if (null == mInstance)
            mInstance = new EventFreezer();
        return mInstance;
    }

    public virtual void AddFreezeEvent( EFreezeEventType eventType, float freezeTime )
    {
        // A type that is still frozen is not re-added, so calling again neither resets nor extends
        // its remaining time.
        if (ContainsEvent(eventType))
            return;

        FEParam feParam = new FEParam();
        feParam.mEventType = eventType;
        feParam.mFreezeTimeLeft = freezeTime;
        mFEParamList.Add(feParam);
    }
    public virtual void RemoveFreezeEvent( EFreezeEventType eventType )
    {
        FEParam feParam = GetParamByEvent(eventType);
        if (null != feParam)
            mFEParamList.Remove(feParam);
    }
    public virtual void TickFreezeEvent(float deltaTime)
    {
        if (mFEParamList.Count == 0)
            return;

        int idx = 0;
        for (; idx < mFEParamList.Count; ++idx)
        {
            // Expired entries are gathered first and removed after the loop, because removing
            // inside this indexed loop would skip the entry that follows.
            if (mFEParamList[idx].TickFreezeTime(deltaTime))
                mPendingDelList.Add(mFEParamList[idx]);            
        }

        if (mPendingDelList.Count > 0)
        {
            idx = 0;
            for (; idx < mPendingDelList.Count; ++idx)
                mFEParamList.Remove(mPendingDelList[idx]);
            // Cleared so the next tick starts with an empty pending list.
            mPendingDelList.Clear();
        }
    }

    public virtual bool ContainsEvent(EFreezeEventType eventType)
    {
        foreach (FEParam feParam in mFEParamList)
        {
            if (feParam.mEventType == eventType)
                return true;
        }
        return false;
    }

    FEParam GetParamByEvent(EFreezeEventType eventType)
    {
        foreach (FEParam feParam in mFEParamList)
        {
            if (feParam.mEventType == eventType)
                return feParam;
        }
        return null;
    }
}
