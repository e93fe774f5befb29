/*
 * Asks RaceHandlerManager to reset the effect actor's player on activation, but only for a player
 * that is neither remote nor a replay. Nothing is read from config, and deactivation has no
 * effect.
 */
using System;
using UnityEngine;

[Serializable]
public class CEEReset : CoEffectElement
{
	public CEEReset(CoEffect owner)
		: base(owner)
	{
	}

	public override bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{
		return true;
	}

	public override void InternalUpdate(float deltaTime)
	{
	}

	public override void Activate()
	{//执行行动者
		CoEffectActor effectActor = GetActor(mEffectActorID);
		if (effectActor == null) return;
		Player player = effectActor.GetPlayer();
		if (player == null || player.IsRemote() || player.IsReplay()) return;
	
		Singleton<RaceHandlerManager>.Instance().ResetPlayer(player);//重置玩家
	}

	public override void Deactivate()
	{}
}
