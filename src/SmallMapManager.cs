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

    public override void SetActivity(bool active)
    {
    }

    public override bool IsActivity()
    {
        return mActivity;
    }

    public override void UpdateUI()
    {
    }

    public override Camera GetCamera()
    {
        return null;
    }
}
