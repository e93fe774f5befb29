/*
 * Zone object whose trigger effect is not auto-deleted, so Terminate destroys it when the player's
 * zone changes. The descriptor uses the template's effect id and targets the zone's player with
 * type 1.
 */
using System;
using UnityEngine;

[Serializable]
public class ZOAcceleratePersist : ZoneObject
{	
	public ZOAcceleratePersist (uint playerId, ZoneObjectTemplate template) : base(playerId, template)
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
