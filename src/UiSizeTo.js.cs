/*
 * Animates a control's width and height linearly from their values at start to fixed end sizes.
 * StartWithTarget reads the current size and stores the difference per axis. Update sets the start
 * plus the difference times progress, so the size reaches the end values at progress 1.
 */
using System;
using UnityEngine;

[Serializable]
public class UiSizeTo : UiIntervalAction
{
	protected float mSizeX;
	protected float mSizeY;
	
	/// <summary>
	/// Width and height read from the control when the action starts.
	/// </summary>
	protected float mStartSizeX;
	protected float mStartSizeY;
	
	/// <summary>
	/// Target size per axis; it stays at 1 if no init is called.
	/// </summary>
	protected float mEndSizeX;
	protected float mEndSizeY;
	/// <summary>
	/// End minus start per axis, set at start.
	/// </summary>
	protected float mDeltaX;
	protected float mDeltaY;

	public UiSizeTo() {
		mSizeX = 1.0f;
		mSizeY = 1.0f;
		
		mStartSizeX = 1.0f;
		mStartSizeY = 1.0f;
		
		mEndSizeX = 1.0f;
		mEndSizeY = 1.0f;
	}
	
	//------------------------------------------------------------
	//! Create
	//------------------------------------------------------------
	public static UiSizeTo Create(float duration, float s)
	{
		UiSizeTo pSizeTo;

		pSizeTo = new UiSizeTo();
		pSizeTo.InitWithDuration(duration, s);
		
		return pSizeTo;
	}

	public static UiSizeTo Create(float duration, float sx, float sy)
	{
		UiSizeTo pSizeTo;

		pSizeTo = new UiSizeTo();
		pSizeTo.InitWithDuration(duration, sx, sy);
		
		return pSizeTo;
	}

	//------------------------------------------------------------
	//! InitWithDuration
	//------------------------------------------------------------
	public virtual bool InitWithDuration(float duration, float s)
	{
		// The single-value form gives the same width and height.
		return InitWithDuration(duration, s, s);
	}
	
	public virtual bool InitWithDuration(float duration, float sx, float sy)
	{
		if(base.InitWithDuration(duration))
		{
			mEndSizeX = sx;
			mEndSizeY = sy;
			
			return true;
		}
		return false;
	}
	
	//------------------------------------------------------------
	//! StartWithTarget
	//------------------------------------------------------------
	public override void StartWithTarget(UiControl target)
	{
	    // A null target returns before the base start, so nothing is bound and no start size is
	    // read.
	    if (target == null)
	    	return;
	    
		base.StartWithTarget(target);
		
		Vector2 scale = target.GetPivotScale();
		// Example: width 100 and end 300 give a delta of 200, so progress 0.25 sets 150.
		mStartSizeX = target.GetWidth();
		mStartSizeY = target.GetHeight();
		
		mDeltaX = mEndSizeX - mStartSizeX;
		mDeltaY = mEndSizeY - mStartSizeY;
	}
	
	//------------------------------------------------------------
	//! Update
	//------------------------------------------------------------
	public override void Update(float deltaTime)
	{
		if(mTarget != null) {
			// Width and height are set separately from their own start and delta.
			mTarget.SetWidth(mStartSizeX + mDeltaX * deltaTime);
			mTarget.SetHeight(mStartSizeY + mDeltaY * deltaTime);
		}
	}
}
