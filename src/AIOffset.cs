using System;
using UnityEngine;

/// <summary>
/// The run-up of one car from its grid slot to the first AI point, and its time at balance speed.
/// </summary>
[Serializable]
public class AIOffset
{
	public Vector3 mStartPos;
	public Quaternion mStartRotation = Quaternion.identity;
	public float mTimeOffset;
	public Vector3 mToPos;
	public Quaternion mToRotation = Quaternion.identity;
}
