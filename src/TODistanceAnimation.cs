/*
 * Runs a per-object animation hook for every tagged object on each update. The normal and the
 * suspended update both pass each object to SuspendAnimate, so subclasses such as TODAAlpha keep
 * updating while suspended.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TODistanceAnimation : TagObject
{
    public TODistanceAnimation()
    {
    }

    protected override void InternalUpdate(float deltaTime)
    {
        List<GameObject>.Enumerator enumerator = this.mObjects.GetEnumerator();
        while (enumerator.MoveNext())
        {
            this.SuspendAnimate(enumerator.Current);
        }
    }

    protected override void InternalSuspendUpdate(float deltaTime)
    {
        List<GameObject>.Enumerator enumerator = this.mObjects.GetEnumerator();
        while (enumerator.MoveNext())
        {
            this.SuspendAnimate(enumerator.Current);
        }
    }

    protected virtual void Animate(GameObject obj)
    {
    }

    protected virtual void SuspendAnimate(GameObject obj)
    {
    }
}
