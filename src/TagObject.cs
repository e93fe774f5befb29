/*
 * Manages all scene objects that carry one tag. Initialize gathers the objects into mObjects, then
 * runs the InternalInitialize hook; an empty tag skips both. Update sends each frame to
 * InternalUpdate or InternalSuspendUpdate according to mIsSuspended. Suspend and Resume call their
 * hooks only when the state changes, and set the flag after the hook. The collision and trigger
 * handlers do nothing unless a subclass overrides them.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Boo.Lang.Runtime;

[Serializable]
public class TagObject
{
    protected string mTag;
    protected List<GameObject> mObjects;
    protected bool mIsSuspended;

    public TagObject()
    {
        this.mTag = string.Empty;
        this.mObjects = new List<GameObject>();
    }

    public virtual string GetTagName()
    {
        return this.mTag;
    }

    /// <summary>
    /// Linear search with Unity's equality; returns -1 when the object is not held.
    /// </summary>
    protected virtual int GetIndex(GameObject obj)
    {
        for (int i = 0; i < this.mObjects.Count; i++)
        {
            if (obj == this.mObjects[i])
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Objects are appended without clearing, so Terminate must run before a second Initialize or
    /// every object will be held twice.
    /// </summary>
    public virtual void Initialize()
    {
        if (string.IsNullOrEmpty(this.mTag)) return;
        GameObject[] objects = GameObject.FindGameObjectsWithTag(this.mTag);
        if (RuntimeServices.EqualityOperator(objects, null)) return;
        foreach (GameObject ua in objects)
        {
            this.mObjects.Add(ua);
        }
        this.InternalInitialize();
    }

    public virtual void Terminate()
    {
        // The hook runs while mObjects still holds the objects; they are removed afterwards.
        this.InternalTerminate();
        this.mObjects.Clear();
    }

    public virtual void Update(float deltaTime)
    {
        if (this.mIsSuspended)
        {
            this.InternalSuspendUpdate(deltaTime);
        }
        else
        {
            this.InternalUpdate(deltaTime);
        }
    }

    public virtual void Suspend()
    {
        if (this.mIsSuspended) return;
        // The hook runs before the flag is set, so during InternalSuspend mIsSuspended still reads
        // false.
        this.InternalSuspend();
        this.mIsSuspended = true;
    }
    
    public virtual void Resume()
    {
        if (!this.mIsSuspended) return;
        this.InternalResume();
        this.mIsSuspended = false;
    }
    
    protected virtual void InternalInitialize()
    {
    }
    
    protected virtual void InternalTerminate()
    {
    }
    
    protected virtual void InternalSuspend()
    {
    }
    
    protected virtual void InternalResume()
    {
    }
    
    protected virtual void InternalUpdate(float deltaTime)
    {
    }

    protected virtual void InternalSuspendUpdate(float deltaTime)
    {
    }

    public virtual void OnCollisionEnter(Collision collision, GameObject obj, GameObject other)
    {
    }

    public virtual void OnCollisionStay(Collision collision, GameObject obj, GameObject other)
    {
    }

    public virtual void OnCollisionExit(Collision collision, GameObject obj, GameObject other)
    {
    }

    public virtual void OnTriggerEnter(GameObject obj, GameObject other)
    {
    }

    public virtual void OnTriggerStay(GameObject obj, GameObject other)
    {
    }

    public virtual void OnTriggerExit(GameObject obj, GameObject other)
    {
    }
}
