/*
 * A singleton registry of CameraObj instances under ids handed out from 1 upward and never reused.
 * CreateCamera makes and registers a camera; by default it is a perspective camera named
 * ViewportCamera. Remove destroys the camera and drops its id; an unknown id does nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes and removes the cameras of the UI viewports, by id.
/// </summary>
[Serializable]
public class ViewportCameraManager : Singleton<ViewportCameraManager>
{
	private Dictionary<int, CameraObj> mCameras = new Dictionary<int, CameraObj>();
	private int mNextId = 1;

	public virtual CameraObj CreateCamera()
	{
		return CreateCamera("ViewportCamera", Camera_Type.Perspective);
	}

	public virtual CameraObj CreateCamera(string name, Camera_Type type)
	{
		CameraObj cam = new CameraObj(mNextId++, name, type);
		mCameras.Add(cam.GetId(), cam);
		return cam;
	}

	public virtual void Remove(int id)
	{
		CameraObj cam;
		if (!mCameras.TryGetValue(id, out cam)) return;
		cam.Destroy();
		mCameras.Remove(id);
	}
}
