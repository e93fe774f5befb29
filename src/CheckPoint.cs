using System;
using UnityEngine;

/// <summary>
/// One track checkpoint: a point with a facing, linked by id to the next and previous checkpoints.
/// The plane through the point across its facing is the line that a car passes.
/// </summary>
[Serializable]
public class CheckPoint
{
	public int mID;
	public Vector3 mPoint;
	public Quaternion mRotation = Quaternion.identity;
	public int[] mNextPoint = new int[0];
	public int[] mPrevPoint = new int[0];
	protected float mRestDistance = 99999f;
	protected int mDeepDegree;

	public virtual CheckPoint Clone()
	{
		CheckPoint cp = (CheckPoint)MemberwiseClone();
		cp.mNextPoint = (int[])mNextPoint.Clone();
		cp.mPrevPoint = (int[])mPrevPoint.Clone();
		return cp;
	}

	public virtual Vector3 GetPoint() { return mPoint; }
	public virtual Quaternion GetRotation() { return mRotation; }
	public virtual Quaternion GetResetRotation() { return mRotation; }
	public virtual Vector3 GetDirection() { return mRotation * Vector3.forward; }
	public virtual Vector3 GetTerrainNormal() { return mRotation * Vector3.up; }
	public virtual float GetDistance(Vector3 pos) { return (pos - mPoint).magnitude; }

	// True when pos lies on the forward side of the checkpoint plane.
	public virtual bool IsInFrontSide(Vector3 pos)
	{
		return Vector3.Dot(pos - mPoint, GetDirection()) >= 0;
	}

	public virtual int GetNextCount() { return mNextPoint == null ? 0 : mNextPoint.Length; }
	public virtual int GetPrevCount() { return mPrevPoint == null ? 0 : mPrevPoint.Length; }

	public virtual int GetNextPointId(int index)
	{
		return (index < 0 || index >= GetNextCount()) ? -1 : mNextPoint[index];
	}

	public virtual int GetPrevPointId(int index)
	{
		return (index < 0 || index >= GetPrevCount()) ? -1 : mPrevPoint[index];
	}

	// One of the next checkpoints, picked at random where the track forks; -1 when there is none.
	public virtual int RandomNextPointId()
	{
		int count = GetNextCount();
		return count <= 0 ? -1 : mNextPoint[UnityEngine.Random.Range(0, count)];
	}

	public virtual float GetRestDistance() { return mRestDistance; }
	public virtual void SetRestDistance(float distance) { mRestDistance = distance; }
	public virtual int GetDeepDegree() { return mDeepDegree; }
	public virtual void SetDeepDegree(int deep) { mDeepDegree = deep; }
}
