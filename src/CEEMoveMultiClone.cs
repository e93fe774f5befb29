using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Like CEEMoveSelf, but sends one copy of the effect actor's object to each node named in
/// MoveTargetActorNodes on the target actor. The first node takes the original object and later
/// nodes take copies, which Deactivate destroys.
/// </summary>
[Serializable]
public class CEEMoveMultiClone : CEEMoveSelf
{
	protected List<string> mNodeNames = new List<string>();
	protected List<GameObject> mClones = new List<GameObject>();
	protected List<string> mNodeOf = new List<string>();
	protected List<Vector3> mStartPosList = new List<Vector3>();
	protected List<Vector3> mMoveDirList = new List<Vector3>();
	protected List<Vector3> mTargetPointList = new List<Vector3>();

	public CEEMoveMultiClone(CoEffect owner) : base(owner)
	{
	}

	public override bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{
		if (!base.InternalInitialize(cfg, desc)) return false;
		CDArray nodes = cfg.GetArray("MoveTargetActorNodes");
		if (nodes != null)
			for (int i = 0; i < nodes.GetNum(); ++i) mNodeNames.Add(nodes.GetString(i));
		else
			mNodeNames.Add(mTargetActorNodeName);
		return true;
	}

	public override void Activate()
	{
		GameObject obj = GetMoveObject();
		if (obj == null) return;
		for (int i = 0; i < mNodeNames.Count; ++i)
		{
			GameObject clone = i == 0 ? obj : UnityEngine.Object.Instantiate(obj) as GameObject;
			if (clone == null) continue;
			clone.transform.position = obj.transform.position;
			clone.transform.rotation = obj.transform.rotation;
			BeginMove(clone.transform, mNodeNames[i]);
			mClones.Add(clone);
			mNodeOf.Add(mNodeNames[i]);
			mStartPosList.Add(mStartPos);
			mMoveDirList.Add(mMoveDir);
			mTargetPointList.Add(mTargetPoint);
		}
	}

	public override void InternalUpdate(float deltaTime)
	{
		for (int i = 0; i < mClones.Count; ++i)
		{
			if (mClones[i] == null) continue;
			// Each copy keeps its own direction and target point.
			mMoveDir = mMoveDirList[i];
			mTargetPoint = mTargetPointList[i];
			StepMove(mClones[i].transform, mStartPosList[i], mNodeOf[i], deltaTime);
		}
	}

	public override void Deactivate()
	{
		for (int i = 1; i < mClones.Count; ++i)
			if (mClones[i] != null) UnityEngine.Object.Destroy(mClones[i]);
		mClones.Clear();
		mNodeOf.Clear();
		mStartPosList.Clear();
		mMoveDirList.Clear();
		mTargetPointList.Clear();
	}
}
