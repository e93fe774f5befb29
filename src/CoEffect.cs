/*
 * Runs one configured composite effect, loaded from an "Effect_<template>" table, as a timeline:
 * Initialize builds actors (the objects the effect acts on) and elements (timed behaviours) from
 * that table and the runtime description, then works out how long the effect lasts. Each Tick
 * updates the actors, starts any element whose start time falls inside this frame, ticks the
 * started elements, and advances the clock until the effect finishes. Actor subclasses wrap either
 * a loaded prefab clone, a screen billboard or a live scene object, and each one's Initialize
 * applies the shared hidden, frozen and pre-play settings before its own setup. Terminate
 * deactivates elements first and then terminates actors.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CoEffect
{
	/// <summary>
	/// Runtime description kept from Initialize, and read later to match executor and target ids.
	/// </summary>
	protected CoEffectDesc mDesc = new CoEffectDesc();
	
	protected int mInstanceID;
	protected int mTemplateID;
	
	/// <summary>
	/// Base length of the effect plus the extra time, clamped by Initialize.
	/// </summary>
	protected float mDuration;
	protected float mExtraDuration;
	/// <summary>
	/// Only a positive value lets SetupRealDuration stretch the lifetime to cover the last
	/// element's finish time.
	/// </summary>
	protected float mExtraPartDuration;
	/// <summary>
	/// The time that ends the effect; a value of zero or below means the effect never finishes by
	/// time and runs until ForceFinish.
	/// </summary>
	protected float mRealDuration;
	/// <summary>
	/// Time that had passed before the current tick, since CheckFinished adds deltaTime only at the
	/// end of Tick.
	/// </summary>
	protected float mEscapedTime;
	protected bool mIsFinished;
	
	/// <summary>
	/// Actors keyed by their configured ID; if two entries share an ID, the first one to initialize
	/// wins.
	/// </summary>
	protected Dictionary<int, CoEffectActor> mActors = new Dictionary<int, CoEffectActor>();
	/// <summary>
	/// Every element that initialized; mActivatedEffects holds the ones whose start time has been
	/// reached, in the order they started.
	/// </summary>
	protected List<CoEffectElement> mEffects = new List<CoEffectElement>();
	protected List<CoEffectElement> mActivatedEffects = new List<CoEffectElement>();
	
	protected int mInstanceMappingID;
	
	public CoEffect(int id, int mappingId)
	{
		mInstanceID = id;
		mTemplateID = 0;
		
		mDuration = 0.0f;
		mExtraDuration = 0.0f;
		mExtraPartDuration = 0.0f;
		mRealDuration = 0.0f;
		mEscapedTime = 0.0f;
		
		mIsFinished = false;
		
		mInstanceMappingID = mappingId;
	}
	
	public virtual int GetTemplateID()
	{
		return mTemplateID;
	}
	
	public virtual int GetID()
	{
		return mInstanceID;
	}
	
	/// <summary>
	/// Order matters here: actors are ticked first, then new starts are checked against the clock
	/// from before this frame, then started elements are ticked, and only then is the clock
	/// advanced. An element that starts this frame gets only the part of deltaTime after its start
	/// time (see VerifyDeltaTime).
	/// </summary>
	public virtual void Tick(float deltaTime)
	{
		if (mIsFinished)
		{
			return;
		}
		
		foreach (var i in mActors)
		{
			i.Value.Tick(deltaTime);
		}
		
		CheckElementStatus(deltaTime);
		
		for (int i = 0; i < mActivatedEffects.Count; ++i)
		{
			mActivatedEffects[i].Tick(VerifyDeltaTime(mEscapedTime, deltaTime, mActivatedEffects[i].mStartTime));
		}
		
		CheckFinished(deltaTime);
	}
	
	/// <summary>
	/// The runtime value "RunTimeDuration" wins when it is positive, otherwise the table's
	/// "Duration" is used. The extra duration is then added, clamped at zero when the base is
	/// non-negative: 3 plus -5 gives 0. A negative base stays as it is, and the extra is ignored,
	/// so that effect never times out. Returns false only when the config table is missing; actors
	/// or elements that fail are just left out.
	/// </summary>
	public virtual bool Initialize(CoEffectDesc desc)
	{	
		mDesc = desc;
		
		CDTable cfg = Singleton<ConfigManager>.Instance().GetCDTable("Effect_" + desc.mTemplateID, "EffectFactory");
		if (cfg == null)
		{
			return false;
		}
		
		mTemplateID = (int)cfg.GetFloat("ID");
		mDuration = desc.GetRTFloat("RunTimeDuration");
		if (mDuration <= 0.0f)
		{
			mDuration = cfg.GetFloat("Duration");	
		}
		
		mExtraDuration = desc.GetRTFloat("RunTimeExtraDuration");
		mExtraPartDuration = desc.GetRTFloat("RunTimeExtraPartDuration");
		float newDur = mDuration + mExtraDuration;
		mDuration = mDuration >= 0 ? (newDur >= 0 ? newDur : 0.0f) : mDuration;
		
		CDArray actorsCfg = cfg.GetArray("Actors");
		CreateActors(actorsCfg, desc);
		CDArray effectsCfg = cfg.GetArray("Effects");
		CreateEffects(effectsCfg, desc);
		
		SetupRealDuration();
		
		return true;
	}
	
	/// <summary>
	/// Must run after CreateEffects, because it reads element finish times. Example: duration 2,
	/// extra part 1, elements finishing at 1.5 and 3.5 give a real duration of 3.5. With no extra
	/// part, or with a negative duration, the real duration equals the duration.
	/// </summary>
	public virtual void SetupRealDuration()
	{
		mRealDuration = mDuration;
		
		if (mExtraPartDuration <= 0.0f
			|| mRealDuration < 0.0f)
		{
			return;
		}
		
		for (int i = 0; i < mEffects.Count; ++i)
		{
			mRealDuration = mRealDuration >= mEffects[i].GetFinishTime() 
							? mRealDuration : mEffects[i].GetFinishTime();
		}
	}
	
	/// <summary>
	/// Elements are deactivated while the actors are still in mActors and not yet terminated.
	/// </summary>
	public virtual void Terminate()
	{
		PurgeElements();
		PurgeActors();
	}
	
	public virtual bool IsFinished()
	{
		return mIsFinished;
	}
	
	public virtual void ForceFinish()
	{
		mIsFinished = true;
	}
	
	public virtual float GetDuration()
	{
		return mDuration;
	}
	
	public virtual void SetDuration(float dura)
	{
		mDuration = dura;
	}
	
	public virtual float GetExtraDuration()
	{
		return mExtraDuration;
	}
	
	public virtual float GetExtraPartDuration()
	{
		return mExtraPartDuration;
	}
	
	public virtual CoEffectActor GetActor(int id)
	{
		// Returns null for an unknown id instead of throwing.
		return mActors.ContainsKey(id) == false ? null : mActors[id];
	}
	
	/// <summary>
	/// Returns the first non-negative output among the elements, in their config order. -1 means no
	/// element gave one.
	/// </summary>
	public virtual int GetOutPutInt(string key)
	{
		for (int i = 0; i < mEffects.Count; ++i)
		{
			CoEffectElement effect = mEffects[i];
			int outPut = effect.GetOutPutInt(key);
			if (outPut >= 0)
			{
				return outPut;
			}
		}
		
		return -1;
	}
	
	/// <summary>
	/// Same search as GetOutPutInt, but 0 is the "not found" value, so an element whose real output
	/// is 0 is skipped.
	/// </summary>
	public virtual uint GetOutPutUInt(string key)
	{
		for (int i = 0; i < mEffects.Count; ++i)
		{
			CoEffectElement effect = mEffects[i];
			uint outPut = effect.GetOutPutUInt(key);
			if (outPut != 0)
			{
				return outPut;
			}
		}
		
		return 0;
	}
	
	/// <summary>
	/// An entry is skipped when its table is null, its type has no actor class, its runtime type
	/// cannot be resolved, its ID is already taken, or its Initialize fails.
	/// </summary>
	protected virtual void CreateActors(CDArray cfg, CoEffectDesc desc)
	{
		if (cfg == null)
		{
			return;
		}
		for (int i = 0; i < cfg.GetNum(); ++i)
		{
			CDTable actorCfg = cfg.GetTable(i);
			if (actorCfg != null)
			{
				// resolve actor type from the run time type
				int type = (int)actorCfg.GetFloat("Type");
				// Type 4 has no class of its own; it is replaced using a runtime int whose key is
				// named by the entry's "RunTimeType", and any runtime value other than 1, 2 or 4
				// drops the entry.
				if (type == 4)
				{
					int rtType = desc.GetRTInt(actorCfg.GetString("RunTimeType"));
					if (rtType == 1)
					{
						type = 5; // Player Craft
					}
					else if (rtType == 2)
					{
						type = 7; // Scene Object
					}
					else if (rtType == 4)
					{
						type = 8; // Player Pet
					}					
					else
					{
						continue;
					}
				}
					
				CoEffectActor actor = CreateActor(type);
				if (actor != null)
				{
					int id = (int)actorCfg.GetFloat("ID");
					if (mActors.ContainsKey(id))
					{
						continue;
					}
					
					if (actor.Initialize(actorCfg, desc) == false)
					{
						continue;
					}
					
					mActors.Add(id, actor);
				}
			}
		}
	}
	
	/// <summary>
	/// Type 4 and any unlisted type return null, which CreateActors treats as "skip this entry".
	/// </summary>
	protected virtual CoEffectActor CreateActor(int type)
	{
		switch (type)
		{
		case 1:
			return new CEASceneEffect(this);
		case 2:
			return new CEAScreenBillBoard(this);
		case 3:
			return new CEAScreenEffect(this);
		case 5:
			return new CEAPlayerCraft(this);
		case 6:
			return new CEAPlayerCharacter(this);
		case 7:
			return new CEASceneObject(this);
		case 8:
			return new CEAPlayerPet(this);
		default:
			return null;
		}
	}
	
	/// <summary>
	/// Elements are added in config order, and that order decides which one GetOutPutInt and
	/// GetOutPutUInt ask first.
	/// </summary>
	protected virtual void CreateEffects(CDArray cfg, CoEffectDesc desc)
	{
		if (cfg == null)
		{
			return;
		}
		for (int i = 0; i < cfg.GetNum(); ++i)
		{
			CDTable effectCfg = cfg.GetTable(i);
			if (effectCfg != null)
			{
				int type = (int)effectCfg.GetFloat("Type");
				CoEffectElement element = CreateElement(type);
				if (element != null)
				{
					if (element.Initialize(effectCfg, desc) == false)
					{
						continue;
					}
					
					mEffects.Add(element);
				}
			}
		}
	}
	
	/// <summary>
	/// Unlisted types return null, and CreateEffects skips those entries.
	/// </summary>
	protected virtual CoEffectElement CreateElement(int type)
	{
		switch (type)
		{
		case 1:
			return new CEEVisible(this);
		case 2:
			return new CEEParticleAnim(this);
		case 3:
			return new CEESkeletonAnim(this);
		case 4:
			return new CEEAttach(this);
		case 5:
			return new CEEAttachMultiClone(this);
		case 6:
			return new CEEMoveSelf(this);
		case 7:
			return new CEEMoveMultiClone(this);
		case 8:
			return new CEERotate(this);
		case 9:
			return new CEEPhsForce(this);
		case 10:
			return new CEEPhsVel(this);
		case 11:
			return new CEEPhsFreeze(this);
		case 12:
			return new CEEAimSingle(this);
		case 13:
			return new CEEAimed(this);
		case 14:
			return new CEEChangeTexture(this);
		case 15:
			return new CEECameraEffect(this);
		case 16:
			return new CEETrigger(this);
		case 17:
			return new CEEProperty(this);
		case 18:
			return new CEECreateSceneObject(this);
		case 19:
			return new CEEPlaySound(this);
		case 20:
			return new CEEZoneEffect(this);
		case 21:
			return new CEEPopupTips(this);
		case 22:
			return new CEEJumpZone(this);
		case 23:
			return new CEEReset(this);
		case 24:
			return new CEEPhsSlowDown(this);
		case 25:
			return new CEEPlayAnim(this);
		case 26:
			return new CEECreateEffect(this);
		case 27:
			return new CEEFlash(this);
		case 28:
			return new CEECondition(this);
		case 29:
			return new CEECameraAnimation(this);
		case 30:
			return new CEECloneEffect(this);
		case 31:
			return new CEEShiftPickTexture(this);
		case 32:
			return new CEEPhsHighSky(this);
		default:
			return null;
		}
	}
	
	protected virtual void PurgeActors()
	{
		foreach (var i in mActors)
		{
			i.Value.Terminate();
		}
		
		mActors.Clear();
	}
	
	/// <summary>
	/// Only started, unfinished elements get Deactivate; elements that never started are just
	/// dropped from mEffects.
	/// </summary>
	protected virtual void PurgeElements()
	{
		for (int i = 0; i < mActivatedEffects.Count; ++i)
		{
			CoEffectElement element = mActivatedEffects[i];
			if (element != null && element.IsFinished() == false)
			{
				element.Deactivate();
			}
		}
		
		mActivatedEffects.Clear();
		
		mEffects.Clear();
	}
	
	/// <summary>
	/// Finished elements are skipped. With a non-negative delta, the half-open windows of
	/// successive ticks don't overlap, so each element is added to mActivatedEffects in just one
	/// tick.
	/// </summary>
	protected virtual void CheckElementStatus(float deltaTime)
	{
		for (int i = 0; i < mEffects.Count; ++i)
		{
			CoEffectElement element = mEffects[i];
			if (element.IsFinished())
			{
				continue;
			}
			
			if (CheckStartTime(mEscapedTime, deltaTime, element.mStartTime))
			{
				mActivatedEffects.Add(element);
			}
		}
	}
	
	/// <summary>
	/// Advances the clock after this frame's work. Once mIsFinished is set, Tick returns early, so
	/// nothing more runs until Terminate.
	/// </summary>
	protected virtual bool CheckFinished(float deltaTime)
	{
		mEscapedTime += deltaTime;
		
		if (mRealDuration > 0
			&& mEscapedTime >= mRealDuration)
		{
			mIsFinished = true;
		}
		
		return mIsFinished;
	}
	
	/// <summary>
	/// True when startTime lies in [escapedTime, escapedTime + deltaTime). Example: escaped 0.9,
	/// delta 0.2, start 1.0 gives true. An element at start 0 starts on the first tick that has a
	/// positive delta, and a zero delta never starts anything.
	/// </summary>
	protected virtual bool CheckStartTime(float escapedTime, float deltaTime, float startTime)
	{
		return escapedTime > startTime || escapedTime + deltaTime <= startTime ? false : true;
	}
	
	/// <summary>
	/// Inside the start window it returns only the time after the start: 0.9 + 0.2 - 1.0 = 0.1 in
	/// the example above. Outside the window it returns the full deltaTime, which covers every
	/// later frame, where escapedTime is already past startTime.
	/// </summary>
	protected virtual float VerifyDeltaTime(float escapedTime, float deltaTime, float startTime)
	{
		return (escapedTime > startTime || escapedTime + deltaTime <= startTime) ? deltaTime : escapedTime + deltaTime - startTime;
	}
	
	/// <summary>
	/// A match needs the same template and an actor whose player id equals involvedId.
	/// </summary>
	public virtual bool IsEqualTo(int tplId, uint involvedId)
	{
		if (mTemplateID != tplId)
		{
			return false;
		}
		
		return IsRelavantTo(involvedId);
	}
	
	/// <summary>
	/// Uses each actor's GetPlayer, so only actor types that return a Player can match.
	/// </summary>
	protected virtual bool IsRelavantTo(uint involvedId)
	{
		bool result = false;
		
		foreach (var i in mActors)
		{
			Player p = i.Value.GetPlayer();
			if (p != null && p.GetPlayerId() == (int)involvedId)
			{
				result = true;
				break;
			}
		}
		
		return result;
	}
	
	/// <summary>
	/// Checks the description's executor id first and then its target id.
	/// </summary>
	public virtual bool IsDirectRelavantTo(uint involvedId)
	{
		bool result;
		if (mDesc == null)
		{
			result = false;
		}
		else
		{
			result = mDesc.GetRTUInt("RTTI_EAExecutorID0") == involvedId;
			if (result == false)
			{
				result = mDesc.GetRTUInt("RTTI_EATargetID0") == involvedId;
			}
		}
		return result;
	}
	
	public virtual uint GetExecutorId()
	{
		return (uint)(mDesc != null ? mDesc.GetRTUInt("RTTI_EAExecutorID0") : 0);
	}
	
	public virtual uint GetTargetId()
	{
		return (uint)(mDesc != null ? mDesc.GetRTUInt("RTTI_EATargetID0") : 0);
	}
	
	public virtual int GetMappingId()
	{
		return mInstanceMappingID;
	}
	
	/// <summary>
	/// A mapping id of 0 marks an ordinary instance; any other value marks a replay.
	/// </summary>
	public virtual bool IsReplayCoEffect()
	{
		return (mInstanceMappingID != 0);
	}
}

/// <summary>
/// Base actor: every hook is a no-op or returns an empty value, so subclasses override only what
/// they support.
/// </summary>
[System.Serializable]
public class CoEffectActor
{
	protected CoEffect mOwner;
	protected int mType;
	protected int mID;
	protected bool mHiden;
	protected bool mFrozen;
	protected float mPrePlay;
	
	public CoEffectActor(CoEffect owner)
	{
		mType = 0;
		mOwner = owner;
	}
	
	public virtual void Terminate()
	{
	}
	
	public virtual void Tick(float deltaTime)
	{
	}	
	
	/// <summary>
	/// Reads the shared settings: a non-zero "Hiden" or "Frozen" means true, and "PrePlay" is a
	/// time in the same units as deltaTime. Then it hands off to InternalInitialize, whose base
	/// version returns false, so a bare CoEffectActor never initializes.
	/// </summary>
	public virtual bool Initialize(CDTable cfg, CoEffectDesc desc)
	{
		if (cfg == null)
		{
			return false;
		}
		
		mID = (int)cfg.GetFloat("ID");
		mHiden = cfg.GetFloat("Hiden") == 0 ? false : true;
		mFrozen = cfg.GetFloat("Frozen")	== 0 ? false : true;
		mPrePlay = cfg.GetFloat("PrePlay");
		
		return InternalInitialize(cfg, desc);
	}
	
	public virtual bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{
		return false;
	}
	
	public virtual uint GetRunTimeID()
	{
		return 0;
	}
	
	public virtual SceneRunTimeObjectType GetRunTimeType()
	{
		return SceneRunTimeObjectType.SRTOT_None;
	}
	
	public virtual GameObject GetActor()
	{
		return null;
	}
	
	public virtual Player GetPlayer()
	{
		return null;
	}
	
	public virtual SceneObject GetSceneObject()
	{
		return null;
	}
	
	public virtual ScreenBillboard GetBillBoard()
	{
		return null;
	}
	
	public virtual void MakeVisible(bool visible)
	{
	}
	
	public virtual void MakeAnimation(bool anim)
	{
	}
	
	public virtual void PrePlayAnimation(float timePassed)
	{
	}
	
	public virtual void PlayAnimation(int id)
	{
	}
	
	public virtual void StopAnimation(int id)
	{
	}
	
	public virtual void ReverseAnimation(int id, float speed)
	{
	}
	
	public virtual void PlayAnimation(string name)
	{
	}
	
	public virtual void StopAnimation(string ame)
	{
	}
	
	/// <summary>
	/// Uses Transform.FindChild on the actor's root transform; false also when the actor has no
	/// GameObject.
	/// </summary>
	public virtual bool HasNode(string anchorName)
	{
		GameObject actor = GetActor();
		if (actor == null)
		{
			return false;
		}
		
		Transform anchor = actor.transform.FindChild(anchorName);
		if (anchor == null)
		{
			return false;
		}
		
		return true;
	}
	
	public virtual void Attach(string anchorName, CoEffectActor child)
	{
	}
	
	public virtual void Detach(string anchorName, CoEffectActor child)
	{
	}
	
	public virtual void Attach(string anchorName, GameObject child)
	{
	}
	
	public virtual void Detach(string anchorName, GameObject child)
	{
	}
	
	public virtual void AddGlobalForce(Vector3 force)
	{
	}
	
	public virtual void AddLocalForce(Vector3 force)
	{
	}
	
	public virtual void AddGlobalVelocity(Vector3 velocity)
	{
	}
	
	public virtual void AddLocalVelocity(Vector3 velocity)
	{
	}
	
	public virtual void PhsFreeze()
	{
	}
	
	public virtual void PhsMelt()
	{
	}
	
	public virtual void PhsControlFreeze()
	{
	}
	
	public virtual void PhsControlMelt()
	{
	}
	
	public virtual void PhsControlConfuse()
	{
	}
	
	public virtual void PhsControlUnconfuse()
	{
	}
	
	public virtual void Trigger(SceneRunTimeObjectType tgrType, uint id)
	{
	}
	
	public virtual bool IsInvincible()
	{
		return false;
	}
	
	public virtual void PlaySound()
	{
	}
	
	public virtual void StartFlash()
	{
	}
	
	public virtual void StopFlash()
	{
	}
	
	public virtual void EnableHighSky()
	{
	}
	
	public virtual void DisableHighSky()
	{
	}	
}

/// <summary>
/// Actor that owns its own GameObject. Terminate unparents it and destroys it, so nothing else
/// should keep or destroy that object.
/// </summary>
[System.Serializable]
public class CEAEffectClone : CoEffectActor
{
	protected GameObject mActor;
	
	public CEAEffectClone(CoEffect owner) : base(owner)
	{
	}
	
	public override void Terminate()
	{
		// Unity's bool check is also false for an object already destroyed, so a second Terminate
		// does nothing.
		if (!mActor)
		{
			return;
		}
		
		mActor.transform.parent = null;
		UnityEngine.Object.Destroy(mActor);
		mActor = null;
	}
	
	/// <summary>
	/// An empty "Source" or a failed load fails initialization. After the load, the hidden, frozen
	/// and pre-play settings are applied in that order.
	/// </summary>
	public override bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{
		string resName = cfg.GetString("Source");
		if (resName.Length == 0)
		{
			return false;
		}
		
		mActor = ObjectLoader.LoadGameObject(resName);
		if (mActor == null)
		{
			return false;
		}
		
		MakeVisible(!mHiden);
		MakeAnimation(!mFrozen);
		PrePlayAnimation(mPrePlay);
		
		return true;
	}
	
	public override GameObject GetActor()
	{
		return mActor;
	}
	
	/// <summary>
	/// Turns rendering on or off for mesh and particle renderers in the clone and its children; the
	/// objects stay active.
	/// </summary>
	public override void MakeVisible(bool visible)
	{
		if (mActor == null)
		{
			return;
		}
		MeshRenderer[] renderers = mActor.GetComponentsInChildren<MeshRenderer>() as MeshRenderer[];
		if(renderers != null)
		{
			for (int i = 0, num = renderers.Length; i < num; ++i)
			{
				renderers[i].enabled = visible;
			}
		}
		
		ParticleRenderer[] particleRenderers = mActor.GetComponentsInChildren<ParticleRenderer>() as ParticleRenderer[];
		if(particleRenderers != null)
		{
			for (int i = 0, num = particleRenderers.Length; i < num; ++i)
			{
				particleRenderers[i].enabled = visible;
			}
		}
	}
	
	/// <summary>
	/// Animations are enabled and played, or disabled and stopped, together, and particle emitters
	/// follow the same flag.
	/// </summary>
	public override void MakeAnimation(bool animed)
	{
		if (mActor == null)
		{
			return;
		}
		
		Animation[] anims = mActor.GetComponentsInChildren<Animation>() as Animation[];
		if (anims != null)
		{
			for (int i = 0, num = anims.Length; i < num; ++i)
			{
				anims[i].enabled = animed;
				if (animed)
				{
					anims[i].Play();
				}
				else
				{
					anims[i].Stop();
				}
			}
		}	
		
		ParticleEmitter[] parts = mActor.GetComponentsInChildren<ParticleEmitter>() as ParticleEmitter[];
		if (parts != null)
		{
			for (int i = 0, num = parts.Length; i < num; ++i)
			{
				parts[i].enabled = animed;
			}
		}
	}
	
	/// <summary>
	/// Advances the emitters by timePassed so the effect appears already partway through; zero or
	/// negative times do nothing.
	/// </summary>
	public override void PrePlayAnimation(float timePassed)
	{
		if (mActor == null)
		{
			return;
		}

		if (timePassed <= 0)
		{
			return;
		}
		
		ParticleEmitter[] parts = mActor.GetComponentsInChildren<ParticleEmitter>() as ParticleEmitter[];
		if (parts != null)
		{
			for (int i = 0, num = parts.Length; i < num; ++i)
			{
				parts[i].Simulate(timePassed);
			}
		}
	}
	
	/// <summary>
	/// The indexer gives an AnimationState only for components that have a clip with this name, so
	/// the others are left alone.
	/// </summary>
	public override void PlayAnimation(string name)
	{
		if (mActor != null)
		{
			Animation[] anim = mActor.GetComponentsInChildren<Animation>() as Animation[];
			if (anim != null)
			{
				for (int i = 0, num = anim.Length; i < num; ++i)
				{
					if (anim[i][name])
					{
						anim[i].Play(name);
					}
				}
			}
		}
	}
	
	public override void StopAnimation(string name)
	{
		if (mActor != null)
		{
			Animation[] anim = mActor.GetComponentsInChildren<Animation>() as Animation[];
			if (anim != null)
			{
				for (int i = 0, num = anim.Length; i < num; ++i)
				{
					if (anim[i][name])
					{
						anim[i].Stop(name);
					}
				}
			}
		}
	}
	
	public override void PlaySound()
	{
		if (mActor != null)
		{
			AudioSource[] sounds = mActor.GetComponentsInChildren<AudioSource>() as AudioSource[];
			if (sounds != null)
			{
				for (int i = 0, num = sounds.Length; i < num; ++i)
				{
					sounds[i].Play();
				}
			}
		}
	}
}

[System.Serializable]
public class CEASceneEffect : CEAEffectClone
{
	public CEASceneEffect(CoEffect owner) : base(owner)
	{
		mType = 1;
	}
}

/// <summary>
/// Billboard actor: its GameObject comes from ScreenBillboardManager instead of ObjectLoader, and
/// pre-play is not applied.
/// </summary>
[System.Serializable]
public class CEAScreenBillBoard : CEAEffectClone
{
	protected uint mActorID;
	
	public CEAScreenBillBoard(CoEffect owner) : base(owner)
	{
		mType = 2;
	}
	
	public override bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{
		string resName = cfg.GetString("Source");
		if (resName.Length == 0)
		{
			return false;
		}
		
		// An id of 0 from CreateBillboard counts as failure.
		mActorID = Singleton<ScreenBillboardManager>.Instance().CreateBillboard(resName);
		if (mActorID == 0)
		{
			return false;
		}
		
		ScreenBillboard bb = Singleton<ScreenBillboardManager>.Instance().GetScreenBillBoard(mActorID);
		if (bb == null)
		{
			return false;
		}
		
		mActor = bb.mGameObject;
		if (mActor == null)
		{
			return false;
		}
		
		MakeVisible(!mHiden);
		MakeAnimation(!mFrozen);
		
		return true;
	}
	
	/// <summary>
	/// Looks the billboard up again by id on every call instead of caching the object.
	/// </summary>
	public override ScreenBillboard GetBillBoard()
	{
		return Singleton<ScreenBillboardManager>.Instance().GetScreenBillBoard(mActorID);
	}
	
	/// <summary>
	/// Besides the base animation toggles, it also enables or disables PrefabGenerator and
	/// destroyThisTimed components with the same flag.
	/// </summary>
	public override void MakeAnimation(bool animed)
	{
		base.MakeAnimation(animed);
		
		if (mActor == null)
		{
			return;
		}
		
		PrefabGenerator[] parts = mActor.GetComponentsInChildren<PrefabGenerator>() as PrefabGenerator[];
		if (parts != null)
		{
			for (int i = 0, num = parts.Length; i < num; ++i)
			{
				parts[i].enabled = animed;
			}
		}
		
		destroyThisTimed[] parts2 = mActor.GetComponentsInChildren<destroyThisTimed>() as destroyThisTimed[];
		if (parts2 != null)
		{
			for (int i = 0, num = parts2.Length; i < num; ++i)
			{
				parts2[i].enabled = animed;
			}
		}		
	}
}


[System.Serializable]
public class CEAScreenEffect : CEAEffectClone
{
	public CEAScreenEffect(CoEffect owner) : base(owner)
	{
		mType = 3;
	}
}

/// <summary>
/// Actor that refers to an existing runtime object by id instead of owning one, so its Terminate
/// leaves that object alone.
/// </summary>
[System.Serializable]
public class CEARunTimeObject : CoEffectActor
{
	protected uint mRunTimeID;
	protected SceneRunTimeObjectType mRunTimeType;
	
	public CEARunTimeObject(CoEffect owner) : base(owner)
	{
	}
	
	public override bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{
		// The entry's "RunTimeID" string is the key used to read the id from the description; 0
		// means the object was not supplied.
		mRunTimeID = desc.GetRTUInt(cfg.GetString("RunTimeID"));
		if (mRunTimeID == 0)
		{
			return false;
		}
		
		return true;
	}
	
	public override uint GetRunTimeID()
	{
		return mRunTimeID;
	}

	public override SceneRunTimeObjectType GetRunTimeType()
	{
		return mRunTimeType;
	}	
}
	
[System.Serializable]
public class CEASceneObject : CEARunTimeObject
{
	/// <summary>
	/// Cached result of the most recent lookup; it is refreshed on every access because the scene
	/// object may be removed while the effect runs.
	/// </summary>
	protected SceneObject mSO;
	
	public CEASceneObject(CoEffect owner) : base(owner)
	{
		mRunTimeType = SceneRunTimeObjectType.SRTOT_SceneObject;
	}
	
	public override bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{
		if (base.InternalInitialize(cfg, desc) == false)
		{
			return false;
		}
		
		// Fails initialization when the id names no scene object at the time the effect is built.
		mSO = Singleton<SceneObjectManager>.Instance().GetSceneObject((int)mRunTimeID);
		if (mSO == null)
		{
			return false;
		}
		
		return true;
	}
	
	public override SceneObject GetSceneObject()
	{
		mSO = Singleton<SceneObjectManager>.Instance().GetSceneObject((int)mRunTimeID);
		return mSO;
	}
	
	public override GameObject GetActor()
	{
		GetSceneObject();
		return mSO != null ? mSO.GetActor() : null;
	}
	
	public override void Trigger(SceneRunTimeObjectType tgrType, uint id)
	{
		GetSceneObject();
		if (mSO == null)
		{
			return;
		}
		
		mSO.Trigger(tgrType, (int)id);
	}
	
	/// <summary>
	/// Resolves the child actor's GameObject and hands it to the GameObject overload; a child
	/// without one is ignored.
	/// </summary>
	public override void Attach(string anchorName, CoEffectActor child)
	{
		if (child == null)
		{
			return;
		}
		
		GameObject go = child.GetActor();
		if (go == null)
		{
			return;
		}
		
		Attach(anchorName, go);
	}
	
	public override void Detach(string anchorName, CoEffectActor child)
	{
		if (child == null)
		{
			return;
		}
		
		GameObject go = child.GetActor();
		if (go == null)
		{
			return;
		}
		
		Detach(anchorName, go);
	}
	
	/// <summary>
	/// When no transform named anchorName is found, the root transform is used. The child's local
	/// pose is saved and put back after reparenting, so its local offset in the effect asset
	/// becomes the offset from the anchor.
	/// </summary>
	public override void Attach(string anchorName, GameObject child)
	{
		if (child == null)
		{
			return;
		}
		
		GameObject owner = GetActor();
		if (owner == null)
		{
			return;
		}
		
		Transform anchor = owner.transform.FindChild(anchorName);
		if (anchor == null)
		{
			anchor = owner.transform;
		}
		
		Vector3 pos = child.transform.localPosition;
		Quaternion orientation = child.transform.localRotation;
		Vector3 scale = child.transform.localScale;
		
		child.transform.parent = anchor;
		child.transform.localPosition = pos;
		child.transform.localRotation = orientation;
		child.transform.localScale = scale;
	}
	
	/// <summary>
	/// Uses the same anchor lookup as Attach, and does nothing unless the child's parent is that
	/// anchor, which stops it from unparenting something attached elsewhere.
	/// </summary>
	public override void Detach(string anchorName, GameObject child)
	{
		if (child == null)
		{
			return;
		}
		
		GameObject owner = GetActor();
		if (owner == null)
		{
			return;
		}
		
		Transform anchor = owner.transform.FindChild(anchorName);
		if (anchor == null)
		{
			anchor = owner.transform;
		}
		
		if (child.transform.parent != anchor)
		{
			return;
		}
				
		// The owner's world pose is applied to the child while it is still parented.
		// Unparenting keeps that world pose.
		child.transform.position = owner.transform.position;
		child.transform.rotation = owner.transform.rotation;
		child.transform.parent = null;
	}
}
