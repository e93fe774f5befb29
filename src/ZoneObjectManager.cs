/*
 * Singleton that maps each tracked player id to that player's current zone object, chosen by the
 * colour of the terrain under the player. Twelve templates are registered at construction, each
 * pairing a distinct colour with a zone type, allowed roles and an effect id. Update runs once per
 * tracked player. It terminates the zone object when the colour has no template, keeps updating it
 * while the colour matches, and otherwise replaces it with a fresh, initialized instance.
 * AddTarget must come first, and RemoveTarget and ClearTargets terminate live zone objects before
 * dropping them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ZoneObjectManager : Singleton<ZoneObjectManager>
{
	List<ZoneObjectTemplate> mTemplates;
	/// <summary>
	/// A wrapper whose mZO is null means the player is tracked but not on any zone colour.
	/// </summary>
	Dictionary<uint, ZOWrapper> mZoneObjects;
	
	public ZoneObjectManager ()
	{
		mTemplates = new List<ZoneObjectTemplate>();
		mZoneObjects = new Dictionary<uint, ZOWrapper>();
		Initialze();
	}
	
	public virtual void Initialze()
	{
		CreateZOT1();
		CreateZOT2();
		CreateZOT3();
		CreateZOT4();
		CreateZOT5();
		CreateZOT6();
		CreateZOT7();
		CreateZOT8();
		CreateZOT9();
		CreateZOT10();
		CreateZOT11();
		CreateZOT12();
	}
	
	
	public virtual void CreateZOT1()
	{
		//水面
		ZoneObjectTemplate t = new ZoneObjectTemplate();
		t.mType = ZoneType.WaterSurface;
		t.mColor = Color.red;
		int targetMask = (int)ZoneTargetType.Host;
		targetMask |= (int)ZoneTargetType.AI;
		t.mTargetType = targetMask;
		// The only template whose effect id adds both SO_START_ID and ZONEEFFECTOR_START_ID; the
		// others are offsets from ZO_START_ID.
		t.mTriggerEffectID = EffectFactory.SO_START_ID + SceneObjectFactory.ZONEEFFECTOR_START_ID + 1;
		mTemplates.Add(t);
	}
		
	public virtual void CreateZOT2()
	{
		//加速宝石
		ZoneObjectTemplate t = new ZoneObjectTemplate();
		t.mType = ZoneType.AccelerateOnce;
		t.mColor = Color.blue;
		int targetMask = (int)ZoneTargetType.Host;
		targetMask |= (int)ZoneTargetType.AI;
		t.mTargetType = targetMask;
		t.mTriggerEffectID = EffectFactory.ZO_START_ID+5;
		mTemplates.Add(t);
	}
	
	public virtual void CreateZOT3()
	{
		//加速持续
		ZoneObjectTemplate t = new ZoneObjectTemplate();
		t.mType = ZoneType.AcceleratePersist;
		t.mColor = Color.green;
		int targetMask = (int)ZoneTargetType.Host;
		targetMask |= (int)ZoneTargetType.AI;
		t.mTargetType = targetMask;
		t.mTriggerEffectID = EffectFactory.ZO_START_ID+1;
		mTemplates.Add(t);
	}
	
	public virtual void CreateZOT4()
	{
		//减速(延迟)
		ZoneObjectTemplate t = new ZoneObjectTemplate();
		t.mType = ZoneType.ResetDelay;
		t.mColor = new Color(1,1,0,1);
		int targetMask = (int)ZoneTargetType.Host;
		// Host-only mask: AI and remote players on this colour still get a zone object, but its
		// Initialize starts no effect for them.
		t.mTargetType = targetMask;
		t.mTriggerEffectID = EffectFactory.ZO_START_ID+3;
		mTemplates.Add(t);
	}
	
	public virtual void CreateZOT5()
	{
		//减速(立即)
		ZoneObjectTemplate t = new ZoneObjectTemplate();
		t.mType = ZoneType.ResetImme;
		t.mColor = Color.black;
		int targetMask = (int)ZoneTargetType.Host;
		t.mTargetType = targetMask;
		t.mTriggerEffectID = EffectFactory.ZO_START_ID+4;
		mTemplates.Add(t);
	}
	
	public virtual void CreateZOT6()
	{
		ZoneObjectTemplate t = new ZoneObjectTemplate();
		t.mType = ZoneType.WaterSurface;
		t.mColor = new Color(0.5019608f, 0.5019608f, 0, 1);
		int targetMask = (int)ZoneTargetType.Host;
		targetMask |= (int)ZoneTargetType.AI;
		t.mTargetType = targetMask;
		t.mTriggerEffectID = EffectFactory.ZO_START_ID + 6; //减速水面
		mTemplates.Add(t);
	}
	
	public virtual void CreateZOT7()
	{
		//mini-nos加速
		ZoneObjectTemplate t = new ZoneObjectTemplate();
		t.mType = ZoneType.MiniN2OOnce;
		t.mColor = new Color(0, 1, 1, 1);
		int targetMask = (int)ZoneTargetType.Host;
		targetMask |= (int)ZoneTargetType.AI;
		t.mTargetType = targetMask;
		t.mTriggerEffectID = EffectFactory.ZO_START_ID + 8;
		mTemplates.Add(t);
	}

	public virtual void CreateZOT8()
	{
		//失重
		ZoneObjectTemplate t = new ZoneObjectTemplate();
		t.mType = ZoneType.GravityPersist;
		t.mColor = new Color(0, 0.5019608f, 0.5019608f, 1);
		int targetMask = (int)ZoneTargetType.Host;
		targetMask |= (int)ZoneTargetType.AI;
		t.mTargetType = targetMask;
		t.mTriggerEffectID = EffectFactory.ZO_START_ID + 9;
		mTemplates.Add(t);
	}

	public virtual void CreateZOT9()
	{
		//加速持续后重
		ZoneObjectTemplate t = new ZoneObjectTemplate();
		t.mType = ZoneType.AcceleratePersistHeavy;
		t.mColor = new Color(1,0, 1, 1);
		int targetMask = (int)ZoneTargetType.Host;
		targetMask |= (int)ZoneTargetType.AI;
		t.mTargetType = targetMask;
		t.mTriggerEffectID = EffectFactory.ZO_START_ID + 10; 
		mTemplates.Add(t);
	}

	public virtual void CreateZOT10()
	{
		//减速
		ZoneObjectTemplate t = new ZoneObjectTemplate();
		t.mType = ZoneType.ResetImmeTouch;
		t.mColor = new Color(0.5019608f, 0, 0.5019608f, 1);
		int targetMask = (int)ZoneTargetType.Host;
		targetMask |= (int)ZoneTargetType.AI;
		t.mTargetType = targetMask;
		// The only Touch-triggered template; Initialize starts effects only for Enter templates,
		// so this one is not started on entry.
		t.mEffectTriggerType = ZoneEffectTriggerType.Touch;
		// Shares offset 4 with CreateZOT5 and differs in trigger type and allowed roles.
		t.mTriggerEffectID = EffectFactory.ZO_START_ID + 4; 
		mTemplates.Add(t);
	}

	public virtual void CreateZOT11()
	{
		//定视点抛射
		ZoneObjectTemplate t = new ZoneObjectTemplate();
		t.mType = ZoneType.HighSkyCamera;
		t.mColor = new Color(0.3921569f, 0.3921569f, 0, 1);
		int targetMask = (int)ZoneTargetType.Host;
		t.mTargetType = targetMask;
		t.mTriggerEffectID = EffectFactory.ZO_START_ID + 13; 
		mTemplates.Add(t);
	}

	public virtual void CreateZOT12()
	{
		ZoneObjectTemplate t = new ZoneObjectTemplate();
		// This is the third WaterSurface template, so one zone type can start different effects
		// depending on colour.
		t.mType = ZoneType.WaterSurface;
		t.mColor = new Color(0, 0.3921569f, 0.3921569f, 1);
		int targetMask = (int)ZoneTargetType.Host;
		targetMask |= (int)ZoneTargetType.AI;
		t.mTargetType = targetMask;
		t.mTriggerEffectID = EffectFactory.ZO_START_ID + 16;
		mTemplates.Add(t);
	}
	
	public virtual void AddTarget(uint playerId)
	{
		// Adding an id that is already tracked is ignored, and the existing zone object is kept.
		if(mZoneObjects.ContainsKey(playerId))
			return;
		mZoneObjects.Add(playerId, new ZOWrapper());
	}
	
	public virtual void RemoveTarget(uint playerId)
	{
		if(!mZoneObjects.ContainsKey(playerId))
			return;
		ZoneObject zo = mZoneObjects[playerId].mZO;
		if(zo != null)
			zo.Terminate();
		mZoneObjects.Remove(playerId);
	}
	
	public virtual void ClearTargets()
	{
		// Every live zone object is terminated before the map is cleared, so non-auto-deleting
		// effects are destroyed rather than left running.
		Dictionary<uint, ZOWrapper> .Enumerator e = mZoneObjects.GetEnumerator();
		while(e.MoveNext())
		{
			ZoneObject zo = e.Current.Value.mZO;
			if(zo != null)
				zo.Terminate();
		}
		mZoneObjects.Clear();
	}
	
	public virtual void Update(float deltaTime)
	{
		Dictionary<uint, ZOWrapper> .Enumerator e = mZoneObjects.GetEnumerator();
		while(e.MoveNext())
		{
			Player p = Singleton<PlayerManager>.Instance().GetPlayer((int)e.Current.Key);
			// A player that the PlayerManager no longer returns is skipped but stays tracked with
			// its old zone object.
			if(p == null)
				continue;
			Vector4 color = p.GetCurrentTerrainColor();
			ZoneObjectTemplate template = GetTemplate(color);
		
			ZoneObject zo = e.Current.Value.mZO;
			if(template == null)
			{
				if(zo != null)
				{
					zo.Terminate();
					// Leaving every zone colour ends the effect, and the player stays tracked with
					// no zone object.
					e.Current.Value.mZO = null;
				}
				continue;
			}
			
			// Same colour as the current zone object, so it only gets its per-frame Update. For
			// example, staying on a blue surface keeps the same AccelerateOnce object, so its
			// effect starts once rather than every frame.
			if(zo != null && zo.GetColor() == color)
			{
				zo.Update(deltaTime);
				continue;
			}
						
			//创建新的zo
			ZoneObject newZO = template.CreateInstance((uint)p.GetPlayerId());
			if(zo != null)
				zo.Terminate();
			e.Current.Value.mZO = newZO;
			// CreateInstance returns null for unlisted types; the wrapper then holds null, and the
			// next frame tries again.
			if(newZO != null)
				newZO.Initialize();
		}
	}
	
	ZoneObjectTemplate GetTemplate(Vector4 color)
	{
		foreach(ZoneObjectTemplate t in mTemplates)
		{
			// The Color is widened to Vector4 for the comparison, and the first template in
			// registration order whose colour matches is returned, or null if none does.
			if(color == (Vector4)t.mColor)
				return t;
		}
		return null;
	}
}
