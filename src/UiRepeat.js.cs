/*
 * Plays an inner interval action a set number of times within one overall duration. The repeat's
 * progress is split into equal slices, one per run. Update finishes and restarts the inner action
 * each time the progress passes a slice boundary, and otherwise feeds it progress for the current
 * run. IsDone reports completion once the count of finished runs reaches the target.
 */
using System;

[Serializable]
public class UiRepeat : UiIntervalAction
{
	protected UiIntervalAction mInnerAction;
	/// <summary>
	/// Number of runs to finish.
	/// </summary>
	protected uint mTimes;
	/// <summary>
	/// Runs finished so far.
	/// </summary>
	protected uint mTotal;
	/// <summary>
	/// Repeat progress at which the current run ends.
	/// </summary>
	protected float mNextDt;
	protected bool mbActionInstant;
	
	//------------------------------------------------------------
	//! Constructor
	//------------------------------------------------------------
	public UiRepeat() {}

	//------------------------------------------------------------
	//! Create
	//------------------------------------------------------------
	public static UiRepeat Create(UiIntervalAction action, uint times)
	{
		UiRepeat pRepeat;
		
		pRepeat = new UiRepeat();
		pRepeat.InitWithAction(action, times);

		return pRepeat;
	}

	//------------------------------------------------------------
	//! InitWithAction
	//------------------------------------------------------------
	public virtual bool InitWithAction(UiIntervalAction action, uint times)
	{		
	    // Example: a 0.5 s inner action repeated 4 times gives 2 s.
	    float d = action.GetDuration() * times;
	    
		if(base.InitWithDuration(d))
		{
			mTimes = times;
			mInnerAction = action;
	
			mbActionInstant = action.GetType() == typeof(UiInstantAction);
	
			//means last frame will be ignored
			if(mbActionInstant)
				--mTimes;
				
			mTotal = 0;
			return true;	
		}
		return false;
	}
	
	//------------------------------------------------------------
	//! StartWithTarget
	//------------------------------------------------------------
	public override void StartWithTarget(UiControl target)
	{
		mTotal = 0;
		// The first boundary is one slice: a 0.5 s inner action in a 2 s repeat gives 0.25.
		mNextDt = mInnerAction.GetDuration() / mDuration;
		
		base.StartWithTarget(target);
		
		if(mInnerAction != null)
			mInnerAction.StartWithTarget(target);
	}

	//------------------------------------------------------------
	//! Update
	//------------------------------------------------------------
	public override void Update(float dt)
	{
		if (dt >= mNextDt)
		{
			// Each boundary passed finishes the run at progress 1, restarts it and moves the
			// boundary on by one slice. A large progress jump can pass several boundaries in one
			// call.
			while (dt > mNextDt && mTotal < mTimes)
			{
				mInnerAction.Update(1.0f);
				mTotal++;
	
				mInnerAction.Stop();
				mInnerAction.StartWithTarget(mTarget);
				
				mNextDt += mInnerAction.GetDuration() / mDuration;			
			}
			
			// fix for an incorrect end value of the repeat
			if (dt >= 1.0f && mTotal < mTimes) 
			{
				// The loop needs dt strictly above the boundary, so at dt exactly 1 the last
				// boundary is not passed; the last run is counted here instead.
				mTotal++;
			}
			
			// don't set a instantaction back or update it, it has no use because it has no duration
			if (!mbActionInstant)
			{
				if (mTotal == mTimes)
				{
					mInnerAction.Update(1);
					mInnerAction.Stop();
				}
				else
				{
					// prevent jerk, use right update
					mInnerAction.Update(dt - (mNextDt - mInnerAction.GetDuration() / mDuration));
				}
			}
		}
		else
		{
			// Before the first boundary the inner progress is dt·mTimes wrapped into [0, 1).
			// Example: dt 0.1 with 4 runs gives 0.4.
			mInnerAction.Update(dt * mTimes % 1.0f);
		}
	}

	public override bool IsDone()
	{
		return mTimes == mTotal;
	}
}
