/*
 * Blends a label's text colour from mStartColor to mEndColor while it is visible, and can fade
 * text, edge and shadow alpha to zero at the same time; when the interval ends it restarts if
 * looping and hides otherwise.
 */
using UnityEngine;
[System.Serializable]
public class UiAnimLabel : UiLabel
{
	public Color mStartColor;
	public Color mEndColor;
	public float mTimeInterval = 1.0f;
	public bool mIsLoop = false;
	public bool mAnimFadeOut = true;
	
	public override void Tick( float deltaTime )
	{
		base.Tick (deltaTime);
		
		if(IsVisible ())
		{
			mTimePass += deltaTime;
			if(mTimePass <= mTimeInterval)
			{
				// The blend fraction runs from 0 to 1; with a 1.0 interval, 0.25 s elapsed gives a
				// quarter-way blend.
				_textColor = Color.Lerp(mStartColor, mEndColor, mTimePass/mTimeInterval);
				if(mAnimFadeOut)
				{
					_textColor.a = Mathf.Lerp(1, 0, mTimePass / mTimeInterval);
					_edgeSetting._edgeColor.a = Mathf.Lerp(1, 0, mTimePass / mTimeInterval);
					_shadowSetting._shadowColor.a = Mathf.Lerp(1, 0, mTimePass / mTimeInterval);
				}
			}
			else
			{
				if(mIsLoop)
					Reset();
				else
					Hide();
			}	
		}
	}
	
	public virtual void ResetToShow()
	{
		Reset();
		Show();
	}
	
	public virtual void Reset()
	{
		mTimePass = 0.0f;
		_Alpha = 1.0f;
		_textColor = mStartColor;
		_edgeSetting._edgeColor.a = 1.0f;
		_shadowSetting._shadowColor.a = 1.0f;
	}
	
	private float mTimePass = 0.0f;
}
