/*
 * Wraps an interval action so its progress follows a bounce-out curve. Update passes the incoming
 * progress through GlobalFunc.BounceTime and hands the result to the wrapped action. Reverse
 * builds a bounce-in wrapper around the wrapped action's own reverse.
 */
using System;

[Serializable]
public class UiEaseBounceOut : UiEaseAction
{
	//---------------------------------------------------------------
	//! Create
	//---------------------------------------------------------------
	public static UiEaseBounceOut Create(UiIntervalAction innerAction)
	{
		// Update and Reverse both read mInnerAction, so the wrapper is initialised here, before it
		// can run.
		var bounceOut = new UiEaseBounceOut();
		bounceOut.InitWithAction(innerAction);
		return bounceOut;
	}

	//---------------------------------------------------------------
	//! Update
	//---------------------------------------------------------------
	public override void Update(float deltaTime)
	{
		// Successive parabolic arcs of shrinking height make the motion bounce before settling.
		mInnerAction.Update(GlobalFunc.BounceTime(deltaTime));
	}

	//---------------------------------------------------------------
	//! Reverse
	//---------------------------------------------------------------
	public override UiFiniteTimeAction Reverse()
	{
		UiEaseBounceIn bounceIn;
		// The cast is needed because UiEaseBounceIn.Create takes a UiIntervalAction; it throws if
		// the inner reverse is another kind of UiFiniteTimeAction.
		bounceIn = UiEaseBounceIn.Create((UiIntervalAction)mInnerAction.Reverse());
		return bounceIn;
	}
}
