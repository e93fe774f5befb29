using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One racer: its craft, its race progress (RaceInfo), its pickups (money, chests, fragments),
/// the prop it holds (mStoreProps) and the prop it is aiming (mAimingProp), and its properties set
/// by effects. Subclasses are the host, the computer cars, remote and replay players.
/// </summary>
[Serializable]
public class Player
{
	// Effect property that makes the player immune to props (the shield).
	public const int PROPERTY_SHIELD = (int)PlayerPropertyType.PPT_MakeInvincible;
	// Seconds a prop is aimed before it fires.
	protected const float AIM_TIME = 1f;

	protected int mId;
	protected bool mEnable = true;
	protected CraftBase mPlayerCraft;
	protected RaceInfo mRaceInfo;
	protected PlayerActionRecorder mRecorder = new PlayerActionRecorder();
	protected Prop mStoreProps;
	protected Prop mAimingProp;
	protected float mAimEscapedTime;
	protected int mMoney;
	protected int mChestCount;
	protected int mFragmentCount;
	protected Dictionary<int, float> mProperties = new Dictionary<int, float>();
	protected Quaternion mLastRotation = Quaternion.identity;
	protected Vector3 mRotVelocity;

	public Player(int id)
	{
		mId = id;
		mRaceInfo = new RaceInfo();
	}

	public virtual int GetPlayerId() { return mId; }
	public virtual RaceInfo GetRaceInfo() { return mRaceInfo; }
	public virtual CraftBase GetPlayerCraft() { return mPlayerCraft; }
	public virtual PlayerActionRecorder GetRecorder() { return mRecorder; }
	public virtual bool IsEnable() { return mEnable; }
	public virtual bool IsAI() { return false; }
	public virtual bool IsReplay() { return false; }

	// The camera follows the host's car.
	public virtual bool IsBeingWatched() { return IsHost(); }

	public virtual void SetPlayerCraft(CraftBase craft)
	{
		if (mPlayerCraft != null) RemoveZoneDetector();
		mPlayerCraft = craft;
		if (craft == null) return;
		craft.SetPlayer(this);
		mLastRotation = craft.GetRotation();
		AddZoneDetector();
	}

	public virtual void SetEnable(bool enable)
	{
		mEnable = enable;
		if (mPlayerCraft != null) mPlayerCraft.SetEnable(enable);
	}

	public virtual void Terminate()
	{
		RemoveAimingProp();
		if (mStoreProps != null)
		{
			Singleton<PropManager>.Instance().DestroyProp(mStoreProps);
			mStoreProps = null;
		}
		if (mPlayerCraft != null)
		{
			RemoveZoneDetector();
			mPlayerCraft.Destroy();
			mPlayerCraft = null;
		}
	}

	public virtual void Update(float deltaTime)
	{
		if (!mEnable || mPlayerCraft == null) return;
		mPlayerCraft.Update(deltaTime);
		Quaternion rot = mPlayerCraft.GetRotation();
		if (deltaTime > 0)
		{
			Vector3 delta = (rot * Quaternion.Inverse(mLastRotation)).eulerAngles;
			mRotVelocity = new Vector3(Mathf.DeltaAngle(0, delta.x), Mathf.DeltaAngle(0, delta.y), Mathf.DeltaAngle(0, delta.z)) / deltaTime;
		}
		mLastRotation = rot;
		UpdateProp();
		UpdateSampleReport(deltaTime);
	}

	// ---- where the car is -------------------------------------------------------------------
	public virtual Vector3 GetPosition() { return mPlayerCraft != null ? mPlayerCraft.GetPosition() : Vector3.zero; }
	public virtual Vector3 GetPlayerCraftPosition() { return GetPosition(); }
	public virtual Quaternion GetRotation() { return mPlayerCraft != null ? mPlayerCraft.GetRotation() : Quaternion.identity; }
	public virtual Vector3 GetDirection() { return GetRotation() * Vector3.forward; }
	public virtual Vector3 GetVelocity() { return GetDirection() * GetCurForwardSpeed(); }
	public virtual Vector3 GetRotVelocity() { return mRotVelocity; }
	public virtual float GetRollTobase() { return mPlayerCraft != null ? mPlayerCraft.GetRollTobase() : 0; }
	public virtual float GetCurForwardSpeed() { return mPlayerCraft != null ? mPlayerCraft.GetCurSpeed() : 0; }
	public virtual float GetCurShowSpeed() { return mPlayerCraft != null ? mPlayerCraft.GetCurShowSpeed() : 0; }
	public virtual Vector4 GetCurrentTerrainColor() { return mPlayerCraft != null ? mPlayerCraft.GetCurrentTerrainColor() : Vector4.zero; }

	public virtual Quaternion GetDeRollRotation() { return GetRotation(); }

	// A point (and its facing) the given distance along the track from the player's checkpoint.
	public virtual Vector3 GetCPLocation(float distance, bool random)
	{
		Level level = Singleton<LevelManager>.Instance().GetCurrentLevel();
		if (level == null) return GetPosition();
		return level.GetLocationFromCheckPoint(mRaceInfo.GetCurCheckPointID(), GetPosition(), distance, random);
	}

	public virtual Quaternion GetCPRotation(float distance, bool random)
	{
		Level level = Singleton<LevelManager>.Instance().GetCurrentLevel();
		if (level == null) return GetRotation();
		return level.GetRotationFromCheckPoint(mRaceInfo.GetCurCheckPointID(), GetPosition(), distance, random);
	}

	// Distance to the nearest other racer (only those ahead when front), 99999 when there is none.
	public virtual float GetNearestDistance(bool front)
	{
		float nearest = 99999f;
		Player[] players = Singleton<PlayerManager>.Instance().GetEnablePlayerList();
		for (int i = 0; i < players.Length; i++)
		{
			Player p = players[i];
			if (p == this || p.GetPlayerCraft() == null) continue;
			if (front && p.GetRaceInfo().GetRestDistance() > mRaceInfo.GetRestDistance()) continue;
			nearest = Mathf.Min(nearest, (p.GetPosition() - GetPosition()).magnitude);
		}
		return nearest;
	}

	// ---- race progress ----------------------------------------------------------------------
	public virtual void SetRaceCurrentLap(int lap) { mRaceInfo.mCurLap = lap; }
	public virtual void SetRaceCurrentLapTime(float time) { mRaceInfo.mCurLapTime = time; }
	public virtual void SetRaceBestLapTime(float time) { mRaceInfo.mBestLapTime = time; }
	public virtual void SetRaceCurrentCheckPoint(int id) { mRaceInfo.mCurCheckPointID = id; }
	public virtual bool GetRaceIsFinished() { return mRaceInfo.IsFinish(); }

	public virtual void SetRaceIsFinished(bool finish, float time)
	{
		mRaceInfo.SetFinish(finish);
		mRaceInfo.SetTotalFinishTime(time);
		if (mPlayerCraft != null) mPlayerCraft.SetFinishMatch(finish);
	}

	// ---- pickups and score ------------------------------------------------------------------
	public virtual int GetMoney() { return mMoney; }
	public virtual int GetFrgment() { return mFragmentCount; }

	public virtual void AddMoney(int money)
	{
		mMoney += money;
		mRecorder.UpdateMoneyCount();
	}

	public virtual void AddChest(int chest) { mChestCount += chest; }
	public virtual void AddFrgment(int frgment) { mFragmentCount += frgment; }
	public virtual int GetBaseScore() { return mRecorder.GetCarBaseScore(); }
	public virtual void UpdateHitHinder() { mRecorder.UpdateHitHinder(); }
	public virtual void UpdateUseItemCount() { mRecorder.UpdateUseItem(); }

	// ---- properties set by effects ----------------------------------------------------------
	// Setting AddStoreProp hands the player the prop of that id (a prop box's gift).
	public virtual void SetProperty(int type, float value)
	{
		mProperties[type] = value;
		if (type == (int)PlayerPropertyType.PPT_AddStoreProp && value > 0) AddStoreProp((int)value, IsHost());
	}

	public virtual float GetProperty(int type)
	{
		float value;
		return mProperties.TryGetValue(type, out value) ? value : 0;
	}

	public virtual bool IsInvincibleToProp()
	{
		return GetProperty(PROPERTY_SHIELD) > 0 || (mPlayerCraft != null && mPlayerCraft.IsInvincible());
	}

	public virtual void PlayCraftAnimSmooth(int id)
	{
		if (mPlayerCraft != null) mPlayerCraft.PlayAnimationSmooth((ECraftAnim)id);
	}

	public virtual void StopCraftAnimSmooth(int id)
	{
		if (mPlayerCraft != null) mPlayerCraft.StopAnimation((ECraftAnim)id);
	}

	// ---- props --------------------------------------------------------------------------------
	protected virtual Prop CreateProp(int propId)
	{
		PropDesc desc = new PropDesc();
		desc.mTemplateID = propId;
		desc.mExecutorType = 0;
		desc.mExecutorID = GetPlayerId();
		return Singleton<PropManager>.Instance().CreateProp(desc);
	}

	// Holds a new prop in place of the one held; showUi tells the race page.
	public virtual void AddStoreProp(int propId, bool showUi)
	{
		Prop prop = CreateProp(propId);
		if (prop == null) return;
		if (mStoreProps != null) Singleton<PropManager>.Instance().DestroyProp(mStoreProps);
		mStoreProps = prop;
		if (showUi) OnStorePropChange();
	}

	// Uses the held prop when it is propId: a prop with an aim stage is aimed first, any other
	// runs at once.
	public virtual bool UseStoreProp(int propId)
	{
		if (mStoreProps == null || mStoreProps.GetTemplate().mID != propId || mAimingProp != null) return false;
		Prop prop = mStoreProps;
		mStoreProps = null;
		OnStorePropChange();
		StartProp(prop);
		UpdateUseItemCount();
		return true;
	}

	protected virtual void StartProp(Prop prop)
	{
		if (IsPropAbleToStartAim(prop))
		{
			mAimingProp = prop;
			mAimEscapedTime = 0;
		}
		else
			prop.StartProcess();
	}

	// Fires a missile at the car ranked just ahead; false when none is ahead.
	public virtual bool CreateMissile()
	{
		List<Player> ranks = Singleton<PlayerRankManager>.Instance().GetRankPlayerList();
		int at = ranks.IndexOf(this);
		if (at < 1) return false;
		PropDesc desc = new PropDesc();
		desc.mTemplateID = (int)EPropType.MissileProp;
		desc.mExecutorID = GetPlayerId();
		// Past the aim stage, so the prop keeps the target given here (type 1: a player).
		desc.mInitialPipelineState = (int)PropPipelineType.PPT_Process;
		desc.mTargetType = (int)SceneRunTimeObjectType.SRTOT_Player;
		desc.mTargetID = ranks[at - 1].GetPlayerId();
		Prop prop = Singleton<PropManager>.Instance().CreateProp(desc);
		if (prop == null) return false;
		RemoveAimingProp();
		StartProp(prop);
		return true;
	}

	public virtual bool CreateInvincibleEffect()
	{
		Prop prop = CreateProp((int)EPropType.EPT_ZB);
		if (prop == null) return false;
		prop.StartProcess();
		return true;
	}

	// Fires the held prop at the host.
	public virtual void AttackHost()
	{
		Player host = Singleton<PlayerManager>.Instance().GetHostPlayer();
		if (mStoreProps == null || host == null || host == this) return;
		Prop prop = mStoreProps;
		mStoreProps = null;
		RemoveAimingProp();
		if (prop.StartAimFake())
		{
			prop.TickAimFake(1, host.GetPlayerId());
			mAimingProp = prop;
			mAimEscapedTime = 0;
		}
		else
			prop.StartProcess();
	}

	// Aim state from the network: 1 starts aiming the held prop, 0 stops aiming.
	public virtual void ChangeAimState(byte state)
	{
		if (state == 0)
			RemoveAimingProp();
		else if (mAimingProp == null && mStoreProps != null)
		{
			Prop prop = mStoreProps;
			mStoreProps = null;
			OnStorePropChange();
			StartProp(prop);
		}
	}

	protected virtual bool IsPropAbleToStartAim(Prop prop) { return prop.StartAim(); }
	protected virtual bool IsPropAbleToEndAim(Prop prop) { return prop.EndAim(); }

	protected virtual void TickAimingProp()
	{
	}

	public virtual void RemoveAimingProp()
	{
		if (mAimingProp == null) return;
		Singleton<PropManager>.Instance().DestroyProp(mAimingProp);
		mAimingProp = null;
	}

	// Aims the aiming prop for AIM_TIME, then fires it at the target found, or drops it.
	protected virtual void UpdateProp()
	{
		if (mAimingProp == null) return;
		TickAimingProp();
		mAimEscapedTime += Time.deltaTime;
		if (mAimEscapedTime < AIM_TIME) return;
		Prop prop = mAimingProp;
		mAimingProp = null;
		if (IsPropAbleToEndAim(prop))
			prop.StartProcess();
		else
			Singleton<PropManager>.Instance().DestroyProp(prop);
	}

	public virtual void BlindOthers()
	{
	}

	protected virtual void OnStorePropChange()
	{
	}

	protected virtual void AddZoneDetector()
	{
	}

	protected virtual void RemoveZoneDetector()
	{
	}

	// ---- network (online races) ---------------------------------------------------------------
	protected virtual void UpdateSampleReport(float deltaTime)
	{
	}

	public virtual bool IsHost() { return false; }
	public virtual bool IsRemote() { return false; }
	public virtual bool IsShadow() { return false; }
	public virtual bool IsPropTriggerable() { return true; }
	public virtual int GetRoomPos() { return 0; }

	public virtual void NRS_RaceEnd()
	{
	}

	public virtual void NRS_RaceStart()
	{
	}

	public virtual void NRS_UpdatePlayerList()
	{
	}

	public virtual void SendSample()
	{
	}

	public virtual void StartFinish()
	{
	}

	public virtual void UpdateShadow()
	{
	}
}
