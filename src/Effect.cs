/*
 * Wraps one spawned effect object with a cached local pose, a lifetime counter and an optional
 * short glide toward a target position; Update must be called each frame for the glide to
 * progress.
 */
using UnityEngine;

[System.Serializable]
public class Effect {
    public int          mID;

    public GameObject   mNativeObj;
    public Vector3      mLocalPosition;
    public Quaternion   mLocalRotation;
    public Vector3      mLocalScale;

    /// <summary>
    /// mCurrentLifeTime is reset to 0 by ReBorn; nothing in this class advances it or compares it
    /// with mLifeTime.
    /// </summary>
    public float        mLifeTime;
    public float        mCurrentLifeTime;

    public bool         mMoveToTarget;
    public Vector3      mTargetPosition;
    public float        mMoveToTargetTime;
    public float        mCurrentMoveToTargetTime;

    public Effect () {
        mMoveToTargetTime = 1.0f;
    }

    public virtual void Terminate () {
        mNativeObj.transform.parent = null;
    }

    public virtual void Update (float deltaTime) {
        MoveToTarget(deltaTime);
    }

    public virtual bool IsShow () {
        return mNativeObj && mNativeObj.active;
    }

    /// <summary>
    /// Re-applies the cached local pose after parenting, so the effect keeps the same offset from
    /// each new parent.
    /// </summary>
    public virtual void AttachTo (Transform parent) {
        Transform tmp = mNativeObj.transform;
        tmp.parent = parent;
        tmp.localPosition = mLocalPosition;
        tmp.localRotation = mLocalRotation;
        tmp.localScale = mLocalScale;
    }

    public virtual void SetShow (bool show) {
        if(mNativeObj) mNativeObj.SetActiveRecursively(show);
    }

    public virtual void MoveToImmediately (Vector3 pos) {
        mLocalPosition = pos;
        mNativeObj.transform.localPosition = mLocalPosition;
    }

    /// <summary>
    /// Starts a 0.08 second glide instead of jumping, replacing the default duration of 1.0 set in
    /// the constructor.
    /// </summary>
    public virtual void MoveTo (Vector3 pos) {
        mMoveToTarget = true;
        mCurrentMoveToTargetTime = 0;
        mMoveToTargetTime = 0.08f;
        mTargetPosition = pos;
    }

    public virtual void RotateTo (Vector3 normal) {
        mLocalRotation = ObjectBase.Vector3ToQuaternion(normal);
        mNativeObj.transform.localRotation = mLocalRotation;
    }

    public virtual void ReBorn () {
        mCurrentLifeTime = 0;
    }

    /// <summary>
    /// Blends from the current position rather than the start, so the motion eases out. With 0.08 s
    /// and 0.02 s frames, the first step covers 25% of the gap, and the next uses t 0.5 on what
    /// remains. Once the elapsed time reaches the duration, t is 1, the effect lands exactly on the
    /// target and the flag clears.
    /// </summary>
    public virtual void MoveToTarget (float deltaTime) {
        if (!mMoveToTarget) {
            return;
        }
        mCurrentMoveToTargetTime += deltaTime;
        var lerpInterpolation = Mathf.Clamp(mCurrentMoveToTargetTime / mMoveToTargetTime, 0.0f, 1.0f);

        var position = mNativeObj.transform.localPosition * (1 - lerpInterpolation) + mTargetPosition * lerpInterpolation;
        mLocalPosition = position;
        mNativeObj.transform.localPosition = mLocalPosition;
        if (mCurrentMoveToTargetTime >= mMoveToTargetTime) {
            mMoveToTarget = false;
        }
    }
}
