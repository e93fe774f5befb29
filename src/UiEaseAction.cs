using System;

/// <summary>
/// An eased action: it wraps an inner interval action and hands it a reshaped progress.
/// </summary>
[Serializable]
public class UiEaseAction : UiIntervalAction
{
	protected UiIntervalAction mInnerAction;

	public UiEaseAction()
	{
	}

	public virtual bool InitWithAction(UiIntervalAction action)
	{
		if (action == null || !InitWithDuration(action.GetDuration()))
		{
			return false;
		}
		mInnerAction = action;
		return true;
	}

	public virtual UiIntervalAction GetInnerAction()
	{
		return mInnerAction;
	}

	public override void StartWithTarget(UiControl target)
	{
		base.StartWithTarget(target);
		mInnerAction.StartWithTarget(mTarget);
	}

	public override void Stop()
	{
		mInnerAction.Stop();
		base.Stop();
	}

	public override void Update(float deltaTime)
	{
		mInnerAction.Update(deltaTime);
	}

	public override UiFiniteTimeAction Reverse()
	{
		return mInnerAction.Reverse();
	}
}
