/*
 * Plain record for one moving item, filled by MoveItemPointReader and read back through virtual
 * getters in MoveItem's constructor.
 */
using UnityEngine;

public class MoveItemPoint
{
	public int mIndex;
	public string mName;
	
	public Vector3 mStartPos;
	public Vector3 mEndPos;
	public Vector3 mDirection;
	
	public float mReborn;
	public float mSpeed;
	
	public virtual Vector3 GetStartPos() { return mStartPos ;}
	public virtual Vector3 GetEndPos() { return mEndPos ;}
	public virtual Vector3 GetDirection() { return mDirection ;}
	
	public virtual float GetRebornTime() { return mReborn ;}
	public virtual float GetSpeed() { return mSpeed ;}
}
