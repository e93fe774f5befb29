using System;
using UnityEngine;

/// <summary>
/// An action that runs over a duration: Step advances the elapsed time and hands Update the
/// progress from 0 to 1.
/// </summary>
[Serializable]
public class UiIntervalAction : UiFiniteTimeAction
{
	protected float mElapsed;

	protected bool mFirstTick;

	public UiIntervalAction()
	{
	}

	public virtual float GetElapsed()
	{
		return mElapsed;
	}

	public virtual bool InitWithDuration(float duration)
	{
		mDuration = duration;
		// A zero duration would divide by zero in Step.
		if (mDuration == 0f)
		{
			mDuration = float.Epsilon;
		}
		mElapsed = 0f;
		mFirstTick = true;
		return true;
	}

	public override bool IsDone()
	{
		return mElapsed >= mDuration;
	}

	public override void StartWithTarget(UiControl target)
	{
		base.StartWithTarget(target);
		mElapsed = 0f;
		mFirstTick = true;
	}

	public override void Step(float deltaTime)
	{
		if (mFirstTick)
		{
			mFirstTick = false;
			mElapsed = 0f;
		}
		else
		{
			mElapsed += deltaTime;
		}
		Update(Mathf.Max(0f, Mathf.Min(1f, mElapsed / Mathf.Max(mDuration, float.Epsilon))));
	}
}
