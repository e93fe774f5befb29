using System;
using UnityEngine;

/// <summary>
/// A car-to-car contact as the driving logic of one of the two cars sees it.
/// </summary>
[Serializable]
public class PhsCollisionInput
{
	public Vector3 mCollisionPos;
	public Vector3 mCollisionNormal;
	public Vector3 mOtherPos;
	public Quaternion mOtherRot = Quaternion.identity;
	public float mTargetDeltaTime;
	public bool mSpeedUp;
	public Vector3 mOtherSize;
	public bool mFreeze;
	public int mOtherPlayerID;
}
