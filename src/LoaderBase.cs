/*
 * Base component whose virtual Load does nothing until a subclass overrides it.
 */
using System;
using UnityEngine;

[Serializable]
public class LoaderBase : MonoBehaviour
{
    public LoaderBase()
    {
    }

    public virtual void Load()
    {
    }
}
