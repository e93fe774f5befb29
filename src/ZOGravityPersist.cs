/*
 * Zone object whose effect Terminate destroys explicitly. Its descriptor targets the zone's player
 * with type 1 using the template's effect id.
 */
using System;
using UnityEngine;

[Serializable]
public class ZOGravityPersist : ZoneObject
{	
	public ZOGravityPersist (uint playerId, ZoneObjectTemplate template) : base(playerId, template)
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
		return desc;
	}
}
