/*
 * Camera key that moves the main camera in a straight line from where it stands at activation to
 * the "Pos" point read from config, over the key's duration. A zero duration snaps the camera
 * there at once.
 */
using UnityEngine;

[System.Serializable]
public class MCKMovePos : McKey
{
	protected Vector3 mStartPoint;
	
	protected Vector3 mTargetPos;
	
	public MCKMovePos()
	{
		mStartPoint = Vector3.zero;
		mTargetPos = Vector3.zero;
		
		mMcType = McKeyType.MovePos;
	}
	
	public override bool InternalInit(PDTable cfgTable)
	{
		PDArray pos = cfgTable.GetArray("Pos");
		if(pos != null)
		{
			mTargetPos.x = pos.GetFloat(0);
			mTargetPos.y = pos.GetFloat(1);
			mTargetPos.z = pos.GetFloat(2);
		}
		
		return true;
	}
	
	public override void Activate()
	{
		Camera cam = GetCamera();
		if(cam)
			mStartPoint = cam.transform.position;
			
		if(mDuration == 0 && cam)
			cam.transform.position = mTargetPos;
	}
	
	public override void InternalUpdate(float deltaTime)
	{
		if(mDuration <= 0)
			return;
		
		Camera cam = GetCamera();
		if(cam == null)
			return;
		
		// mEscapedTime still holds the time from before this tick, because McKey.Tick adds
		// deltaTime only after InternalUpdate. With duration 2 and 0.5 already elapsed, percent is
		// 0.25.
		float percent = mEscapedTime / mDuration;
		cam.transform.position = Vector3.Lerp(mStartPoint, mTargetPos, percent);
	}
}
