/*
 * Wraps a CarCamera created with the default screen aspect ratio and forwards follow, attach and
 * reset calls to it, each guarded against a missing camera. Update passes the host player's craft
 * AI along with the frame time, so a host player with a craft must exist whenever Update runs.
 */
using System;
using UnityEngine;
using CarPhy;

[Serializable]
public class PlayerCamera
{
    private CarCamera mCarCamera;

    public PlayerCamera()
    {
        mCarCamera = new CarCamera();
        mCarCamera.SetAspectRotio(GameParam.GetDefaultScreenRotio());
    }

    public virtual UnityEngine.GameObject GetCameraObject()
    {
        return mCarCamera == null ? null : mCarCamera.GetCameraObject();
    }

    public virtual Camera GetCamera()
    {
        return mCarCamera == null ? null : mCarCamera.GetCamera();
    }

    public virtual void SetActive(bool active)
    {
        // Unity's object truth test makes this skip both a missing camera and a destroyed one.
        if (GetCamera())
            GetCamera().enabled = active;
    }

    public virtual void SetAspectRotio(float asp)
    {
        if (mCarCamera != null)
            mCarCamera.SetAspectRotio(asp);
    }

    public virtual bool IsBeginFollow()
    {
        return mCarCamera != null ? mCarCamera.IsBeginFollow() : false;
    }

    public virtual void ResetToTarget()
    {
        if (mCarCamera != null)
            mCarCamera.ResetToTarget();
    }
    public virtual void BeginFollow(Camera camera, Transform target)
    {
        if (mCarCamera != null)
            mCarCamera.BeginFollow(camera, target);
    }

    public virtual void BeginSmoothFollow(Camera camera, Transform target)
    {
        if (mCarCamera != null)
            mCarCamera.BeginSmoothFollow(camera, target);
    }

    public virtual void EndFollow()
    {
        if (mCarCamera != null)
            mCarCamera.EndFollow();
    }

    private void Attach(Camera camera, Transform target)
    {
        if (mCarCamera != null)
            mCarCamera.Attach(camera, target);
    }

    private void Detach()
    {
        if (mCarCamera != null)
            mCarCamera.Detach();
    }

    public virtual void Update(float deltaTime)
    {
        if (mCarCamera != null)
        {
            // Only the wrapped camera is null-checked here; the host player and its craft are
            // looked up afresh each frame.
            AIBase ai = PlayerManager.Instance().GetHostPlayer().GetPlayerCraft().GetCarAi();
            mCarCamera.Update(deltaTime,ai);
        }
    }
}
