using System;
using UnityEngine;

/// <summary>
/// Aims for the host: every update it picks the player most straight ahead of the host's craft
/// within AimDistance, and shows the effect actor (the aim marker) at Offset above that craft.
/// A candidate must lie inside a cone whose minimum dot product runs from NearAngle at
/// NearDistance to FarAngle at FarDistance, so far targets need to be more nearly straight ahead.
/// The chosen target's type and id are read back through the RunTimeOutPut keys.
/// </summary>
[Serializable]
public class CEEAimSingle : CoEffectElement
{
	protected int mAimTargetType;
	protected float mAimDistance;
	protected float mNearDistance;
	protected float mFarDistance;
	protected float mNearAngle;
	protected float mFarAngle;
	protected string mOutPutTypeKey;
	protected string mOutPutIDKey;
	protected Vector3 mOffset = Vector3.zero;

	protected int mTargetType;
	protected int mTargetID;

	public CEEAimSingle(CoEffect owner) : base(owner)
	{
	}

	public override bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{
		mAimTargetType = (int)cfg.GetFloat("AimTargetType");
		mAimDistance = cfg.GetFloat("AimDistance");
		mNearDistance = cfg.GetFloat("NearDistance");
		mFarDistance = cfg.GetFloat("FarDistance");
		mNearAngle = cfg.GetFloat("NearAngle");
		mFarAngle = cfg.GetFloat("FarAngle");
		mOutPutTypeKey = cfg.GetString("RunTimeOutPutType");
		mOutPutIDKey = cfg.GetString("RunTimeOutPutID");
		CDArray offset = cfg.GetArray("Offset");
		if (offset != null)
			mOffset = new Vector3(offset.GetFloat(0), offset.GetFloat(1), offset.GetFloat(2));
		return true;
	}

	public override void Activate()
	{
		CoEffectActor marker = GetActor(mEffectActorID);
		if (marker != null) marker.MakeVisible(false);
	}

	public override void InternalUpdate(float deltaTime)
	{
		Player target = FindTarget();
		mTargetType = target != null ? (int)SceneRunTimeObjectType.SRTOT_Player : 0;
		mTargetID = target != null ? target.GetPlayerId() : 0;

		CoEffectActor marker = GetActor(mEffectActorID);
		if (marker == null) return;
		marker.MakeVisible(target != null);
		GameObject obj = marker.GetActor();
		if (target != null && obj != null)
			obj.transform.position = target.GetPlayerCraftPosition() + mOffset;
	}

	public override void Deactivate()
	{
		CoEffectActor marker = GetActor(mEffectActorID);
		if (marker != null) marker.MakeVisible(false);
	}

	protected virtual Player FindTarget()
	{
		if ((mAimTargetType & (int)SceneRunTimeObjectType.SRTOT_Player) == 0) return null;
		Player host = Singleton<PlayerManager>.Instance().GetHostPlayer();
		Player[] players = Singleton<PlayerManager>.Instance().GetAllPlayerArray();
		if (host == null || players == null) return null;

		Vector3 myPos = host.GetPlayerCraftPosition();
		Vector3 myDir = host.GetDirection().normalized;
		Player best = null;
		float bestDot = -2f;
		foreach (Player p in players)
		{
			if (p == null || p == host || p.IsShadow()) continue;
			Vector3 toTarget = p.GetPlayerCraftPosition() - myPos;
			float dist = toTarget.magnitude;
			if (dist <= 0 || dist > mAimDistance) continue;
			float ratio = mFarDistance > mNearDistance ? Mathf.Clamp01((dist - mNearDistance) / (mFarDistance - mNearDistance)) : 0f;
			float dot = Vector3.Dot(myDir, toTarget / dist);
			if (dot < Mathf.Lerp(mNearAngle, mFarAngle, ratio) || dot <= bestDot) continue;
			bestDot = dot;
			best = p;
		}
		return best;
	}

	public override int GetOutPutInt(string key)
	{
		if (key == mOutPutTypeKey) return mTargetType;
		if (key == mOutPutIDKey) return mTargetID;
		return -1;
	}
}
