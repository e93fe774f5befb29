using System;
using UnityEngine;

/// <summary>
/// Bounces at the start: the mirror of a bounce that settles at the end.
/// </summary>
[Serializable]
public class UiEaseBounceIn : UiEaseAction
{
	public static UiEaseBounceIn Create(UiIntervalAction innerAction)
	{
		UiEaseBounceIn ease = new UiEaseBounceIn();
		ease.InitWithAction(innerAction);
		return ease;
	}

	public override void Update(float deltaTime)
	{
		mInnerAction.Update(1f - GlobalFunc.BounceTime(1f - deltaTime));
	}

	public override UiFiniteTimeAction Reverse()
	{
		return UiEaseBounceOut.Create((UiIntervalAction)mInnerAction.Reverse());
	}
}
