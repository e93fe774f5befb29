/*
 * Auto-deleting zone object whose descriptor targets the zone's player with type 1. It also passes
 * the vector (0,0,10) under RTTI_EEParamVector30.
 */
using System;
using UnityEngine;

[Serializable]
public class ZOMiniN2OOnce : ZoneObject
{	
	public ZOMiniN2OOnce (uint playerId, ZoneObjectTemplate template) : base(playerId, template)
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
		desc.mRTParamVector.Add("RTTI_EEParamVector30", new Vector3(0,0,10));
		return desc;
	}
}
