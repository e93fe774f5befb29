/*
 * Player-backed actors that effect elements act on, each resolving its Player by runtime ID from
 * PlayerManager again on every call. CEAPlayer handles anchoring by child transform name, pushing
 * the car through its AI, freezing and melting control, and a flash behaviour ticked each frame.
 * Subclasses choose the GameObject that stands for the actor: the craft's native object, or none
 * for character and pet.
 */
using System;
using UnityEngine;

[Serializable]
public class CEAPlayer : CEARunTimeObject
{
	public CEAPlayer(CoEffect owner) : base(owner)
	{
		mFlash = new ResetCraftBehave();
		mRunTimeType = SceneRunTimeObjectType.SRTOT_Player;
	}
	
	public override bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{
		// Fails when the base fails or no player exists at the runtime ID; the lookup runs only
		// after the base succeeds.
		return base.InternalInitialize(cfg, desc)
		&&	(mPlayer = Singleton<PlayerManager>.Instance().GetPlayer((int)mRunTimeID)) != null;
	}
	
	public override void Terminate()
	{
		mFlash.End();
	}

    public override void Tick(float deltaTime)
	{
		// Only advances the flash behaviour each frame.
		mFlash.Update(deltaTime);
	}

	public override Player GetPlayer()
	{
		// Fetched again each time so mPlayer follows the manager's current state; the other
		// members call this first and then read mPlayer.
		return mPlayer = Singleton<PlayerManager>.Instance().GetPlayer((int)mRunTimeID);
	}

	public override bool IsInvincible()
	{
		this.GetPlayer();
		return mPlayer != null ? mPlayer.IsInvincibleToProp() : false;
	}
	
	public override void Attach(string anchorName, CoEffectActor child)
	{
		if (child == null) return;
		GameObject childObj = child.GetActor();
		if (childObj == null) return;
		this.Attach(anchorName, childObj);
	}

	public override void Detach(string anchorName, CoEffectActor child)
	{
		if (child == null) return;
		GameObject childObj = child.GetActor();
		if (childObj == null) return;
		this.Detach(anchorName, childObj);
	}

	public override void Attach(string anchorName, GameObject child)
	{
		if (child == null) return;
		
		GameObject myself = this.GetActor();
		if (myself == null) return;
		
		Transform anchor = myself.transform.FindChild(anchorName);
		if (anchor == null) return;
		
		// Local pose is saved and restored around reparenting, so the child keeps its old local
		// offset under the anchor rather than its world pose.
		Vector3 savePos = child.transform.localPosition;
		Quaternion saveRot = child.transform.localRotation;
		Vector3 saveScale = child.transform.localScale;
		
		child.transform.parent = anchor;
		
		child.transform.localPosition = savePos;
		child.transform.localRotation = saveRot;
		child.transform.localScale = saveScale;
	}

	public override void Detach(string anchorName, GameObject child)
	{
		if (child == null) return;
		
		GameObject myself = this.GetActor();
		if (myself == null) return;
		
		Transform anchor = myself.transform.FindChild(anchorName);
		if (anchor == null) return;
		// Only a child currently under this anchor is detached.
		if (child.transform.parent != anchor) return;
		
		// World values are set from the vehicle's world pose before unparenting, and clearing the
		// parent keeps the world pose, so the child stays where the vehicle was.
		child.transform.position = myself.transform.position;
		child.transform.rotation = myself.transform.rotation;
		
		child.transform.parent = null;
	}
	
	// A force acts on the car as on a unit mass for this frame.
	public override void AddGlobalForce(Vector3 force)
	{
		AddGlobalVelocity(force * Time.deltaTime);
	}

	// In the car's own axes; a forward push there is the N2O, N2OFactor times as strong.
	public override void AddLocalForce(Vector3 force)
	{
		this.GetPlayer();
		if (mPlayer == null || mPlayer.GetPlayerCraft() == null) return;
		if (force.z > 0) force.z *= mPlayer.GetPlayerCraft().N2OFactor;
		AddGlobalForce(mPlayer.GetRotation() * force);
	}
	
	// Moves only a local, live player's car; remote and replay cars follow their own data.
	public override void AddGlobalVelocity(Vector3 velocity)
	{
		this.GetPlayer();
		if (mPlayer == null || mPlayer.GetPlayerCraft() == null || mPlayer.GetPlayerCraft().GetCarAi() == null
		|| mPlayer.IsRemote() || mPlayer.IsReplay()) return;
		mPlayer.GetPlayerCraft().GetCarAi().AddVelocity(velocity);
	}

	public override void AddLocalVelocity(Vector3 velocity)
	{
		this.GetPlayer();
		// Rotated from the car's axes into world space, then passed through the same
		// local-and-live filter.
		if (mPlayer != null) AddGlobalVelocity(mPlayer.GetRotation() * velocity);
	}


	public override void PhsFreeze()
	{
	}
	
	public override void PhsMelt()
	{
	}
	
	public override void PhsControlFreeze()
	{
		// Refreshes the cached mPlayer and does nothing when the player or craft is missing.
		this.GetPlayer();
		if (mPlayer == null || mPlayer.GetPlayerCraft() == null) return;
		mPlayer.GetPlayerCraft().FreezeCar();
	}
	
	public override void PhsControlMelt()
	{
		this.GetPlayer();
		// Unlike the freeze, melting also needs a controller and a local, live player.
		if (mPlayer == null || mPlayer.GetPlayerCraft() == null || mPlayer.GetPlayerCraft().GetController() == null 
		|| mPlayer.IsRemote() || mPlayer.IsReplay()) return;
		mPlayer.GetPlayerCraft().MeltCar();
	}
	
	public override void PhsControlConfuse()
	{
		this.GetPlayer();
		if (mPlayer == null || mPlayer.GetPlayerCraft() == null 
		|| mPlayer.IsRemote() || mPlayer.IsReplay()) return;
	}

	public override void PhsControlUnconfuse()
	{
		this.GetPlayer();
		if (mPlayer == null || mPlayer.GetPlayerCraft() == null 
		|| mPlayer.IsRemote() || mPlayer.IsReplay()) return;
	}
	
	public override void StartFlash()
	{
		this.GetPlayer();
		// Starts with the refreshed player, which may be null.
		mFlash.Start(mPlayer);
	}

	public override void StopFlash()
	{
		mFlash.End();
	}

	public override void EnableHighSky()
	{
	}

	public override void DisableHighSky()
	{
	}

	protected Player mPlayer;
    protected ResetCraftBehave mFlash;
};

[Serializable]
public class CEAPlayerCraft : CEAPlayer
{
	public CEAPlayerCraft(CoEffect owner) : base(owner)
	{
		mType = ActorType.AT_CRAFT;
	}

	public override GameObject GetActor()
	{
		this.GetPlayer();
		// Null when the player or its craft is missing.
		return mPlayer != null && mPlayer.GetPlayerCraft() != null ? mPlayer.GetPlayerCraft().GetNativeObj() : null;
	}
	
	public override void MakeVisible(bool visible)
	{
		this.GetPlayer();
		if (mPlayer == null || mPlayer.GetPlayerCraft() == null) return;
		mPlayer.GetPlayerCraft().ShowFeature(visible);
	}
	
	public override void PlayAnimation(int id)
	{
		this.GetPlayer();
		if (mPlayer != null && !mPlayer.IsRemote() && !mPlayer.IsReplay()) mPlayer.PlayCraftAnimSmooth(id);
	}
	
	public override void StopAnimation(int id)
	{
		this.GetPlayer();
		if (mPlayer != null && !mPlayer.IsRemote() && !mPlayer.IsReplay()) mPlayer.StopCraftAnimSmooth(id);
	}
	
	public override void ReverseAnimation(int id, float speed)
	{
		this.GetPlayer();
		if (mPlayer!= null && !mPlayer.IsRemote() && !mPlayer.IsReplay())
		{
		}
	}
}

[Serializable]
public class CEAPlayerCharacter : CEAPlayer
{
	public CEAPlayerCharacter(CoEffect owner) : base(owner)
	{
		mType = ActorType.AT_CHARACTER;
	}
	
	public override GameObject GetActor()
	{
		// With no object, attaching anything to a character anchor does nothing.
		return null;
	}
	
	public override void MakeVisible(bool visible)
	{
		return;
	}

	public override void PlayAnimation(int id)
	{
		return;
	}

	public override void StopAnimation(int id)
	{
		return;
	}
}

[Serializable]
public class CEAPlayerPet : CEAPlayer
{
	public CEAPlayerPet(CoEffect owner) : base(owner)
	{
		mType = ActorType.AT_PET;
	}

	public override bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{
		return base.InternalInitialize(cfg, desc);
	}

	public override GameObject GetActor()
	{
		this.GetPlayer();
		return null;
	}
}
