using System;
using UnityEngine;

/// <summary>
/// Overshoots the end and springs back around it; the period sets how fast it swings.
/// </summary>
[Serializable]
public class UiEaseElasticOut : UiEaseAction
{
	protected float mPeriod = 0.3f;

	public static UiEaseElasticOut Create(UiIntervalAction innerAction)
	{
		return Create(innerAction, 0.3f);
	}

	public static UiEaseElasticOut Create(UiIntervalAction innerAction, float period)
	{
		UiEaseElasticOut ease = new UiEaseElasticOut();
		ease.InitWithAction(innerAction);
		ease.mPeriod = period;
		return ease;
	}

	public override void Update(float deltaTime)
	{
		float t = deltaTime;
		if (t != 0f && t != 1f)
		{
			t = Mathf.Pow(2f, -10f * t) * Mathf.Sin((t - mPeriod / 4f) * Mathf.PI * 2f / mPeriod) + 1f;
		}
		mInnerAction.Update(t);
	}
}
