/*
 * Base for timed camera keys. It reads StartTime and Duration, and on each Tick it calls Activate
 * once, then InternalUpdate, then adds the delta to its elapsed time and calls Deactivate when
 * finished. Subclasses override these hooks. Create maps type 1 to MCKMovePos, type 2 to
 * MCKPlayerLook and anything else to null.
 */
using UnityEngine;

[System.Serializable]
public class McKey 
{
	protected McKeyType mMcType;
	
	protected float mStartTime;
	
	protected float mDuration;
	
	protected float mEscapedTime;
	
	protected bool mIsStarted;
	
	protected bool mIsFinished;
	
	public McKey()
	{
		mMcType = McKeyType.Unknow;
	}
	
	public virtual bool Initialize(PDTable cfg)
	{
		mStartTime = cfg.GetFloat("StartTime");
		mDuration = cfg.GetFloat("Duration");
		return InternalInit(cfg);
	}
	
	public virtual float GetStartTime()
	{
		return mStartTime;
	}
	
	public virtual bool IsFinished()
	{
		return mIsFinished;
	}
	
	public virtual void Tick(float deltaTime)
	{
		if(mIsFinished)
			return;
		
		if(!mIsStarted)
		{
			Activate();
			mIsStarted = true;
		}
		
		InternalUpdate(deltaTime);
		CheckFinished(deltaTime);
		if(mIsFinished)
			Deactivate();
	}
	
	protected virtual bool CheckFinished(float deltaTime)
	{
		mEscapedTime += deltaTime;
		// Duration 0 finishes on the first tick, so Activate, InternalUpdate and Deactivate all
		// run in that one call. A negative duration never finishes.
		if(mDuration >= 0.0f && mEscapedTime >= mDuration)
			mIsFinished = true;
		
		return mIsFinished;
	}
	
	//===========================
	
	public virtual bool InternalInit(PDTable cfgTable)
	{
		return true;
	}
	
	public virtual void Activate()
	{
		
	}
	
	public virtual void Deactivate()
	{
		
	}
	
	public virtual void InternalUpdate(float deltaTime)
	{
		
	}
	
	//==============================
	
	public static McKey Create(int type)
	{
		int mkType = type;
		return mkType == 1 ? (McKey)(new MCKMovePos()) :
				mkType == 2 ? (McKey)(new MCKPlayerLook()) :
				null;
		
	}
	
	//==========================
	
	protected virtual Camera GetCamera()
	{
		return Camera.main;
	}
	
	protected virtual Player GetPlayer(int id)
	{
		return PlayerManager.Instance().GetPlayer(id);
	}
}
