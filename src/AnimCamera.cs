/*
 * Wraps one Unity Camera reference. CreateAnimCamera builds a new "AnimCamera" GameObject, adds a
 * Camera component and attaches it. Attach and Detach swap the held camera, and Update forwards to
 * an empty per-frame hook.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimCamera
{
	public AnimCamera()
	{
		mCamera		= null;
	}

	public static AnimCamera CreateAnimCamera()
	{
		AnimCamera cam				= new AnimCamera();
		
		GameObject animCameraObj	= new GameObject("AnimCamera");
		Camera animCamera			= animCameraObj.AddComponent<Camera>();
		// Returns null instead of a wrapper with no camera when the component could not be added.
		if (!animCamera)
		{
			DebugLog.Error("Create Anim-Camera Failed!!!!");
			
			return null;
		}
		cam.Attach(animCamera);
		
		return cam;
	}
	
	//	--------------------------------------------------
	
	public virtual GameObject GetGameObject()
	{
		// Unity's overloaded bool test also treats a destroyed camera as missing, so this returns
		// null after the camera object is destroyed, not only after Detach.
		if (!mCamera)
			return null;
		
		return mCamera.gameObject;
	}
	
	//	--------------------------------------------------
	
	public virtual Camera GetCamera()
	{
		return mCamera;
	}
	
	//	--------------------------------------------------
	
	public virtual void Update(float deltaTime)
	{
		OnUpdate(deltaTime);
	}
	
	//	--------------------------------------------------
	
	public virtual void Attach(Camera cam)
	{
		mCamera		= cam;
	}
	
	public virtual void Detach()
	{
		mCamera		= null;
	}

	// --------------------------------------------------

	private void OnUpdate(float deltaTime)
	{
	}
	
	private Camera				mCamera;
}
