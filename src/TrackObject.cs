/*
 * Wraps a track's root transform and looks up its "ground" and "start" children once, then serves
 * them and the start position and rotation.
 */
using System;
using UnityEngine;

[Serializable]
public class TrackObject
{
    private Transform mNativeTrack;
    private Transform mObjGround;
    private Transform mObjStart;

    /// <summary>
    /// Lookup happens in the constructor, so the transform passed in must be non-null.
    /// </summary>
    public TrackObject(Transform gameObject)
    {
        this.Initialize(gameObject);
    }

    public virtual void Initialize(Transform gameObject)
    {
        this.mNativeTrack = gameObject;
        // Transform.Find returns null for a missing child. The getters that then read gameObject,
        // position or rotation would throw.
        this.mObjGround = this.mNativeTrack.Find("ground");
        this.mObjStart = this.mNativeTrack.Find("start");
    }

    public virtual Transform GetNativeTrack()
    {
        return this.mNativeTrack;
    }

    public virtual GameObject GetNativeTrackObject()
    {
        return this.GetNativeTrack().gameObject;
    }

    public virtual Transform GetGround()
    {
        return this.mObjGround;
    }

    public virtual GameObject GetObjGround()
    {
        return this.GetGround().gameObject;
    }

    public virtual Transform GetStart()
    {
        return this.mObjStart;
    }

    public virtual Vector3 GetStartPosition()
    {
        return this.GetStart().position;
    }

    public virtual Quaternion GetStartRotation()
    {
        return this.GetStart().rotation;
    }
}
