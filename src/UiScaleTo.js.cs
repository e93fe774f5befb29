/*
 * Animates a control's pivot scale linearly from its value at start to fixed end values on each
 * axis. StartWithTarget reads the current scale and stores the difference per axis. Update sets
 * the start plus the difference times progress, so the scale reaches the end values at progress 1.
 */
using System;
using UnityEngine;

[Serializable]
public class UiScaleTo : UiIntervalAction
{
	protected float mScaleX;
	protected float mScaleY;
	
	/// <summary>
	/// Scale read from the control when the action starts.
	/// </summary>
	protected float mStartScaleX;
	protected float mStartScaleY;
	
	/// <summary>
	/// Target scale per axis; it stays at 1 if no init is called.
	/// </summary>
	protected float mEndScaleX;
	protected float mEndScaleY;
	/// <summary>
	/// End minus start, set at start; subclasses may redefine it after the base start.
	/// </summary>
	protected float mDeltaX;
	protected float mDeltaY;

	public UiScaleTo() {
		mScaleX = 1.0f;
		mScaleY = 1.0f;
		
		mStartScaleX = 1.0f;
		mStartScaleY = 1.0f;
		
		mEndScaleX = 1.0f;
		mEndScaleY = 1.0f;
	}
	
	//------------------------------------------------------------
	//! Create
	//------------------------------------------------------------
	public static UiScaleTo Create(float duration, float s)
	{
		UiScaleTo pScaleTo;

		pScaleTo = new UiScaleTo();
		pScaleTo.InitWithDuration(duration, s);
		
		return pScaleTo;
	}

	public static UiScaleTo Create(float duration, float sx, float sy)
	{
		UiScaleTo pScaleTo;

		pScaleTo = new UiScaleTo();
		pScaleTo.InitWithDuration(duration, sx, sy);
		
		return pScaleTo;
	}

	//------------------------------------------------------------
	//! InitWithDuration
	//------------------------------------------------------------
	public virtual bool InitWithDuration(float duration, float s)
	{
		// The uniform form uses the same factor on both axes.
		return InitWithDuration(duration, s, s);
	}
	
	public virtual bool InitWithDuration(float duration, float sx, float sy)
	{
		if(base.InitWithDuration(duration))
		{
			mEndScaleX = sx;
			mEndScaleY = sy;
			
			return true;
		}
		return false;
	}
	
	//------------------------------------------------------------
	//! StartWithTarget
	//------------------------------------------------------------
	public override void StartWithTarget(UiControl target)
	{
	    // A null target returns before the base start, so this call binds nothing and records no
	    // start scale.
	    if (target == null)
	    	return;
	    
		base.StartWithTarget(target);
		
		Vector2 scale = target.GetPivotScale();
		mStartScaleX = scale.x;
		mStartScaleY = scale.y;
		
		// Example: start 0.5 and end 2 give a delta of 1.5, so progress 0.5 sets 1.25.
		mDeltaX = mEndScaleX - mStartScaleX;
		mDeltaY = mEndScaleY - mStartScaleY;
	}
	
	//------------------------------------------------------------
	//! Update
	//------------------------------------------------------------
	public override void Update(float deltaTime)
	{
		if(mTarget != null)
			mTarget.SetPivotScale(mStartScaleX + mDeltaX * deltaTime, mStartScaleY + mDeltaY * deltaTime);
	}
}
