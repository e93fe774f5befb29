/*
 * Lazily created singleton whose Initialize spawns a persistent scene object carrying a
 * DebugManagerBehaviour and, if the game's ShowFPS flag is set, an FPS counter. That behaviour
 * runs each frame and calls back into this instance's Update while an instance exists.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class DebugManager {
	[NonSerialized]
	static DebugManager				mInstance_;
	[NonSerialized]
	const string 				OBJECT_NAME = "Sys_DebugManager";
	GameObject					mDebugObject;
	DebugManagerBehaviour		mDebugBehaviour;
	FPS							mFPS;
	
	public DebugManager ()
	{
		mDebugObject = null;
		mDebugBehaviour = null;
		mFPS = null;
	}
	
	public static DebugManager Instance()
	{
		if(mInstance_ == null)
			mInstance_ = new DebugManager();
		return mInstance_;
	}
	
	public static void DeleteInstance()
	{
		if(mInstance_ != null)
		{
			mInstance_ = null;
		}
	}
	
	public static bool IsLoadInstance()
	{
		return mInstance_ != null;
	}
	
	public virtual void Initialize()
	{
		mDebugObject = new GameObject(OBJECT_NAME);
		mDebugBehaviour = (DebugManagerBehaviour)mDebugObject.AddComponent(typeof(DebugManagerBehaviour));
		
		GameObject.DontDestroyOnLoad(mDebugObject);
		
		if(HotBloodRacing.Instance().ShowFPS)
			CreateFPS();
	}
	
	public virtual void CreateFPS()
	{
		mFPS = new FPS();
		// Without a behaviour, the counter is started but not handed to anything that updates or
		// draws it.
		if(mDebugBehaviour) mDebugBehaviour.SetFPS(mFPS);
		mFPS.Start();
	}
	
	public virtual void Update(float deltaTime)
	{
		
	}
}
