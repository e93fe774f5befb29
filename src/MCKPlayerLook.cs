/*
 * Camera key that glides the main camera from its position at activation toward where the player
 * camera would sit for a given player's craft. Each time, it switches CameraManager to the player
 * camera for that craft, steps it once, reads that camera's position as the target, then switches
 * back to the movie camera. The target is worked out again on every tick, so it follows the moving
 * craft, and the blend uses an ease-out curve.
 */
using UnityEngine;

[System.Serializable]
public class MCKPlayerLook : McKey
{
	protected int mPlayerId;
	
	protected Vector3 mStartPoint;
	
	protected Vector3 mTargetPos;
	
	public MCKPlayerLook()
	{
		mStartPoint = Vector3.zero;
		mTargetPos = Vector3.zero;
		
		mMcType = McKeyType.PlayerLook;
	}
	
	public override bool InternalInit(PDTable cfgTable)
	{		
		mPlayerId = cfgTable.GetInt("PlayerId");
		return true;
	}
	
	
	public override void Activate()
	{
		Camera cam = GetCamera();
		if(cam)
			mStartPoint = cam.transform.position;
		
		Player player = GetPlayer(mPlayerId);
		if(player != null)
		{
			CameraManager.Instance().BeginPlayerCamera(player.GetPlayerCraft().GetNative());
			PlayerCamera pCamera = CameraManager.Instance().GetPlayerCamera();
			pCamera.Update(Time.deltaTime);
			mTargetPos = pCamera.GetCamera().transform.position;
			CameraManager.Instance().EndPlayerCamera();
				
			CameraManager.Instance().BeginMovieCamera();
			
		}
		
		// With zero duration the camera jumps to the target found above, or to the origin when no
		// player was found.
		if(mDuration == 0 && cam)
			cam.transform.position = mTargetPos;
	}
	
	public override void InternalUpdate(float deltaTime)
	{
		if(mDuration <= 0)
			return;
		
		Player player = GetPlayer(mPlayerId);
		if(player == null)
			return;
		
		Camera cam = GetCamera();
		if(cam == null)
			return;
		
		CameraManager.Instance().BeginPlayerCamera(player.GetPlayerCraft().GetNative());
		PlayerCamera pCamera = CameraManager.Instance().GetPlayerCamera();
		pCamera.Update(deltaTime);
		mTargetPos = pCamera.GetCamera().transform.position;
		CameraManager.Instance().EndPlayerCamera();
		CameraManager.Instance().BeginMovieCamera();
		
		cam.transform.position = MathExf.EaseOutQuad(mStartPoint, mTargetPos, mEscapedTime / mDuration);
	}
}
