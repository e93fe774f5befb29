/*
 * Per-frame driver on the debug object. Each Update advances the FPS counter, if one was set, and
 * passes the frame time to the DebugManager singleton; OnGUI draws the counter.
 */
using System;
using UnityEngine;

[Serializable]
public class DebugManagerBehaviour : MonoBehaviour {	
	FPS						mFPS;
	
	public DebugManagerBehaviour ()
	{
		mFPS = null;
	}
	
	public virtual void SetFPS(FPS fps)
	{
		mFPS = fps;
	}
	
	public virtual void Awake () {
	}
	
	public virtual void Start () {
	}
	
	public virtual void Update () {
		float deltaTime = Time.deltaTime;
		
		if(mFPS != null)
			mFPS.Update();
		
		// Checked first so that Instance() does not recreate a manager after DeleteInstance.
		if(DebugManager.IsLoadInstance())
			DebugManager.Instance().Update(deltaTime);
	}
	
	public virtual void OnGUI()
	{
		if(mFPS != null)
			mFPS.OnGUI();
	}
}
