/*
 * Holds a reference to a camera between Begin and End. IsBegin reports whether a camera is
 * attached, and End clears it.
 */
using UnityEngine;

[System.Serializable]
public class MovieCamera 
{	
	private Camera mCamera;
	
	public MovieCamera()
	{
		
	}
	
	public virtual Camera GetCamera()
	{
		return mCamera;
	}
	
	public virtual bool IsBegin()
	{
		// Unity's overloaded null test also treats a destroyed camera as not attached.
		return mCamera != null;
	}
	
	public virtual void Begin(Camera camera)
	{
		Attach(camera);
	}
	
	public virtual void End()
	{
		Detach();
	}
	
	private void Attach(Camera camera)
	{
		mCamera = camera;
	}
	
	private void Detach()
	{
		if(mCamera)
			mCamera = null;
	}
	
	private void SetPosition(Vector3 pos)
	{
		if(mCamera)
			mCamera.transform.position = pos;
	}
}
