/*
 * On activation, makes the effect actor fire a trigger described by another actor, found through
 * the configured TriggerID. It passes that actor's runtime type and runtime ID.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class CEETrigger : CoEffectElement
{
	protected int mTriggerID = 0;

	public CEETrigger(CoEffect owner)
		: base(owner)
	{}

	public override bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{
		mTriggerID = (int)cfg.GetFloat("TriggerID");
		return true;
	}

	public override void InternalUpdate(float deltaTime)
	{
	}

	public override void Activate()
	{
		CoEffectActor effectActor = GetActor(mEffectActorID);
		if (effectActor == null) return;
		CoEffectActor triggerActor = GetActor(mTriggerID);
		// Both actors must resolve; if either is missing, no trigger fires.
		if (triggerActor == null) return;

		effectActor.Trigger(triggerActor.GetRunTimeType(), triggerActor.GetRunTimeID());
	}

	public override void Deactivate()
	{
	}
}
