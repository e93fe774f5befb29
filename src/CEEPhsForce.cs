using System;
using UnityEngine;

/// <summary>
/// Pushes the effect actor with a force on every update while the part runs. The Force array wins
/// over the RunTimeForce value; Coordinate picks the actor's own axes (relative) or world axes.
/// </summary>
[Serializable]
public class CEEPhsForce : CoEffectElement
{
	protected int mCoordinate;
	protected Vector3 mForce;

	public CEEPhsForce(CoEffect owner) : base(owner)
	{
	}

	public override bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{
		mCoordinate = (int)cfg.GetFloat("Coordinate");
		CDArray force = cfg.GetArray("Force");
		if (force != null)
			mForce = new Vector3(force.GetFloat(0), force.GetFloat(1), force.GetFloat(2));
		else
			mForce = desc.GetRTVector(cfg.GetString("RunTimeForce"));
		return true;
	}

	public override void InternalUpdate(float deltaTime)
	{
		CoEffectActor actor = GetActor(mEffectActorID);
		if (actor == null) return;
		if (mCoordinate == (int)EffectCoordinateType.ECT_Relative)
			actor.AddLocalForce(mForce);
		else
			actor.AddGlobalForce(mForce);
	}
}
