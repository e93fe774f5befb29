using System;
using UnityEngine;

/// <summary>
/// Spins the effect actor's object about RotateAxis at RotateSpeed degrees a second while the part
/// runs; Coordinate picks the object's own axis (relative) or the world axis.
/// </summary>
[Serializable]
public class CEERotate : CoEffectElement
{
	protected int mCoordinate;
	protected Vector3 mAxis = Vector3.up;
	protected float mSpeed;

	public CEERotate(CoEffect owner) : base(owner)
	{
	}

	public override bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{
		mCoordinate = (int)cfg.GetFloat("Coordinate");
		mSpeed = cfg.GetFloat("RotateSpeed");
		CDArray axis = cfg.GetArray("RotateAxis");
		if (axis != null)
			mAxis = new Vector3(axis.GetFloat(0), axis.GetFloat(1), axis.GetFloat(2));
		return true;
	}

	public override void InternalUpdate(float deltaTime)
	{
		CoEffectActor actor = GetActor(mEffectActorID);
		GameObject obj = actor != null ? actor.GetActor() : null;
		if (obj == null) return;
		Transform t = obj.transform;
		Vector3 axis = mCoordinate == (int)EffectCoordinateType.ECT_Relative ? t.rotation * mAxis : mAxis;
		t.rotation = Quaternion.AngleAxis(mSpeed * deltaTime, axis) * t.rotation;
	}
}
