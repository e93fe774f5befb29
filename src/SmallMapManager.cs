/*
 * Keeps a small-map activity flag behind the Singleton base. The constructor sets the flag false,
 * SetActivity leaves it unchanged, and GetCamera returns null.
 */
using System;
using UnityEngine;

[Serializable]
public class SmallMapManager : Singleton<SmallMapManager>
{
    private bool mActivity;
    private Camera mCamera;

    public SmallMapManager()
    {
        this.mActivity = false;
        this.mCamera = null;
    }

    public virtual void SetActivity(bool active)
    {
    }

    public virtual bool IsActivity()
    {
        return mActivity;
    }

    public virtual void UpdateUI()
    {
    }

    public virtual Camera GetCamera()
    {
        return null;
    }
}
