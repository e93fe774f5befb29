/*
 * A Unity component that ties a GameObject to its SceneObject and forwards the six physics
 * callbacks to it. SceneObject.Initialize attaches it and calls Initialize, after which callbacks
 * reach the scene object.
 */
using System;

using UnityEngine;

//----------------------------------------------------------------
/* 场景物件行为类 */
[Serializable]
public class SceneObjectBehaviour : MonoBehaviour
{
	private SceneObject mSO;

	public virtual void Initialize(SceneObject obj)
	{
		mSO = obj;
	}
	public virtual SceneObject GetSO()
	{
		return mSO;
	}

	public virtual void OnCollisionEnter(Collision collision)
    {
        // Callbacks that fire before Initialize, or on a copy whose Initialize was never called,
        // find mSO null and are dropped.
        if (mSO == null)
            return;
		mSO.OnCollisionEnter(collision);
    }
	public virtual void OnCollisionStay(Collision collision)
    {
        if (mSO == null)
            return;
		mSO.OnCollisionStay(collision);
    }
	public virtual void OnCollisionExit(Collision collision)
    {
        if (mSO == null)
            return;
		mSO.OnCollisionExit(collision);
    }
	public virtual void OnTriggerEnter(Collider other)
    {
        if (mSO == null)
            return;
		mSO.OnTriggerEnter(other);
    }
	public virtual void OnTriggerStay(Collider other)
	{
        if (mSO == null)
            return;
		mSO.OnTriggerStay(other);
    }
	public virtual void OnTriggerExit(Collider other)
    {
        if (mSO == null)
            return;
		mSO.OnTriggerExit(other);
    }
}
//----------------------------------------------------------------
