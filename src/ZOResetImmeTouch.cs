/*
 * Non-auto-deleting zone object whose descriptor targets the zone's player with type 1; Terminate
 * destroys the effect.
 */
using System;
using UnityEngine;

[Serializable]
public class ZOResetImmeTouch : ZoneObject
{	
	public ZOResetImmeTouch (uint playerId, ZoneObjectTemplate template) : base(playerId, template)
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
