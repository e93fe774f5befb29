/*
 * Attaches the effect actor's object to the craft of the player behind a target actor, at a
 * configured local offset, and detaches it on deactivation. InternalInitialize reads the target
 * actor ID and an optional offset from the config table. Activate and Deactivate each resolve the
 * same chain of target actor, player, effect actor and craft, and return silently if any link is
 * null.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class CEEAimed : CoEffectElement
{
	protected int mAimedActorID = 0;//目标角色ID
	protected UnityEngine.Vector3 mOffset = UnityEngine.Vector3.zero;//偏移

	public CEEAimed(CoEffect owner)
		: base(owner)
	{
	}

	public override bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{
		//初始化
		mAimedActorID = (int)cfg.GetFloat("AimedTargetActorID");//获取瞄准角色的ID
		// A missing Offset array leaves mOffset at zero, so the effect sits at the craft's own
		// origin.
		CDArray tmpArray = cfg.GetArray("Offset");//获取Offset属性
		if (tmpArray != null)
		{//数组Offset不为空
			mOffset.x = tmpArray.GetFloat(0);
			mOffset.y = tmpArray.GetFloat(1);
			mOffset.z = tmpArray.GetFloat(2);
		}//if

		return true;
	}

	public override void InternalUpdate(float deltaTime)
	{
	}

	public override void Activate()
	{
		//激活
		CoEffectActor aimedActor = mOwner.GetActor(mAimedActorID);//获取目标角色
		if (aimedActor == null) return;
		Player aimPlayer = aimedActor.GetPlayer();//目标玩家
		if (aimPlayer == null) return;

		CoEffectActor effectActor = mOwner.GetActor(mEffectActorID);//获取效果角色
		if (effectActor == null) return;

		CraftBase playerCraft = aimPlayer.GetPlayerCraft();//玩家载具
		if (playerCraft == null) return;

		//将效果附于目标玩家的车上
		playerCraft.AttachChild(null, effectActor.GetActor());
		// localPosition is measured from the current parent, so it is set after the AttachChild
		// call.
		effectActor.GetActor().transform.localPosition = mOffset;
	}

	public override void Deactivate()
	{
		//取消激活
		CoEffectActor aimedActor = mOwner.GetActor(mAimedActorID);//获取目标角色
		if (aimedActor == null) return;
		Player aimPlayer = aimedActor.GetPlayer();
		if (aimPlayer == null) return;

		CoEffectActor effectActor = mOwner.GetActor(mEffectActorID);
		if (effectActor == null) return;

		CraftBase playerCraft = aimPlayer.GetPlayerCraft();
		if (playerCraft == null) return;
		
		// The lookups are repeated here rather than stored, so if the target, its player or its
		// craft is gone by now, nothing is detached.
		playerCraft.DetachChild(null, effectActor.GetActor());
	}
}
