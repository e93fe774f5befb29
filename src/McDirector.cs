/*
 * Plays one camera sequence built from a McCfg table. Each Tick activates the keys whose start
 * time falls inside this tick, ticks every activated key, then advances the director's clock and
 * marks it finished once the duration is reached. Activated keys stay in the list and stop
 * themselves when their own duration ends. Terminate deactivates any key still running.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class McDirector 
{
	protected int mTemplateID;
	
	protected float mDuration;
	
	protected float mEscapedTime;
	
	protected bool mIsFinished;
	
	protected List<McKey> mKeys;
	
	protected List<McKey> mActivatedKeys;
	
	public McDirector()
	{
		mTemplateID = -1;
		mKeys = new List<McKey>();
		mActivatedKeys = new List<McKey>();
	}
	
	public virtual bool Initialize(McCfg cfg)
	{
		PDTable paramTable = cfg.GetParam();
		
		mTemplateID = paramTable.GetInt("ID");
		mDuration = paramTable.GetFloat("Duration");
		PDArray mkList = paramTable.GetArray("Keys");
		for(int i = 0; i < mkList.GetCount(); ++i)
		{
			PDTable mk = mkList.GetTable(i);
			if(mk != null)
			{
				int type = mk.GetInt("Type");
				McKey key = McKey.Create(type);
				if(key != null)
				{
					// Keys with an unknown Type, for which Create returns null, and keys whose
					// Initialize fails are dropped without notice.
					if(!key.Initialize(mk))
						continue;

					mKeys.Add(key);
				}
			}
		}
		
		return true;
	}
	
	public virtual bool IsFinished()
	{
		return mIsFinished;
	}
	
	public virtual float GetDuration()
	{
		return mDuration;
	}
	
	//===================
		
	public virtual void Terminate()
	{
		for(int i = 0; i < mActivatedKeys.Count; ++i)
		{
			McKey key = mActivatedKeys[i];
			if(key != null && !key.IsFinished())
				key.Deactivate();
		}
		
		mActivatedKeys.Clear();
		mKeys.Clear();
	}
	
	public virtual void Tick(float deltaTime)
	{
		if(mIsFinished)
			return;
		
		CheckKeyStatus(deltaTime);
		for(int i = 0; i < mActivatedKeys.Count; ++i)
			mActivatedKeys[i].Tick(CaclDeltaTime(deltaTime, mActivatedKeys[i]));
		
		CheckFinished(deltaTime);
	}
	
	protected virtual void CheckKeyStatus(float deltaTime)
	{
		McKey key = null;
		for(int i = 0; i < mKeys.Count; ++i)
		{
			key = mKeys[i];
			if(key.IsFinished())
				continue;
			
			if(CanActiveKey(deltaTime, key))			
				mActivatedKeys.Add(key);
		}
	}
	
	protected virtual bool CanActiveKey(float deltaTime, McKey key)
	{
		float t = key.GetStartTime();
		// True only when the start time lies in [elapsed, elapsed + deltaTime), so each key is
		// added once. A negative start time never falls inside any window.
		return !(mEscapedTime > t || mEscapedTime + deltaTime <= t);
	}
	
	protected virtual float CaclDeltaTime(float deltaTime, McKey key)
	{
		float t = key.GetStartTime();
		// A key that starts inside this tick gets only the part of the tick after its start:
		// elapsed 1.0, delta 0.1 and start 1.04 give 0.06.
		return (mEscapedTime > t || mEscapedTime + deltaTime <= t) ? deltaTime : (mEscapedTime + deltaTime - t);
	}
	
	protected virtual void CheckFinished(float deltaTime)
	{
		mEscapedTime += deltaTime;
		// A duration of zero or less keeps the director running until it is terminated.
		if(mDuration <= 0)
			return;
		
		if(mEscapedTime >= mDuration)
			mIsFinished = true;
	}
}
