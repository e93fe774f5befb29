using System;

/// <summary>
/// Runs an interval action again and again until it is stopped; never done.
/// </summary>
[Serializable]
public class UiRepeatForever : UiIntervalAction
{
	protected UiIntervalAction mInnerAction;

	public static UiRepeatForever Create(UiAction action)
	{
		UiRepeatForever repeat = new UiRepeatForever();
		repeat.mInnerAction = action as UiIntervalAction;
		return repeat;
	}

	public virtual UiIntervalAction GetInnerAction()
	{
		return mInnerAction;
	}

	public override void StartWithTarget(UiControl target)
	{
		base.StartWithTarget(target);
		mInnerAction.StartWithTarget(target);
	}

	public override void Stop()
	{
		mInnerAction.Stop();
		base.Stop();
	}

	/// <summary>
	/// When a run ends, the time it overshot is carried into the next run, so the pace stays even.
	/// </summary>
	public override void Step(float deltaTime)
	{
		mInnerAction.Step(deltaTime);
		if (mInnerAction.IsDone())
		{
			float diff = mInnerAction.GetElapsed() - mInnerAction.GetDuration();
			mInnerAction.StartWithTarget(mTarget);
			// The first step after a start only marks the start.
			mInnerAction.Step(0f);
			mInnerAction.Step(diff);
		}
	}

	public override bool IsDone()
	{
		return false;
	}

	public override UiFiniteTimeAction Reverse()
	{
		return Create(mInnerAction.Reverse());
	}
}
