using System;

/// <summary>
/// Waits for its duration and does nothing; used to space the steps of a sequence.
/// </summary>
[Serializable]
public class UiDelayTime : UiIntervalAction
{
	public static UiDelayTime Create(float duration)
	{
		UiDelayTime delay = new UiDelayTime();
		delay.InitWithDuration(duration);
		return delay;
	}

	public override void Update(float deltaTime)
	{
	}

	public override UiFiniteTimeAction Reverse()
	{
		return Create(mDuration);
	}
}
