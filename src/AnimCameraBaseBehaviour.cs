/*
 * Base for scripted camera animations. SetCamera binds the animation ID and camera, SetParam reads
 * the shared timing parameters and then calls the SetupParam hook, and each OnUpdate runs the
 * subclass's ChildUpate before CheckFinish. Subclasses advance mTimePass themselves. When it
 * reaches mTotalTime, a looping animation restarts and an auto-delete one ends through
 * AnimCameraManager.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using System;
using System.Collections;

[Serializable]
public class AnimCameraBaseBehaviour : MonoBehaviour
{
    protected Int32 mAnimId;
    protected AnimCamera mAnimCamera;
    protected Camera mCamera;
    protected float mTotalTime;
    protected float mTimePass;
    protected bool mLoop;
    protected bool mIsAutoDelete;

    public virtual void SetCamera(Int32 id, AnimCamera animCam)
    {
        if (animCam == null)
        {
            DebugLog.Error(RuntimeServices.op_Addition("Missing Anim-Camera Id:", id));
            return;
        }
        mAnimId = id;
        mAnimCamera = animCam;
        mCamera = mAnimCamera.GetCamera();
    }

    public virtual void SetParam(ParamTable pt)
    {
        if (pt == null)
        {
            DebugLog.Error("Missing ParamData!!!!!");
            return;
        }
        mTotalTime = pt.GetFloat("TotalTime");
        mLoop = pt.GetBool("Loop");
        // Auto-delete is ignored for looping animations.
        mIsAutoDelete = (!mLoop ? pt.GetBool("IsAutoDelete") : false);
        SetupParam(pt);
    }

    /// <summary>
    /// Skips AnimCameraManager, unlike Terminal, and only runs the OnDestroy cleanup.
    /// </summary>
    public virtual void TerminalImmediate()
    {
        OnDestroy();
    }

    public virtual void Terminal()
    {
        Singleton<AnimCameraManager>.Instance().Terminal(mAnimId);
        OnDestroy();
    }

    /// <summary>
    /// True only when both the Unity camera and the anim camera are set; Unity's null check also
    /// treats destroyed cameras as missing.
    /// </summary>
    public virtual Boolean IsVaild()
    {
        Boolean valid = mCamera != null;
        if (valid)
        {
            valid = !RuntimeServices.EqualityOperator(mAnimCamera, null);
        }
        return valid;
    }

    public virtual IEnumerator OnPostRender()
    {
        return DoRender();
    }

    public virtual Int32 GetID()
    {
        return mAnimId;
    }

    public virtual void OnUpdate(float deltaTime)
    {
        ChildUpate(deltaTime);
        CheckFinish();
    }

    protected virtual void CheckFinish()
    {
        // A non-looping animation without auto-delete is neither reset nor ended here.
        if (mTimePass >= mTotalTime)
        {
            if (mLoop)
            {
                mTimePass = 0f;
            }
            else if (mIsAutoDelete)
            {
                Terminal();
            }
        }
    }

    protected virtual IEnumerator DoRender()
    {
        return UnityRuntimeServices.EmptyEnumerator;
    }

    protected virtual void ChildUpate(float deltaTime)
    {
    }

    protected virtual void OnDestroy()
    {
    }

    protected virtual void SetupParam(ParamTable pt)
    {
    }
}
