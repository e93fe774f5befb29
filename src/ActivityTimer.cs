/*
 * One-shot countdown. Tick adds up elapsed time, and once it reaches the interval it marks the
 * timer ended and tells the observer once. Later ticks are ignored until ResetTimer; with interval
 * 2 and ticks of 0.5 it fires on the fourth.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ActivityTimer
{
	private 	float	mTimerInterval	= 9999.999f;
	private		float	mTimePass;
	private	 	bool	mUpdateTimeEnd;
	
	private IActivityTimer mObserver;
	
	public ActivityTimer(IActivityTimer observer, float interval)
	{
		mObserver = observer;
		mTimerInterval = interval;
	}
	
	public virtual void SetTimerInterval(float interval)
	{
		// Changing the interval keeps the elapsed time, so a shorter interval can fire on the next
		// tick.
		mTimerInterval = interval;
	}
	
	public virtual void SetObserver(IActivityTimer observer)
	{
		mObserver = observer;
	}
	
	public virtual bool IsTimeEnd()
	{
		return mUpdateTimeEnd;
	}
	
	public virtual void ResetTimer()
	{
		mTimePass = 0;
		mUpdateTimeEnd = false;
	}
	
	public virtual void Tick(float deltaTime)
	{
		if(true == mUpdateTimeEnd)
		{
			return;
		}
		
		mTimePass += deltaTime;

		if(mTimePass >= mTimerInterval)
		{
			OnUpdateTimeEnd();	
		}
	}
	
	protected virtual void OnUpdateTimeEnd()
	{
		mUpdateTimeEnd = true;
		
		if(null != mObserver)
		{
			mObserver.OnTickTimeEnd(this);
		}
	}
	
}
