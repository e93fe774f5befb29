/*
 * Runs the pre-match countdown. Begin shows a countdown screen effect on the player camera and
 * Update advances a timer. The notify target is told once the timer passes three seconds, and End
 * removes the effect once it passes four. Update does nothing before Begin or after End.
 */
using System;
using UnityEngine;

[Serializable]
public class MatchBeginCountDown
{
	private float COUNT_DOWN_TIME;
	
	private float COUNT_FIN_TIME;
	
	private float mTotalTime;
	
	private float mTickTime;
	
	private bool mIsBegin;
	
	private bool mIsCounting;
	
	private ScreenEffect mEffect;
	
	private INotifyMatchBeginCountDown mNotify;
	
    public MatchBeginCountDown(INotifyMatchBeginCountDown notify)
	{
		COUNT_DOWN_TIME = 3.0f;
		COUNT_FIN_TIME = 4.0f;
		
		mTotalTime = 0.0f;
		mTickTime = 0.0f;
		mIsBegin = false;
		mIsCounting = true;
        mEffect = null;
		
		mNotify = notify;
		
		SEStartCountDown se = new SEStartCountDown();
		se = null;
	}
	
	public virtual void Update(float deltaTime)
	{
		if(!mIsBegin)
			return;
		
		mTickTime += deltaTime;
		// The comparisons are strict: with ticks of 1.0 s, the notify fires at 4.0 and End runs at
		// 5.0. mIsCounting limits the notify to one call per Begin.
		if(mIsCounting && mTickTime > COUNT_DOWN_TIME)
			EndCountDownAndNotify();
		if(mTickTime > COUNT_FIN_TIME)
			End();
	}
	
	public virtual bool IsBegin()
	{
		return mIsBegin;
	}
	
	public virtual void Begin()
	{
		mIsBegin = true;
		mIsCounting = true;
		mTickTime = 0.0f;
		
		PlayerCamera pCamera = CameraManager.Instance().GetPlayerCamera();
		if(pCamera != null)
		{
			Camera camera = pCamera.GetCamera();
			if(camera)
			{
				ScreenCamera sCamera = Singleton<ScreenEffectManager>.Instance().GetScreenCamera(camera);
				mEffect = new SEStartCountDown();
				if(sCamera != null)
					sCamera.AddEffect(mEffect);
			}
		}
	}
	
	public virtual void EndCountDownAndNotify()
	{
		mIsCounting = false;
		
		if(mNotify != null)
			mNotify.OnMatchBeginCountDown();
	}
	
	public virtual void End()
	{
		mIsBegin = false;
		// Removal looks the screen camera up again from the current player camera. If that lookup
		// fails, the effect is only dropped from this object.
		if(mEffect != null)
		{
			PlayerCamera pCamera = CameraManager.Instance().GetPlayerCamera();
			if(pCamera != null)
			{
				Camera camera = pCamera.GetCamera();
				if(camera)
				{
					ScreenCamera sCamera = Singleton<ScreenEffectManager>.Instance().GetScreenCamera(camera);
					if(sCamera != null)
						sCamera.DelEffect(mEffect);
				}
			}
			mEffect = null;
		}
	}
}
