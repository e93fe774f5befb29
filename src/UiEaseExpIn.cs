/*
 * Hands its inner action 2^(10(t-1)) - 0.001 for each value t it gets, keeping 0 as 0: 0.5 becomes
 * about 0.030 and 1 becomes 0.999. Reverse wraps the reversed inner action in UiEaseExpOut.
 */
using System;
using UnityEngine;

/// <summary>
/// Starts very slowly and speeds up exponentially.
/// </summary>
[Serializable]
public class UiEaseExpIn : UiEaseAction
{
	public static UiEaseExpIn Create(UiIntervalAction innerAction)
	{
		UiEaseExpIn ease = new UiEaseExpIn();
		ease.InitWithAction(innerAction);
		return ease;
	}

	public override void Update(float deltaTime)
	{
		mInnerAction.Update(deltaTime == 0f ? 0f : Mathf.Pow(2f, 10f * (deltaTime - 1f)) - 0.001f);
	}

	public override UiFiniteTimeAction Reverse()
	{
		return UiEaseExpOut.Create((UiIntervalAction)mInnerAction.Reverse());
	}
}
