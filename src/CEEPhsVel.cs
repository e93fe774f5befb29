using System;
using UnityEngine;

/// <summary>
/// Adds a velocity to the effect actor once, when the part starts. The Velocity array wins over
/// the RunTimeVelocity value; Coordinate picks the actor's own axes (relative) or world axes.
/// </summary>
[Serializable]
public class CEEPhsVel : CoEffectElement
{
	protected int mCoordinate;
	protected Vector3 mVelocity;

	public CEEPhsVel(CoEffect owner) : base(owner)
	{
	}

	public override bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{
		mCoordinate = (int)cfg.GetFloat("Coordinate");
		CDArray vel = cfg.GetArray("Velocity");
		if (vel != null)
			mVelocity = new Vector3(vel.GetFloat(0), vel.GetFloat(1), vel.GetFloat(2));
		else
			mVelocity = desc.GetRTVector(cfg.GetString("RunTimeVelocity"));
		return true;
	}

	public override void Activate()
	{
		CoEffectActor actor = GetActor(mEffectActorID);
		if (actor == null) return;
		if (mCoordinate == (int)EffectCoordinateType.ECT_Relative)
			actor.AddLocalVelocity(mVelocity);
		else
			actor.AddGlobalVelocity(mVelocity);
	}
}
