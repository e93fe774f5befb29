using System;
using UnityEngine;

/// <summary>
/// Starts fast and slows down exponentially toward the end.
/// </summary>
[Serializable]
public class UiEaseExpOut : UiEaseAction
{
	public static UiEaseExpOut Create(UiIntervalAction innerAction)
	{
		UiEaseExpOut ease = new UiEaseExpOut();
		ease.InitWithAction(innerAction);
		return ease;
	}

	public override void Update(float deltaTime)
	{
		mInnerAction.Update(deltaTime == 1f ? 1f : 1f - Mathf.Pow(2f, -10f * deltaTime));
	}

	public override UiFiniteTimeAction Reverse()
	{
		return UiEaseExpIn.Create((UiIntervalAction)mInnerAction.Reverse());
	}
}
