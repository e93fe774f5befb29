/*
 * Zone object whose effect deletes itself, so Terminate leaves it. The descriptor targets the
 * zone's player with type 1.
 */
using System;
using UnityEngine;

[Serializable]
public class ZOHighSkyCamera : ZoneObject
{	
	public ZOHighSkyCamera (uint playerId, ZoneObjectTemplate template) : base(playerId, template)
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
		return desc;
	}
}
