/*
 * Defines the timed parts of a composite effect, each read from a config table and then driven by
 * its owner's ticks. Initialize reads the shared timing and invincibility flags, scales the times
 * by the owner's duration when that is non-negative, then hands the table to the subclass's
 * InternalInitialize. Tick runs the lifecycle: on the first tick CheckActivitable decides between
 * Activate and finishing at once, then InternalUpdate, then CheckFinished, then Deactivate on the
 * tick that finishes. Subclasses look up actors through the owner by ID to show them, animate
 * them, attach them to anchor nodes, clone them onto several anchors, or read move targets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CoEffectElement
{
	public CoEffectElement(CoEffect owner)
	{
		mOwner = owner;
	}
	
	/// <summary>
	/// Returns false for a null table, otherwise the subclass's result. When the owner duration is
	/// non-negative the config times are fractions of it: owner duration 4, StartTime 0.25 and
	/// Duration 0.5 give a start of 1 and a duration of 2. With a negative owner duration the
	/// config values are used as they stand.
	/// </summary>
	public virtual bool Initialize(CDTable cfg, CoEffectDesc desc)
	{
		if (cfg == null) return false;
		
		mID = (int)cfg.GetFloat("ID");
		mEffectActorID = (int)cfg.GetFloat("ActorID");

        if(mOwner.GetDuration() >= 0)
        {
            mStartTime = cfg.GetFloat("StartTime") * mOwner.GetDuration();
            mDuration = cfg.GetFloat("Duration") * mOwner.GetDuration();
        }
        else
        {
            mStartTime = cfg.GetFloat("StartTime");
            mDuration = cfg.GetFloat("Duration");
        }
		
		mIsKeyEffect = cfg.GetFloat("IsKeyEffect") != 0 ? true : false;
		mIsAcceptExtra = cfg.GetFloat("mIsAcceptExtra") != 0 ? true : false;
		mIsKeyEffectOfTarget = cfg.GetFloat("IsKeyEffectOfTarget") != 0 ? true : false;
		mValidWhenInvincible = cfg.GetFloat("ValidWhenInvincible") != 0 ? true : false;
		mInvincibleActorID = (int)cfg.GetFloat("InvincibleActorID");
		
		// Extra part duration replaces the duration only when accept-extra is set, and the sum is
		// clamped at zero; a negative duration is kept as is. Example: duration 2 with extra -3
		// gives 0.
		float partDuration = mDuration + mOwner.GetExtraPartDuration();
		partDuration = partDuration >= 0 ? partDuration : 0;
		
		mDuration = mDuration >= 0 ? (!mIsAcceptExtra ? mDuration : partDuration)
								   : mDuration;
		
		return InternalInitialize(cfg, desc);
	}
	
	public virtual float GetFinishTime()
	{
		// A negative duration means the element has no timed end, so that negative value is
		// returned instead of a time.
		return mDuration >= 0 ? mStartTime + mDuration : mDuration;
	}
	
	public virtual bool IsFinished()
	{
		return mIsFinished;
	}
	
	/// <summary>
	/// Order matters: ValidWhenInvincible makes the element run only while the actor at
	/// mInvincibleActorID is invincible and skips the key-effect checks. Otherwise a key effect is
	/// blocked by its own actor's invincibility and a key-of-target effect by its target's.
	/// </summary>
	public virtual bool CheckActivitable()
	{
		if (mValidWhenInvincible)
		{
			return IsActorInvincible(mOwner.GetID()) ? true : false;
		}
		else if (mIsKeyEffect && IsEffectActorInvincible(mOwner.GetID()))
		{
			return false;
		}
		else if (mIsKeyEffectOfTarget && IsTargetEffectActorInvincible(mOwner.GetID()))
		{
			return false;
		}
		return true;
	}

	protected virtual bool IsActorInvincible(int id)
	{
		// Uses the actor at mInvincibleActorID; a missing actor or player counts as not
		// invincible.
		CoEffectActor actor = this.GetActor(mInvincibleActorID);
		return actor != null ? actor.GetPlayer() != null ? actor.GetPlayer().IsInvincibleToProp() : false : false;
	}
	
	protected virtual bool IsEffectActorInvincible(int id)
	{
		CoEffectActor actor = this.GetEffectActor();
		return actor != null ? actor.GetPlayer() != null ? actor.GetPlayer().IsInvincibleToProp() : false : false;
	}

	protected virtual bool IsTargetEffectActorInvincible(int id)
	{
		CoEffectActor actor = this.GetTargetEffectActor();
		return actor != null ? actor.GetPlayer() != null ? actor.GetPlayer().IsInvincibleToProp() : false : false;
	}
	
	public virtual CoEffectActor GetEffectActor()
	{
		return this.GetActor(mEffectActorID);
	}
	
	public virtual CoEffectActor GetTargetEffectActor()
	{
		// The base has no target, so the key-of-target check never blocks here; the attach
		// elements return their anchor actor instead.
		return null;
	}

	public virtual void Tick(float deltaTime)
	{
		if (mIsFinished) return;

		if (!mIsStarted)
		{
			// An element that fails the check is marked both started and finished, so later ticks
			// return at once and neither Activate nor Deactivate ever runs for it.
			if (!CheckActivitable())
			{
				mIsFinished = true;
				mIsStarted = true;
				return;
			}
			
			Activate();
			mIsStarted = true;
		}

		// Runs on the activating tick too, so an element with zero duration gets one update and is
		// deactivated on the same tick it activates.
		InternalUpdate(deltaTime);

		CheckFinished(deltaTime);

		if (mIsFinished) Deactivate();
	}

	public virtual bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{
		// A subclass that does not override this makes Initialize fail.
		return false;
	}

	public virtual void InternalUpdate(float deltaTime)
	{
	}

	public virtual void Activate()
	{
	}

	public virtual void Deactivate()
	{
	}

	public virtual int	GetOutPutInt(string key)
	{
		return 0;
	}
	
	public virtual uint GetOutPutUInt(string key)
	{
		return 0;
	}

	protected virtual bool CheckFinished(float deltaTime)
	{
		// Time counts from the first Tick; mStartTime is not read here. Example: duration 1 with
		// ticks of 0.4 finishes on the third tick at 1.2. A negative duration never finishes here.
		mEscapedTime += deltaTime;
		if (mDuration >= 0 && mEscapedTime >= mDuration)
		{
			mIsFinished = true;
		}
		return mIsFinished;
	}

	protected virtual CoEffectActor GetActor(int id)
	{
		return mOwner != null ? mOwner.GetActor(id) : null;
	}
	
	public float mStartTime;

	protected CoEffect mOwner = null;
	protected int mID;
	protected int mEffectActorID;
	
	protected float mDuration;
	protected float mEscapedTime;// used to duration
	protected bool mIsStarted;
	protected bool mIsFinished;
	
	protected bool mIsKeyEffect;
	protected bool mIsAcceptExtra;
	protected bool mIsKeyEffectOfTarget;
	protected bool mValidWhenInvincible;
	protected int mInvincibleActorID;
};

[Serializable]
public class CEEVisible : CoEffectElement
{
	public CEEVisible(CoEffect owner) : base(owner) 
	{
	}

	public override bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{	
		mMakeVisible = cfg.GetFloat("MakeVisible") != 0 ? true : false;
		return true;
	}

	public override void InternalUpdate(float deltaTime)
	{
	}

	public override void Activate()
	{	
		// Visibility is set once on activation and left as is when the element ends.
		CoEffectActor actor = this.GetActor(mEffectActorID);
		if (actor == null) return;
		
		actor.MakeVisible(mMakeVisible);
	}

	public override void Deactivate()
	{
	}
	
	protected bool mMakeVisible;
};

[Serializable]
public class CEEParticleAnim : CoEffectElement
{
	public CEEParticleAnim(CoEffect owner) : base(owner) 
	{
	}

	public override bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{	
		return true;
	}

	public override void InternalUpdate(float deltaTime)
	{
	}

	public override void Activate()
	{
		CoEffectActor actor = this.GetActor(mEffectActorID);
		if (actor == null) return;
		
		actor.MakeAnimation(true);
	}

	public override void Deactivate()
	{
	}
};

[Serializable]
public class CEESkeletonAnim : CoEffectElement
{
	public CEESkeletonAnim(CoEffect owner) : base(owner) 
	{
	}
	
	public override bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{	
		mAnimationID = (int)cfg.GetFloat("AnimID");
		mRewind = cfg.GetFloat("Rewind") != 0 ? true : false;
		mStopSmooth = cfg.GetFloat("StopSmooth") != 0 ? true : false;
		mStopSmoothTime = cfg.GetFloat("StopSmoothTime");
		return true;
	}

	public override void InternalUpdate(float deltaTime)
	{
	}

	public override void Activate()
	{	
		CoEffectActor actor = this.GetActor(mEffectActorID);
		if (actor == null) return;
		
		actor.PlayAnimation(mAnimationID);
	}
	
	public override void Deactivate()
	{	
		// Rewind stops the animation and StopSmooth reverses it over StopSmoothTime; when both are
		// set the stop runs first.
		CoEffectActor actor = this.GetActor(mEffectActorID);
		if (actor == null) return;
		
		if (mRewind) actor.StopAnimation(mAnimationID);

		if (mStopSmooth) actor.ReverseAnimation(mAnimationID, mStopSmoothTime);

	}
	
	protected int mAnimationID;
	protected bool mRewind;
	protected bool mStopSmooth;
	protected float mStopSmoothTime;
};

[Serializable]
public class CEEAttach : CoEffectElement
{
	public CEEAttach(CoEffect owner) : base(owner)
	{
		mVisible = true;
		mAnimable = true;
		mGameObjectFile = String.Empty;
		mListener = new List<int>();
	}

	public override CoEffectActor GetTargetEffectActor()
	{
		return this.GetActor(mAnchorActorID);
	}
	
	public override bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{
		mAnchorActorID = (int)cfg.GetFloat("AnchorActorID");
		mAnchorName = cfg.GetString("AnchorNode");

		mAttachByOffsetZero = cfg.GetFloat("AttachByOffsetZero") != 0 ? true : false;

		mVisible = cfg.GetFloat("NotVisible") != 0 ? false : true;
		mAnimable = cfg.GetFloat("NotAnimable") != 0 ? false : true;

		CDArray array = cfg.GetArray("Listeners");
		if (array != null)
		{
			for(int i = 0; i < array.GetNum(); ++i)
			{
				mListener.Add((int)array.GetFloat(i));
			}
		}
		
		// The RunTimeSource key is resolved through the effect descriptor into the resource path
		// loaded on activation.
		mGameObjectFile = desc.GetRTString(cfg.GetString("RunTimeSource"));

		return true;
	}

	public override void InternalUpdate(float deltaTime)
	{
	}

	public override void Activate()
	{	
		CoEffectActor actor = this.GetActor(mEffectActorID);
		if (actor == null) return;

		CoEffectActor anchorActor = this.GetActor(mAnchorActorID);
		// A billboard actor is skipped entirely, with no visibility, sound or attach, when the
		// anchor's player is neither the host nor being watched.
		if (actor.GetBillBoard() != null && anchorActor != null 
		&& anchorActor.GetPlayer() != null && !anchorActor.GetPlayer().IsHost() && !anchorActor.GetPlayer().IsBeingWatched()) return;

		actor.MakeVisible(mVisible);
		actor.MakeAnimation(mAnimable);

		int i;
		CoEffectActor listener;
		// The sound plays at most once, for the first listener whose player is being watched.
		for (i = 0; i < mListener.Count; ++i)
		{
			listener = this.GetActor(mListener[i]);
			if (listener != null && listener.GetPlayer() != null && listener.GetPlayer().IsBeingWatched())
			{
				actor.PlaySound();
				break;
			}
		}

		if (anchorActor == null) return;
		
		GameObject clone = null;
		// Resets the local pose first; an anchor that keeps local values on attach, as CEAPlayer
		// does, then places the actor exactly on the anchor node.
		if (mAttachByOffsetZero)
		{
			clone = actor.GetActor();
			if (clone)
			{
				clone.transform.localPosition = Vector3.zero;
				clone.transform.localRotation = Quaternion.identity;
			}
		}
		
		if (!String.IsNullOrEmpty(mGameObjectFile))
		{
			// The loaded object becomes a child of the actor's object at zero local pose, so it
			// follows the actor.
			GameObject obj = ObjectLoader.LoadGameObject(mGameObjectFile);
			if (obj)
			{
				clone = actor.GetActor();
				if (clone)
				{
					obj.transform.parent = clone.transform;
					obj.transform.localPosition = Vector3.zero;
					obj.transform.localRotation = Quaternion.identity;
				}
			}
		}

		anchorActor.Attach(mAnchorName, actor);
	}

	public override void Deactivate()
	{	
		// Hides the actor first, then detaches it only if the anchor actor still resolves.
		CoEffectActor actor = this.GetActor(mEffectActorID);
		if (actor == null) return;
		
		actor.MakeVisible(false);

		CoEffectActor anchorActor = this.GetActor(mAnchorActorID);
		if (anchorActor == null) return;

		anchorActor.Detach(mAnchorName, actor);
	}

	protected int mAnchorActorID;
	protected String mAnchorName;
	protected bool mAttachByOffsetZero;
	protected bool mVisible;
	protected bool mAnimable;
	protected String mGameObjectFile;

	protected List<int> mListener;
};

[Serializable]
public class CEEAttachMultiClone : CoEffectElement
{
	public CEEAttachMultiClone(CoEffect owner) : base(owner)
	{
		mAnchorNames = new List<String>();
		mClones = new Dictionary<String, GameObject>();
	}

	public override CoEffectActor GetTargetEffectActor()
	{
		return this.GetActor(mAnchorActorID);
	}

	public override bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{
		mAnchorActorID = (int)cfg.GetFloat("AnchorActorID");

		CDArray array = cfg.GetArray("AnchorNodes");
		if (array != null)
		{
			for(int i = 0; i < array.GetNum(); ++i)
			{
				mAnchorNames.Add(array.GetString(i));
			}
		}

		return true;
	}

	public override void InternalUpdate(float deltaTime)
	{
	}

	public override void Activate()
	{	
		CoEffectActor actor = this.GetActor(mEffectActorID);
		if (actor == null) return;
		
		GameObject obj = actor.GetActor();
		if (!obj) return;

		CoEffectActor anchorActor = this.GetActor(mAnchorActorID);
		if (anchorActor == null) return;

		// Anchors already in mClones or missing on the anchor actor are skipped, so duplicate
		// names attach once.
		for(int i = 0; i < mAnchorNames.Count; ++i)
		{
			if(mClones.ContainsKey(mAnchorNames[i]))
			{
				continue;
			}
			
			if (!anchorActor.HasNode(mAnchorNames[i]))
			{
				continue;
			}

			// Index 0 uses the actor's own object and later anchors get copies; if anchor 0 is
			// skipped, every attached object is a copy.
			GameObject temp = i == 0 ? obj : UnityEngine.Object.Instantiate(obj) as GameObject;
			if(temp == null)
			{
				continue;
			}

			MakeVisible(temp);
			MakeAnimation(temp);
			
			mClones.Add(mAnchorNames[i], temp);
			anchorActor.Attach(mAnchorNames[i], temp);
		}
	}

	public override void Deactivate()
	{	
		CoEffectActor actor = this.GetActor(mEffectActorID);
		if (actor == null) return;
		
		GameObject obj = actor.GetActor();
		if (!obj) return;

		CoEffectActor anchorActor = this.GetActor(mAnchorActorID);
		if (anchorActor == null) return;

		// Detaches and destroys every stored object, including the actor's own object used for
		// index 0.
		foreach(KeyValuePair<String, GameObject> kvp in mClones)
		{
			anchorActor.Detach(kvp.Key, kvp.Value);
			GameObject.Destroy(kvp.Value);
		}
		mClones.Clear();
	}
	
	public virtual void MakeVisible(GameObject actor)
	{
		if (actor == null) return;
		
		// Enables every mesh and particle renderer in the object and its children.
		MeshRenderer[] meshRenderers = actor.GetComponentsInChildren<MeshRenderer>() as MeshRenderer[];
		if (meshRenderers != null)
		{
			foreach (MeshRenderer renderer in meshRenderers)
			{
				renderer.enabled = true;
			}
		}
		
		ParticleRenderer[] particlerRenderers = actor.GetComponentsInChildren<ParticleRenderer>() as ParticleRenderer[];
		if (particlerRenderers != null)
		{
			foreach (ParticleRenderer renderer in particlerRenderers)
			{
				renderer.enabled = true;
			}
		}
	}
	
	public virtual void MakeAnimation(GameObject actor)
	{
		if (actor == null) return;
		
		// Enables and plays every animation and enables every particle emitter under the object.
		Animation[] animations = actor.GetComponentsInChildren<Animation>() as Animation[];
		if (animations != null)
		{
			foreach (Animation animation in animations)
			{
				animation.enabled = true;
				animation.Play();
			}
		}
		
		ParticleEmitter[] particleEmitters = actor.GetComponentsInChildren<ParticleEmitter>() as ParticleEmitter[];
		if (particleEmitters != null)
		{
			foreach (ParticleEmitter particleEmitter in particleEmitters)
			{
				particleEmitter.enabled = true;
			}
		}
	}

	protected List<String> mAnchorNames;

	protected int mAnchorActorID;
	
	protected Dictionary<String, GameObject> mClones;
};

[Serializable]
public class CEEMove : CoEffectElement
{
	public CEEMove(CoEffect owner) : base(owner)
	{
	}

	public override bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{
		mCoordinate = (int)cfg.GetFloat("Coordinate");
		
		mTargetType = (int)cfg.GetFloat("MoveTargetType");
		mSpeed = cfg.GetFloat("MoveSpeed");
		mToDirLifeTime = cfg.GetFloat("MoveToDirLifeTime");
		// Target type 0 reads a direction and normalizes it, 2 reads a point, and 1, 3, 4 and 6
		// read an actor ID and node name; any other type fails initialization. A fixed array in
		// the table wins over the runtime vector lookup.
		switch (mTargetType)
		{
		case 0: 
			{
				CDArray dir = cfg.GetArray("MoveTargetDir");
				if (dir != null)
				{
					mTargetDir.x = dir.GetFloat(0);
					mTargetDir.y = dir.GetFloat(1);
					mTargetDir.z = dir.GetFloat(2);
				}
				else
					mTargetDir = desc.GetRTVector(cfg.GetString("RunTimeMoveTargetDir"));
				mTargetDir.Normalize();
				break;
			}
		case 2: 
			{
				CDArray point = cfg.GetArray("MoveTargetPoint");
				if (point != null)
				{
					mTargetPoint.x = point.GetFloat(0);
					mTargetPoint.y = point.GetFloat(1);
					mTargetPoint.z = point.GetFloat(2);
				}
				else
					mTargetPoint = desc.GetRTVector(cfg.GetString("RunTimeMoveTargetPoint"));
				break;
			}
		case 1: 
		case 3: 
		case 4: 
		case 6: 
			{
				mTargetActorID = (int)cfg.GetFloat("MoveTargetActorID");
				mTargetActorNodeName = cfg.GetString("MoveTargetActorNode");
				break;
			}
		default:
			{
				return false;
			}
		}

		return true;
	}

	public override void InternalUpdate(float deltaTime)
	{
	}

	public override void Activate()
	{
	}

	public override void Deactivate()
	{

	}
	
	protected int mTargetType;
	protected int mCoordinate;
	
	protected float mSpeed;
	
	protected Vector3 mTargetDir;
	protected float mToDirLifeTime;
	
	protected Vector3 mTargetPoint;
	
	protected int mTargetActorID;
	protected String mTargetActorNodeName;
};
