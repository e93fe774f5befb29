/*
 * Frame-rate counter that averages per-frame rates over one-second windows of real time. It draws
 * the result, with the quality level and screen resolution, in an on-screen box. Update does
 * nothing until Start has been called, and OnGUI shows zero until the first window closes.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class FPS {
	float mUpdateInterval;
	
	uint mFrames;
	float mAccum;
	float mTimeleft;
	float mFps;
	double mLastSample;
	int mGotIntervals;
	
	String mDisplaySettingStr;
	bool mStart;
	
	public FPS ()
	{
		mUpdateInterval = 1.0f;
		mFrames = 0;
		mAccum = 0;
		mFps = 0;
		mGotIntervals = 0;
		mStart = false;
	}
	
	public virtual void Start()
	{	
		mTimeleft = mUpdateInterval;
		mLastSample = Time.realtimeSinceStartup;
		
		mStart = true;
	}
	
	public virtual void Update()
	{
		if(!mStart)
			return;
		
		mFrames++;
		
		//this code is called every MonoBehaviour Update()
		double currentSample = Time.realtimeSinceStartup;
		double delta = currentSample - mLastSample;
		mLastSample = currentSample;
		mTimeleft -= (float)delta;
		// Sums each frame's instantaneous rate (1/delta) rather than counting frames over time; a
		// frame of 0.02 s adds 50.
		mAccum += (float)(1.0 / delta);
		
		//call the code the are below only if we have updates interval has elapsed
		if(mTimeleft <= 0)
		{
			// Example: 30 frames whose rates sum to 1800 give 60. The timer resets to the full
			// interval, so any overshoot past zero is dropped.
			mFps = mAccum / mFrames;
			//reset the stats
			mTimeleft = mUpdateInterval;
			mAccum = 0;
			mFrames = 0;
			mGotIntervals++;
		}
	}
	
	public virtual void OnGUI()
	{
		GUI.depth = int.MinValue;
		if(Event.current.type != EventType.Repaint)
			return;
		GUI.Box(new Rect(Screen.width - 240, 0, 240, 20), mFps.ToString("f2") + " | " + QualitySettings.currentLevel + " | " + Screen.currentResolution.width + "," + Screen.currentResolution.height);
		GUI.Box(new Rect(Screen.width - 340, 0, 100, 20), "Demo");
		if(HotBloodRacing.Instance().IsDebug)
			GUI.Box(new Rect(Screen.width - 80, Screen.height - 20, 80, 20), "Debug");
	}
}
