using System;
using UnityEngine;

/// <summary>
/// A camera made for a UI viewport (a model shown inside a page), with its id in the manager.
/// </summary>
[Serializable]
public class CameraObj
{
	protected int mId;
	protected Camera_Type mType;
	public Camera mCamera;

	public CameraObj(int id, string name, Camera_Type type)
	{
		mId = id;
		mType = type;
		GameObject go = new GameObject(name);
		mCamera = go.AddComponent<Camera>();
		mCamera.orthographic = type == Camera_Type.Orthographic;
	}

	public virtual int GetId() { return mId; }
	public virtual Camera GetCamera() { return mCamera; }
	public virtual void SetAspect(float aspect) { mCamera.aspect = aspect; }
	public virtual void SetCullingMask(int mask) { mCamera.cullingMask = mask; }
	public virtual void SetPixelRect(Rect rect) { mCamera.pixelRect = rect; }
	public virtual void SetPosition(Vector3 pos) { mCamera.transform.position = pos; }
	public virtual void SetRotation(Quaternion rot) { mCamera.transform.rotation = rot; }

	// The field of view, or the half height of an orthographic camera.
	public virtual void SetCameraSize(float size)
	{
		if (mType == Camera_Type.Orthographic)
			mCamera.orthographicSize = size;
		else
			mCamera.fieldOfView = size;
	}

	public virtual void SetClipPlane(float near, float far)
	{
		mCamera.nearClipPlane = near;
		mCamera.farClipPlane = far;
	}

	public virtual void Destroy()
	{
		if (mCamera)
			UnityEngine.Object.Destroy(mCamera.gameObject);
		mCamera = null;
	}
}
