/*
 * Provides a small action framework for driving a Unity Transform. An action is bound to a target
 * with StartWithTarget, advanced by calling Step each frame, and polled with IsDone. Step turns
 * elapsed time into a progress value and passes it to Update, which subclasses override to apply
 * the effect. Instant actions finish at once with progress 1, while interval actions accumulate
 * time against a duration. ActionElem3D groups a target with its action list, current action and
 * pause flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Action3D
{
    public Transform    mTarget;
    public int          mTag;
    public bool         mIsDone;
    //////////////////////////////////////////////
    /// 接口 begin
    /// 
    //
    ///  创建action3D实例 or action3D子类实例
    /// 
    public static Action3D Create()
    {
        return new Action3D();
    }
    //
    // 1. 注册target
    // 
    public virtual void StartWithTarget(Transform target)
    {
        mTarget = target;
    }
    public virtual void Stop()
    {
        mTarget = null;
    }
    public virtual bool IsDone()
    {
        return mIsDone;
    }
    public virtual void Step(float deltaTime)
    {
        Debug.LogWarning("[Action Step]. override me");
    }
    public virtual void Update(float deltaTime)
    {
        Debug.LogWarning("[Action Update]. override me");
    }

    ////////////////////////////////////////////////////////////////////////////////////////
    //
    // 构造函数
    // 
    public Action3D()
    {
        // Base actions start out finished, so IsDone reports true until a subclass or caller
        // clears mIsDone.
        mIsDone = true; //实例化请自主设定节点可执行情况
    }
}

[Serializable]
public class FiniteTimeAction3D : Action3D
{
    protected float mDuration;

    //////////////////////////////////////////////
    /// 接口 begin
    /// 
    //
    // 返回action节点持续时间
    //
    public virtual float GetDuration()
    {
        return mDuration;
    }
    //
    // 设置action节点持续时间
    //
    public virtual void SetDuration(float duration)
    {
        mDuration = duration;
    }
    public virtual FiniteTimeAction3D Reverse()
    {
        Debug.LogWarning("[FiniteTimeAction3D Reverse]. override me");
        return null;
    }
};

[Serializable]
public class InstantAction3D : FiniteTimeAction3D
{
    //////////////////////////////////////////////
    /// 接口 begin
    /// 
    //  Indicate we done
    public override bool IsDone() { return true; }

    public override void Step(float deltaTime)
    {
        // Instant actions apply their whole effect in one step, so the elapsed time is ignored and
        // full progress 1 is passed.
        Update(1.0f);
    }
    public override void Update(float deltaTime) { }


}

[Serializable]
public class IntervalAction3D : FiniteTimeAction3D
{
    [NonSerialized]
    public const float FLT_EPSILON = 0.0001f;
    //Time we already tick, no over duration.
    protected float mTimeTicked;
    protected bool mIsFirstTick;

    public IntervalAction3D()
    {
        mIsFirstTick = true;
    }

    //////////////////////////////////////////////
    /// 接口 begin
    /// 
    public virtual IntervalAction3D Create(float duration)
    {
        // Create is an instance method, so building one needs an existing IntervalAction3D; the
        // new object goes through InitWithDuration.
        IntervalAction3D interval = new IntervalAction3D();
        interval.InitWithDuration(duration);

        return interval;
    }
    public virtual float GetTimeTicked()
    {
        return mTimeTicked;
    }
    public virtual bool InitWithDuration(float duration)
    {
        mDuration = duration;

        // A zero duration becomes FLT_EPSILON so IsDone is not already true before the first Step.
        // Negative values are kept as given.
        if (mDuration == 0)
        {
            mDuration = FLT_EPSILON;
        }

        mTimeTicked = 0;
        return true;
    }
    public override void StartWithTarget(Transform target)
    {
        base.StartWithTarget(target);
        mTimeTicked = 0;
        mIsFirstTick = true;
    }
    public override bool IsDone()
    {
        return (mTimeTicked >= mDuration) ? true : false;
    }
    public override void Step(float deltaTime)
    {
        // The first Step after construction or StartWithTarget reports progress 0 and discards
        // deltaTime, so the frame that starts the action does not advance it.
        if (mIsFirstTick)
        {
            mIsFirstTick = false;
            mTimeTicked = 0;
        }
        else
        {
            mTimeTicked += deltaTime;
        }

        // Update receives progress clamped to 0..1, not a time delta. With duration 2 and steps of
        // 0.5, it gets 0, 0.25, 0.5, 0.75 and 1, and IsDone turns true once mTimeTicked reaches 2.
        Update(
                   Mathf.Max(
                         0,
                         Mathf.Min(
                                1,
                                mTimeTicked / Mathf.Max(mDuration, FLT_EPSILON)
                                )
                         )
                );
    }//func::Step
}//end::class IntervalAction3D

[Serializable]
public class ActionElem3D
{
    public Transform        mTarget;
    public List<Action3D>        mActions;
    public bool             mIsPause;
    public Action3D         mCurAction;

    public static ActionElem3D Create()
    {
        return new ActionElem3D();
    }
    private ActionElem3D()
    {
        mActions = new List<Action3D>();
        // New elements start paused with an empty action list. The private constructor forces
        // creation through Create.
        mIsPause = true;
    }
}// end::class ActionElem3D
