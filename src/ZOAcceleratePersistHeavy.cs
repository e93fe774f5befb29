/*
 * Persistent zone object: its effect is not auto-deleted, so Terminate destroys it once the player
 * leaves the colour. The descriptor carries the template's effect id and the player as target type
 * 1.
 */
using System;
using UnityEngine;

[Serializable]
public class ZOAcceleratePersistHeavy : ZoneObject
{	
	public ZOAcceleratePersistHeavy (uint playerId, ZoneObjectTemplate template) : base(playerId, template)
	{
		
	}
	
	public override bool IsTriggerEffectAutoDelete()
	{
		return false;
	}
	
	public override CoEffectDesc CreateDesc()
	{
		CoEffectDesc desc = new CoEffectDesc();
		desc.mTemplateID = mTemplate.mTriggerEffectID;
		desc.mRTParamInt.Add("RTTI_EATargetType0", 1);
		desc.mRTParamUInt.Add("RTTI_EATargetID0", mTargetPlayerId);
		Player p = Singleton<PlayerManager>.Instance().GetPlayer((int)mTargetPlayerId);
		if(p != null && p.GetPlayerCraft() != null)
		{
			
		}
		return desc;
	}
}
