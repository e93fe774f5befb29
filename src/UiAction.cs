/*
 * Provides small math helpers for UI animation and the base classes of a UI action hierarchy. An
 * action is bound to a UiControl with StartWithTarget, driven through Step or Update, and released
 * with Stop, which clears the target. IsDone tells the driver when to drop it. Subclasses override
 * Step, Update and Reverse, since the base versions only log a warning.
 */
using UnityEngine;
using System;


/// <summary>
/// 通用数学辅助函数
/// </summary>
[Serializable]
public class GlobalFunc
{
    public static Vector2 Vector2Sub(Vector2 vector1, Vector2 vector2)
    {
        return new Vector2(vector1.x - vector2.x, vector1.y - vector2.y);
    }
    public static Vector2 Vector2Add(Vector2 vector1, Vector2 vector2)
    {
        return new Vector2(vector1.x + vector2.x, vector1.y + vector2.y);
    }
    public static Vector2 Vector2Multi(Vector2 vector, float factor)
    {
        return new Vector2(vector.x * factor, vector.y * factor);
    }

    /// <summary>
    /// 三次贝塞尔曲线插值
    /// </summary>
    public static float BezierAt(float a, float b, float c, float d, float t)
    {
        // Cubic Bezier in Bernstein form over one coordinate: t=0 gives a and t=1 gives d, and
        // (0,0,1,1) at t=0.5 gives 0.375+0.125=0.5.
        return Mathf.Pow(1 - t, 3) * a
             + 3 * t * Mathf.Pow(1 - t, 2) * b
             + 3 * Mathf.Pow(t, 2) * (1 - t) * c
             + Mathf.Pow(t, 3) * d;
    }

    /// <summary>
    /// 弹跳缓动时间
    /// </summary>
    public static float BounceTime(float time)
    {
        // Piecewise parabolas over 0..1 that reach 1 in four arcs. For example, 0.2 gives
        // 7.5625*0.04=0.3025, and 1 falls in the last branch, giving 0.984375+0.015625=1.
        if (time < 1f / 2.75f)
        {
            return 7.5625f * time * time;
        }
        else if (time < 2f / 2.75f)
        {
            time -= 1.5f / 2.75f;
            return 7.5625f * time * time + 0.75f;
        }
        else if (time < 2.5f / 2.75f)
        {
            time -= 2.25f / 2.75f;
            return 7.5625f * time * time + 0.9375f;
        }

        time -= 2.625f / 2.75f;
        return 7.5625f * time * time + 0.984375f;
    }

    public static Vector2 Vector2Neg(Vector2 vector)
    {
        // Vector2 is a struct, so the parameter is a copy and the caller's value is unchanged.
        vector.x = -vector.x;
        vector.y = -vector.y;
        return vector;
    }
}

/// <summary>
/// UiControl动作基类，仅用于自身动作组件化
///     [备注] 继承该基类，并为其它成员属性提供访问方法
///            避免直接操作控件导致的泛用性问题
/// </summary>
[Serializable]
public class UiAction
{
    //////////////////////////////////////////////////////////////////////////
    /// ### base-props
    //////////////////////////////////////////////////////////////////////////

    public UiControl mTarget;
    public int mTag;
    /// <summary>
    /// Starts true from the base constructor, so an action that never runs reports done.
    /// </summary>
    public bool mIsDone;

    /////////////////////////////////////////////////////////////////////////
    /// ### life cycle
    /////////////////////////////////////////////////////////////////////////
    public UiAction() { mIsDone = true; }

    public static UiAction Create()
    {
        UiAction retVal = new UiAction();
        return retVal;
    }

    public virtual void StartWithTarget(UiControl target)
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
}

/// <summary>
/// 使用时间进行限制的动作
/// </summary>
[Serializable]
public class UiFiniteTimeAction : UiAction
{
    protected float mDuration;          //持续时间

    public UiFiniteTimeAction() { }

    public virtual float GetDuration()
    {
        return mDuration;
    }
    public virtual void SetDuration(float duration)
    {
        mDuration = duration;
    }

    public virtual UiFiniteTimeAction Reverse()
    {
        Debug.LogWarning("[UiFiniteTimeAction Reverse]. override me");
        return null;
    }
}

/// <summary>
/// 瞬间动作
/// </summary>
[Serializable]
public class UiInstantAction : UiFiniteTimeAction
{
    public UiInstantAction() { }

    public override bool IsDone()
    {
        return true;
    }

    public override void Step(float deltaTime)
    {
        // Ignores the frame delta and calls Update with 1; since IsDone is always true here, the
        // action completes in a single Step.
        Update(1);
    }

    public override void Update(float deltaTime)
    {
        // instant actions don't do anything for 'Update' call
        // subclass should implement this method
    }
}
