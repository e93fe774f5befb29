/*
 * Base for a player's zone effect, built from a template and a player id. Initialize checks the
 * player's role against the template's target mask and, for Enter-triggered templates, asks
 * CreateDesc for a descriptor and starts it through the EffectManager. Terminate destroys that
 * effect unless the subclass reports that it removes itself. The base CreateDesc returns null, so
 * a plain ZoneObject starts no effect.
 */
using System;
using UnityEngine;

[Serializable]
public class ZoneObject {
	protected ZoneObjectTemplate mTemplate;
	protected uint mTargetPlayerId;
	protected int mTriggerEffectInstanceID;
	protected bool mIsEffectTriggered;
	
	public ZoneObject (uint playerId, ZoneObjectTemplate template)
	{
		mTargetPlayerId = playerId;
		mTemplate = template;
	}
	
	public virtual Vector4 GetColor()
	{
		return mTemplate.mColor;
	}
	
	public virtual void Initialize()
	{
		if(!CheckTargetCompatible())
			return;
		if(mTemplate.mEffectTriggerType == ZoneEffectTriggerType.Enter)
		{
			TriggerEffect();
		}
	}
	
	protected virtual void TriggerEffect()
	{
		CoEffectDesc desc = CreateDesc();
		if(desc != null)
		{
			mTriggerEffectInstanceID = Singleton<EffectManager>.Instance().CreateCoEffect(desc);
			mIsEffectTriggered = true;
		}
	}
	
	protected virtual bool CheckTargetCompatible()
	{
		Player p = Singleton<PlayerManager>.Instance().GetPlayer((int)mTargetPlayerId);
		if(p == null)
			return false;
		// Each role has its own bit; for example, a Host|AI mask admits host and AI players but
		// not remote ones, and a mask of 0 admits none.
		int targetBit = (int)ZoneTargetType.Host;
		if(p.IsHost() && (mTemplate.mTargetType & targetBit) != 0)
			return true;
		targetBit = (int)ZoneTargetType.AI;
		if(p.IsAI() && (mTemplate.mTargetType & targetBit) != 0)
			return true;
		targetBit = (int)ZoneTargetType.Remote;
		if(p.IsRemote() && (mTemplate.mTargetType & targetBit) != 0)
			return true;
		return false;
	}
	
	public virtual void Terminate()
	{
		if(!IsTriggerEffectAutoDelete())
		{
			Singleton<EffectManager>.Instance().DestroyCoEffect(mTriggerEffectInstanceID);
			mTriggerEffectInstanceID = 0;
		}
	}
	
	public virtual void Update(float deltaTime)
	{
		if(mIsEffectTriggered)
			return;
		if(mTemplate.mEffectTriggerType == ZoneEffectTriggerType.Touch)
		{
			
		}
	}
	
	public virtual bool IsTriggerEffectAutoDelete()
	{
		return false;
	}

	public virtual CoEffectDesc CreateDesc()
	{
		return null;
	}
}
