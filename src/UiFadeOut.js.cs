/*
 * Lowers a control's alpha from 1 to mFadeTo, which is 0 by default, as the progress goes from 0
 * to 1. The alpha starts at 1 whatever the control showed before. Starting the action asks the
 * control to stop its current fade. Reverse returns a UiFadeIn that climbs from mFadeTo back to 1
 * over the same duration.
 */
using System;

[Serializable]
public class UiFadeOut : UiIntervalAction
{
	protected float mFadeTo;

	//------------------------------------------------------------
	//! Create
	//------------------------------------------------------------
	public static UiFadeOut Create(float duration)
	{
		return Create(duration, 0);
	}

	public static UiFadeOut Create(float duration, float fadeTo)
	{
		UiFadeOut pFadeOut;
		
		pFadeOut = new UiFadeOut();
		pFadeOut.InitWithDuration(duration);
		pFadeOut.SetFadeTo(fadeTo);
		
		return pFadeOut;
	}

	//------------------------------------------------------------
	//! Update
	//------------------------------------------------------------
	public override void Update(float deltaTime)
	{
		if(mTarget == null)
			return;

		// The first branch is the second formula with mFadeTo 0. Example: mFadeTo 0.25 at progress
		// 0.5 gives 1 − 0.5·0.75 = 0.625.
		if (mFadeTo == 0)
			mTarget.SetAlpha(1.0f - deltaTime);
		else
			mTarget.SetAlpha(1.0f - deltaTime * (1.0f - mFadeTo));
	}

	//-------------------------------------------------------------
	//! StartWithTarget
	//-------------------------------------------------------------
	public override void StartWithTarget(UiControl target)
	{
		// A null target returns before the base start, so nothing is bound and no fade is stopped.
		if (target == null)
			return;
	
		base.StartWithTarget(target);
		target.StopFadeAnim();
	}

	//------------------------------------------------------------
	//! Recerse
	//------------------------------------------------------------
	public override UiFiniteTimeAction Reverse()
	{
		// mFadeTo becomes the fade-in's start alpha, so the reverse climbs from where this fade
		// ends.
		UiFadeIn pIn = UiFadeIn.Create(mDuration, mFadeTo);
			
		return pIn;
	}

	//------------------------------------------------------------
	//! SetFadeTo
	//------------------------------------------------------------
	public virtual void SetFadeTo(float fadeTo)
	{
		mFadeTo = fadeTo;
	}
}
