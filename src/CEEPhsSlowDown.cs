/*
 * Slows the effect actor's local player toward a target speed by applying a backward local force
 * on each update while the forward speed is above that target. Activate fixes the target once,
 * either as a fraction of the current speed or from a configured speed.
 */
using System;
using UnityEngine;

[Serializable]
public class CEEPhsSlowDown : CoEffectElement
{
	protected bool mAcordTime;
	protected float mTargetSpeed;
	protected float mTargetTime;
	protected float mActualTargetSpeed;

	public CEEPhsSlowDown(CoEffect owner)
		: base(owner)
	{
	}

	public override bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{
		//属性初始化
		this.mAcordTime = cfg.GetFloat("AcordTime") != 0;
		mTargetSpeed = cfg.GetFloat("TargetSpeed");
		mTargetTime = cfg.GetFloat("TargetTime");
		return true;
	}

	public override void Activate()
	{//更新目标速度
		CoEffectActor effectActor = GetActor(mEffectActorID);
		if (effectActor == null) return;
		Player player = effectActor.GetPlayer();
		if (player == null || player.IsRemote() || player.IsReplay()) return;

		// With AcordTime off, a TargetSpeed of 140 gives 140 / 14 = 10. With it on, a current
		// speed of 50 and a TargetTime of 0.5 give 25, based on the speed at activation.
		this.mActualTargetSpeed = this.mAcordTime ? player.GetCurForwardSpeed() * mTargetTime : mTargetSpeed / 14f;
	}

	public override void InternalUpdate(float deltaTime)
	{//增加反向速度
		CoEffectActor effectActor = GetActor(mEffectActorID);
		if (effectActor == null) return;
		Player player = effectActor.GetPlayer();
		if (player == null || player.IsRemote() || player.IsReplay()) return;
		if (player.GetCurForwardSpeed() > mActualTargetSpeed)
			effectActor.AddLocalForce(new Vector3(0, 0, -20.0f));
	}

	public override void Deactivate()
	{
	}
}
