/*
 * Zone object whose trigger effect removes itself, so Terminate leaves it alone. Its descriptor
 * uses the template's effect id and targets the zone's player with target type 1.
 */
using System;
using UnityEngine;

[Serializable]
public class ZOAccelerateOnce : ZoneObject
{	
	public ZOAccelerateOnce (uint playerId, ZoneObjectTemplate template) : base(playerId, template)
	{
		
	}
	
	public override bool IsTriggerEffectAutoDelete()
	{
		return true;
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
