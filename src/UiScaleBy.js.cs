/*
 * Scales a control by a factor relative to its current scale. It reuses the scale-to fields: the
 * stored end values act as multipliers, and the deltas are recomputed after the base start has
 * read the current scale.
 */
using System;

[Serializable]
public class UiScaleBy : UiScaleTo
{
	//------------------------------------------------------------
	//! Create
	//------------------------------------------------------------
	public static new UiScaleBy Create(float duration, float s)
	{
		UiScaleBy pScaleBy = new UiScaleBy();
		
		pScaleBy.InitWithDuration(duration, s);
		return pScaleBy;
	}

	public static new UiScaleBy Create(float duration, float sx, float sy)
	{
		UiScaleBy pScaleBy = new UiScaleBy();
		
		pScaleBy.InitWithDuration(duration, sx, sy);
		return pScaleBy;
	}
    
	//------------------------------------------------------------
	//! startWithTarget
	//------------------------------------------------------------
	public override void StartWithTarget(UiControl target)
	{
		base.StartWithTarget(target);
		
		// Example: start 2 and factor 1.5 give a delta of 2·1.5 − 2 = 1, ending at 3.
		mDeltaX = mStartScaleX * mEndScaleX - mStartScaleX;
		mDeltaY = mStartScaleY * mEndScaleY - mStartScaleY;
	}

	//------------------------------------------------------------
	//! Recerse
	//------------------------------------------------------------
	public virtual UiFiniteTimeAction Reverse()
	{
		UiScaleBy pScaleBy;
		
		// Reciprocal factors undo the scaling; a factor of 0 gives an infinite reverse factor.
		pScaleBy = Create(mDuration, 1 / mEndScaleX, 1 / mEndScaleY);
		
		return pScaleBy;
	}
}
