using System;
using UnityEngine;

/// <summary>
/// Moves the effect actor's object. Direction types (ToDir, ToActorDir) travel at MoveSpeed; point
/// and actor types glide from the start position to the target over the part's duration (a zero
/// duration places the object at once, an open-ended one travels at MoveSpeed). ToActor and
/// ToActor2 follow the target node as it moves, and ToActor2 also turns the object to face it.
/// </summary>
[Serializable]
public class CEEMoveSelf : CEEMove
{
	protected Vector3 mStartPos;
	protected Vector3 mMoveDir;

	public CEEMoveSelf(CoEffect owner) : base(owner)
	{
	}

	protected virtual GameObject GetMoveObject()
	{
		CoEffectActor actor = GetActor(mEffectActorID);
		return actor != null ? actor.GetActor() : null;
	}

	/// <summary>
	/// World position of the target actor's node, or of the actor itself when the node is missing.
	/// </summary>
	protected virtual bool GetTargetNodePos(string nodeName, out Vector3 pos)
	{
		pos = Vector3.zero;
		CoEffectActor target = GetActor(mTargetActorID);
		GameObject obj = target != null ? target.GetActor() : null;
		if (obj == null) return false;
		Transform node = string.IsNullOrEmpty(nodeName) ? null : obj.transform.FindChild(nodeName);
		pos = node != null ? node.position : obj.transform.position;
		return true;
	}

	protected virtual void BeginMove(Transform t, string nodeName)
	{
		mStartPos = t.position;
		Vector3 targetPos;
		if (mTargetType == (int)EffectMoveTargetType.EMTT_ToDir)
			mMoveDir = mCoordinate == (int)EffectCoordinateType.ECT_Relative ? t.rotation * mTargetDir : mTargetDir;
		else if (mTargetType == (int)EffectMoveTargetType.EMTT_ToActorDir && GetTargetNodePos(nodeName, out targetPos))
			mMoveDir = (targetPos - mStartPos).normalized;
		else if (mTargetType == (int)EffectMoveTargetType.EMTT_ToActorPoint && GetTargetNodePos(nodeName, out targetPos))
			mTargetPoint = targetPos;
	}

	protected virtual void StepMove(Transform t, Vector3 startPos, string nodeName, float deltaTime)
	{
		if (mTargetType == (int)EffectMoveTargetType.EMTT_ToDir || mTargetType == (int)EffectMoveTargetType.EMTT_ToActorDir)
		{
			// A positive MoveToDirLifeTime ends the travel early.
			if (mToDirLifeTime <= 0 || mEscapedTime < mToDirLifeTime)
				t.position = t.position + mMoveDir * (mSpeed * deltaTime);
			return;
		}

		Vector3 target = mTargetPoint;
		if ((mTargetType == (int)EffectMoveTargetType.EMTT_ToActor || mTargetType == (int)EffectMoveTargetType.EMTT_ToActor2)
			&& !GetTargetNodePos(nodeName, out target))
			return;

		if (mDuration < 0)
			t.position = Vector3.MoveTowards(t.position, target, mSpeed * deltaTime);
		else
			t.position = Vector3.Lerp(startPos, target, mDuration > 0 ? Mathf.Clamp01((mEscapedTime + deltaTime) / mDuration) : 1f);

		Vector3 facing = target - t.position;
		if (mTargetType == (int)EffectMoveTargetType.EMTT_ToActor2 && facing.sqrMagnitude > 0)
			t.rotation = Quaternion.LookRotation(facing);
	}

	public override void Activate()
	{
		GameObject obj = GetMoveObject();
		if (obj != null) BeginMove(obj.transform, mTargetActorNodeName);
	}

	public override void InternalUpdate(float deltaTime)
	{
		GameObject obj = GetMoveObject();
		if (obj != null) StepMove(obj.transform, mStartPos, mTargetActorNodeName, deltaTime);
	}
}
