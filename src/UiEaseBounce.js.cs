using System;

[Serializable]
public class UiEaseBounceOut : UiEaseAction
{
	//---------------------------------------------------------------
	//! Create
	//---------------------------------------------------------------
	public static UiEaseBounceOut Create(UiIntervalAction innerAction)
	{
		var bounceOut = new UiEaseBounceOut();
		bounceOut.InitWithAction(innerAction);
		return bounceOut;
	}

	//---------------------------------------------------------------
	//! Update
	//---------------------------------------------------------------
	public override void Update(float deltaTime)
	{
		// The constant sets how far the curve overshoots before settling. Shifting t by one keeps
		// both ends fixed: t=0 gives (-1)²·(2.70158·(-1)+1.70158)+1 = 0, and t=1 gives 1.
		float tmp = 1.70158f;
		deltaTime -= 1;

		mInnerAction.Update(deltaTime * deltaTime * ((tmp + 1) * deltaTime + tmp) + 1);
	}

	//---------------------------------------------------------------
	//! Reverse
	//---------------------------------------------------------------
	public override UiFiniteTimeAction Reverse()
	{
		UiEaseBounceIn bounceIn;
		bounceIn = UiEaseBounceIn.Create((UiIntervalAction)mInnerAction.Reverse());
		return bounceIn;
	}
}
