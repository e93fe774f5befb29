using System;
using UnityEngine;

/// <summary>
/// A grid slot. mPoint is first the offset read from the file (kept as the default point) and
/// the level then places it in the world at checkpoint 0.
/// </summary>
[Serializable]
public class StartPoint
{
	public int mID;
	public Vector3 mPoint;
	public Quaternion mRotation = Quaternion.identity;
	protected Vector3 mDefaultPoint;

	public virtual Vector3 GetPoint() { return mPoint; }
	public virtual Quaternion GetRotation() { return mRotation; }
	public virtual Vector3 GetDefaultPoint() { return mDefaultPoint; }
	public virtual void SetDefaultPoint(Vector3 point) { mDefaultPoint = point; }
}
