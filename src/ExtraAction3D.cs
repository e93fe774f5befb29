using System;

/// <summary>
/// Does nothing when updated or stepped; it pads a one-action Sequence3D or Spawn3D to two slots.
/// </summary>
[Serializable]
public class ExtraAction3D : IntervalAction3D
{
	public static ExtraAction3D Create()
	{
		return new ExtraAction3D();
	}

	public override void Update(float deltaTime) {}

	public override void Step(float deltaTime) {}

	public override FiniteTimeAction3D Reverse() { return Create(); }
}
