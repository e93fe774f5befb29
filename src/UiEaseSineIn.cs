using System;
using UnityEngine;

/// <summary>
/// Starts slowly along a quarter sine wave.
/// </summary>
[Serializable]
public class UiEaseSineIn : UiEaseAction
{
	public static UiEaseSineIn Create(UiIntervalAction innerAction)
	{
		UiEaseSineIn ease = new UiEaseSineIn();
		ease.InitWithAction(innerAction);
		return ease;
	}

	public override void Update(float deltaTime)
	{
		mInnerAction.Update(1f - Mathf.Cos(deltaTime * Mathf.PI * 0.5f));
	}
}
