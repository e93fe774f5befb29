/*
 * Works with a jump zone scene object for the effect actor's player, and acts only for players
 * that are neither remote nor replays. Activate looks up the zone actor's scene object and
 * requires its p0 to p3 child transforms, plus box colliders on the root and on p3. InternalUpdate
 * repeats the player checks each frame and fetches the craft. Deactivate creates a new coeffect
 * from template EffectFactory.OP_START_ID + 22 and passes the player's ID as a runtime parameter.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class CEEJumpZone : CoEffectElement
{
	protected int mZoneID;//跳转区域id号
	protected float mJumpDuration;//跳跃时间

	public CEEJumpZone(CoEffect owner)
		: base(owner)
	{
	}

	public override bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{
		//初始化
		mZoneID = (int)cfg.GetFloat("ZoneID");//获取zone区域ID号
		// The config stores only a key here, and the descriptor supplies the float value for that
		// key at runtime.
		mJumpDuration = desc.GetRTFloat(cfg.GetString("JumpDuration"));//获取跳跃时间
		return true;
	}

	public override void InternalUpdate(float deltaTime)
	{
		//只应该发生主机端，传送他人
		CoEffectActor effectActor = mOwner.GetActor(mEffectActorID);
		if (effectActor == null) return;
		Player player = effectActor.GetPlayer();
		if (player == null) return;
		if (player.IsRemote() || player.IsReplay()) return;

		CraftBase playerCraft = player.GetPlayerCraft();//获取玩家操纵的载具
		if (playerCraft == null)
		{}
	}

	public override void Activate()
	{
		CoEffectActor effectActor = mOwner.GetActor(mEffectActorID);
		if (effectActor == null) return;
		Player player = effectActor.GetPlayer();//获取玩家进行条件判断，只有在单机模式下本地玩家用加入组队功能
		if (player == null) return;
		if (player.IsRemote() || player.IsReplay()) return;

		CoEffectActor zoneEA = mOwner.GetActor(mZoneID);//跳转的目的地
		if (zoneEA == null) return;
		SceneObject so = zoneEA.GetSceneObject();
		if (so == null) return;
		GameObject go = so.GetActor();
		// GameObject, Transform and Collider use Unity's overloaded bool conversion, so these
		// checks reject destroyed objects as well as null references.
		if (!go) return;
		Transform p0 = go.transform.Find("p0");
		if (!p0) return;
		BoxCollider col = go.GetComponent<BoxCollider>() as BoxCollider;
		if (!col) return;

		Transform p1 = go.transform.Find("p1");
		if (!p1) return;
		Transform p2 = go.transform.Find("p2");
		if (!p2) return;
		Transform p3 = go.transform.Find("p3");
		if (!p3) return;

		BoxCollider bcP3 = p3.gameObject.GetComponent<BoxCollider>() as BoxCollider;
		if (!bcP3) return;
	}

	public override void Deactivate()
	{
		CoEffectActor effectActor = mOwner.GetActor(mEffectActorID);
		if (effectActor == null) return;
		Player player = effectActor.GetPlayer();//获取玩家进行条件判断，只有在单机模式下本地玩家用加入组队功能
		if (player == null) return;
		if (player.IsRemote() || player.IsReplay()) return;

		CoEffectDesc desc = new CoEffectDesc();
		desc.mTemplateID = EffectFactory.OP_START_ID + 22;
		// The player ID is cast to uint to fit the descriptor's unsigned runtime parameter map.
		desc.mRTParamUInt.Add("RTTI_EATargetID0", (uint)player.GetPlayerId());

		Singleton<EffectManager>.Instance().CreateCoEffect(desc);
	}
}
