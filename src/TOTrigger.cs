/*
 * Prepares tagged objects as triggers by moving each one to the "PhsTrigger" layer and linking it
 * to this tag object through a TagObjectBehaviour.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

[Serializable]
public class TOTrigger : TagObject
{
    public TOTrigger()
    {
    }

    protected override void InternalInitialize()
    {
        List<GameObject>.Enumerator enumerator = this.mObjects.GetEnumerator();
        while (enumerator.MoveNext())
        {
            GameObject ua = enumerator.Current;
            ua.layer = LayerMask.NameToLayer("PhsTrigger");
            TagObjectBehaviour component = ua.GetComponent<TagObjectBehaviour>();
            // An existing behaviour is reused, so a second one is never added.
            if (component == null)
            {
                component = ua.AddComponent<TagObjectBehaviour>();
            }
            component.Initialize(this as TagObject);
        }
    }
}
