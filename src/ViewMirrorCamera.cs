/*
 * Turns a Unity camera into a small rear-view strip centred near the top of the screen that
 * follows a target transform. BeginFollow configures the camera and stores the target, Update must
 * then be called every frame to re-aim it, and EndFollow clears the references.
 */
using System;
[Serializable]
public class ViewMirrorCamera
{
    private UnityEngine.Transform mTargetObject;
    private UnityEngine.Camera mCamera;
    private UnityEngine.Transform mCameraTransform;
    /// <summary>
    /// This uses Unity's object truth test, so it is false once either reference is unset or
    /// destroyed.
    /// </summary>
    public virtual bool IsBeginFollow() => mCamera && mTargetObject;
    public virtual void BeginFollow(UnityEngine.Camera camera, UnityEngine.Transform target)
    {
        Attach(camera, target);
    }
    public virtual void EndFollow()
    {
        Detach();
    }
    private void Attach(UnityEngine.Camera camera, UnityEngine.Transform target)
    {
        // A null camera or target leaves all fields as they were, so the follow does not begin.
        if (camera == (UnityEngine.Camera)null) return;
        if (target == (UnityEngine.Transform)null) return;
        mCamera = camera;
        mCamera.fieldOfView = 60f;
        mCamera.nearClipPlane = (float)0.3f;
        mCamera.farClipPlane = (float)1000;
        mCamera.renderingPath = UnityEngine.RenderingPath.UsePlayerSettings;
        mCamera.orthographic = false;
        mCamera.depth = (float)1;
        var viewWidth = (float)0.2f;
        var viewHeight = (float)0.5f / (float)6;
        viewHeight = (float)0.5f / (float)6;
        // The aspect is computed from a 1200 by 720 reference size: 1200 × 0.2 / (720 × 0.0833) =
        // 240 / 60 = 4.
        mCamera.aspect = 1200 * viewWidth / (720 * viewHeight);
        mCamera.cullingMask = LayerManager.CreateInclusiveMask(new System.Int32[] { 18, 19, 12 });
        // With a width of 0.2 and a height of 0.0833, the strip starts at x = 0.4 and y ≈ 0.907,
        // so its top edge sits at 0.99.
        mCamera.rect = new UnityEngine.Rect((1 - viewWidth) * 0.5f, 0.99f - viewHeight, viewWidth, viewHeight);
        mCamera.clearFlags = UnityEngine.CameraClearFlags.Skybox;
        mCamera.enabled = true;
        mCameraTransform = mCamera.transform;
        mTargetObject = target;
    }
    private void Detach()
    {
        if ((UnityEngine.Object)mTargetObject) mTargetObject = null;
        if ((UnityEngine.Object)mCamera) mCamera = null;
        if ((UnityEngine.Object)mCameraTransform) mCameraTransform = null;
    }
    public virtual void Update()
    {
        // Nothing moves until both references are set.
        if (mTargetObject == (UnityEngine.Transform)null) return;
        if (mCamera == (UnityEngine.Camera)null) return;
        // The camera looks opposite to the target's forward direction, and the right and up axes
        // are rebuilt from world up by cross products so the view stays level.
        UnityEngine.Vector3 cameraVecZ = -mTargetObject.TransformDirection(UnityEngine.Vector3.forward);
        UnityEngine.Vector3 cameraVecX = UnityEngine.Vector3.Cross(UnityEngine.Vector3.up, cameraVecZ);
        UnityEngine.Vector3 cameraVecY = UnityEngine.Vector3.Cross(cameraVecZ, cameraVecX);
        mCameraTransform.right = cameraVecX;
        mCameraTransform.up = cameraVecY;
        mCameraTransform.forward = cameraVecZ;
        // The camera is offset 0.4 units upward and 0.4 units along its own backward-facing
        // forward.
        mCameraTransform.position = mTargetObject.transform.position + mCameraTransform.up * (float)0.4f + mCameraTransform.forward * (float)0.4f;
    }
}
