/*
 * Adds a popup tip, identified by its table ID, to PopupTipsManager each time the effect is
 * activated.
 */
using System;
using UnityEngine;

[Serializable]
public class CEEPopupTips : CoEffectElement
{
	protected int mTipsID;//表id

	public CEEPopupTips(CoEffect owner)
		: base(owner)
	{
	}

	public override bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{
		mTipsID = (int)cfg.GetFloat("TipsID");
		return true;
	}

	public override void InternalUpdate(float deltaTime)
	{
	}

	public override void Activate()
	{//通过行动者ID获取到相应行动者，如果不是主客户机则返回。调用弹出窗口类弹出窗口
		CoEffectActor effectActor = mOwner.GetActor(mEffectActorID);
		if (effectActor == null) return;
		Player player = effectActor.GetPlayer();
		// A player that is not host blocks the tip, but an actor with no player at all still shows
		// it.
		if (player != null && !player.IsHost()) return;

		Singleton<PopupTipsManager>.Instance().Add(mTipsID);
	}

	public override void Deactivate()
	{
	}
}
