/*
 * Zone object whose effect Terminate destroys explicitly. The descriptor targets the zone's player
 * with type 1.
 */
using System;
using UnityEngine;

[Serializable]
public class ZOWaterSurface : ZoneObject
{	
	public ZOWaterSurface (uint playerId, ZoneObjectTemplate template) : base(playerId, template)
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
