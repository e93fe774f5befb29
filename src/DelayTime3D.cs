using System;

/// <summary>
/// Waits out its duration and changes nothing; Spawn3D pads the shorter action with it.
/// </summary>
[Serializable]
public class DelayTime3D : IntervalAction3D
{
	public static DelayTime3D Create(float duration)
	{
		DelayTime3D action = new DelayTime3D();
		action.InitWithDuration(duration);
		return action;
	}

	public override void Update(float deltaTime) {}

	public override FiniteTimeAction3D Reverse() { return Create(mDuration); }
}
