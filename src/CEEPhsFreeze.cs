using System;

/// <summary>
/// Holds the effect actor for the part's duration. FreezeType 0 freezes its physics, 1 its
/// controls, 2 confuses its controls; Deactivate releases the same hold.
/// </summary>
[Serializable]
public class CEEPhsFreeze : CoEffectElement
{
	protected int mFreezeType;

	public CEEPhsFreeze(CoEffect owner) : base(owner)
	{
	}

	public override bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{
		mFreezeType = (int)cfg.GetFloat("FreezeType");
		return true;
	}

	public override void Activate()
	{
		CoEffectActor actor = GetActor(mEffectActorID);
		if (actor == null) return;
		if (mFreezeType == 0) actor.PhsFreeze();
		else if (mFreezeType == 1) actor.PhsControlFreeze();
		else if (mFreezeType == 2) actor.PhsControlConfuse();
	}

	public override void Deactivate()
	{
		CoEffectActor actor = GetActor(mEffectActorID);
		if (actor == null) return;
		if (mFreezeType == 0) actor.PhsMelt();
		else if (mFreezeType == 1) actor.PhsControlMelt();
		else if (mFreezeType == 2) actor.PhsControlUnconfuse();
	}
}
