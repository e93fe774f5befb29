/*
 * Raises a control's alpha to 1 as the progress goes from 0 to 1, starting from mFadeFrom, which
 * is 0 by default. StartWithTarget asks the control to stop its current fade before this one
 * drives the alpha. Reverse yields a UiFadeOut with the same duration that ends at the alpha this
 * fade began from.
 */
using System;

[Serializable]
public class UiFadeIn : UiIntervalAction
{
		/// <summary>
		/// Alpha at progress 0; Update scales the remaining range so the alpha always reaches 1 at
		/// progress 1.
		/// </summary>
		protected float mFadeFrom;

		//------------------------------------------------------------
		//! Create
		//------------------------------------------------------------
		public static UiFadeIn Create(float duration)
		{
			return Create(duration, 0);
		}

		public static UiFadeIn Create(float duration, float fadeFrom)
		{
			UiFadeIn pFadeIn;
		
			pFadeIn = new UiFadeIn();
			pFadeIn.InitWithDuration(duration);
			pFadeIn.SetFadeFrom(fadeFrom);
			
			return pFadeIn;
		}

		//------------------------------------------------------------
		//! Update
		//------------------------------------------------------------
		public override void Update(float deltaTime)
		{
			if(mTarget == null)
				return;
			
			// With mFadeFrom 0 both branches give the same value. Example: mFadeFrom 0.4 at
			// progress 0.5 gives 0.4 + 0.5·0.6 = 0.7.
			if (mFadeFrom == 0)
				mTarget.SetAlpha(deltaTime);
			else
				mTarget.SetAlpha(mFadeFrom + deltaTime * (1.0f - mFadeFrom));
		}

		//-------------------------------------------------------------
		//! StartWithTarget
		//-------------------------------------------------------------
		public override void StartWithTarget(UiControl target)
		{
			// A null target returns before the base start, so this call binds nothing and
			// StopFadeAnim is never reached.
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
			// mFadeFrom becomes the fade-out's end alpha, since UiFadeOut reaches its mFadeTo at
			// progress 1.
			UiFadeOut pOut = UiFadeOut.Create(mDuration, mFadeFrom);
			return pOut;
		}

		//------------------------------------------------------------
		//! SetFadeFrom
		//------------------------------------------------------------
		public virtual void SetFadeFrom(float fadeFrom)
		{
			mFadeFrom = fadeFrom;
		}
}
