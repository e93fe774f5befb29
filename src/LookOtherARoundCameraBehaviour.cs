/*
 * Runs a scripted camera shot that circles a sequence of players while a full-screen mask fades
 * along keyframes. SetupParam reads the targets, offsets and fade keys, hides the player camera,
 * and places the camera at the first offset. Each ChildUpate orbits the current target and
 * evaluates the fade. A fade segment flagged for it moves the shot to the next offset and target.
 * Once the offsets run out, the camera copies the player camera's pose. DoRender draws the mask
 * every frame, and OnDestroy shows the player camera again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LookOtherARoundCameraBehaviour : AnimCameraBaseBehaviour
{
	private List<int> mTargetList = new List<int>();
	private float mRotateSpeed;
	private Material mMaskMat;
	private float mAlpha;
	private List<BlinkingData> mAlphaList = new List<BlinkingData>();
	
	private int mBlinkingIndex;
	private bool mNeedChangePos;

	private List<Vector3> mPosList = new List<Vector3>();
	private int mPosIndex = 0;

	private int mTargetIndex = 0;

	private float mDelta = 0;

	private Transform mCurrentTargetTransform;

	private float mFOVTimePass = 0;

	protected override void SetupParam(ParamTable pt)
	{
		mRotateSpeed = pt.GetFloat("RotateSpeed");

		this.mTargetList = (List<int>)pt.GetObject("TargetList");

		mTargetIndex = 0;

		mPosIndex = 0;

		this.mPosList= (List<Vector3>)pt.GetObject("PosList");		
		
		if(this.mPosList.Count == 0)
		{
			DebugLog.Error("Missing PosList");
			return;
		}

		UpdatePos(mPosIndex);
		

		var player = CameraManager.Instance().GetPlayerCamera();

		if(player != null)
			player.SetActive(false);

		mMaskMat = ObjectLoader.LoadMaterial("Mask/Blink");	
		
		

		this.mAlphaList = (List<BlinkingData>)pt.GetObject("BlinkingList");	
	}

	protected override void ChildUpate(float deltaTime)
	{
		if(mTimePass > mTotalTime)
			return;

		// The fade pass at the end of the previous update sets this flag, so the cut happens one
		// frame after the segment starts. The position index and target index advance together.
		if(mNeedChangePos)
		{
			++mPosIndex;
			++mTargetIndex;	
			if(0 <= mPosIndex && mPosIndex < mPosList.Count)
				UpdatePos(mPosIndex);
			else
			{
				// Restarting the FOV timer from 55 makes the lerp below widen back to 60 over
				// about 0.8 seconds after control returns to the player view.
				mFOVTimePass = 0;
				mCamera.fieldOfView = 55;
			}
			

			mNeedChangePos = false;
		}

		if(0 <= mPosIndex && mPosIndex < mPosList.Count)
		{
			// Orbiting is skipped while the mask alpha is exactly 1. The extra -18 degree turn
			// about the local x axis is applied after LookAt, so it tilts the aim away from dead
			// center.
			if(IsVaild() && mAlpha != 1 && this.mCurrentTargetTransform)
			{				
				transform.RotateAround(this.mCurrentTargetTransform.position,mCurrentTargetTransform.up,mRotateSpeed*deltaTime);
				transform.LookAt(this.mCurrentTargetTransform);	
				transform.rotation *= Quaternion.Euler(-18,0,0);	
			}
		}
		else
		{
			var player = CameraManager.Instance().GetPlayerCamera();

			if(player != null && player.GetCamera())
			{
				if(player.GetCamera())
				{
					transform.position = player.GetCamera().transform.position;
					transform.rotation = player.GetCamera().transform.rotation;
				}
			}
			else
				Debug.Log("Missing Main-Camera");
		}

		this.mFOVTimePass += deltaTime;
		// Each frame lerps from the current FOV, not the starting one, and Lerp clamps t at 1.
		// Example: starting at 55 with mFOVTimePass 0.4, t is 0.5, giving 57.5.
		mCamera.fieldOfView = Mathf.Lerp(mCamera.fieldOfView,60,mFOVTimePass/0.8f);

		mTimePass+=deltaTime;		
		if(mTimePass >= this.mAlphaList[mAlphaList.Count-1].mTimeKey)
		{
			mAlpha = mAlphaList[mAlphaList.Count-1].mTargetValue;
		}
		else
		{
			for(int i = this.mBlinkingIndex;i < mAlphaList.Count ;++i)
			{
				
				// The keys must be ascending. Because the time is below the last key here, the
				// first test fails for the final index and i+1 is never read. Example: keys 0, 1,
				// 2 with values 0, 1, 0 at time 1.5 gives i = 1, mDelta 0.5 and alpha 0.5.
				if(mTimePass >= mAlphaList[i].mTimeKey && mTimePass < mAlphaList[i+1].mTimeKey)
				{
					// The change flag is only taken when the segment index changes, so each
					// flagged segment triggers at most one cut.
					if(mBlinkingIndex != i )
					{
						mNeedChangePos = mAlphaList[i].mChangePos;
					}
				
					mBlinkingIndex = i;

					mDelta = (mTimePass-mAlphaList[i].mTimeKey) / (mAlphaList[i+1].mTimeKey-mAlphaList[i].mTimeKey);
					mAlpha = Mathf.Lerp(mAlphaList[i].mTargetValue,mAlphaList[i+1].mTargetValue,mDelta);
					
				}
			}
		}
	}

	protected override IEnumerator DoRender()
	{
		if(mMaskMat == null)
			yield break;
			
		// Waiting for end of frame draws the quad over the finished scene image.
		yield return new WaitForEndOfFrame();	

		GL.PushMatrix();

		mMaskMat.SetPass(0);

		mMaskMat.SetFloat("_Alpha",mAlpha);

		GL.Color (new Color (1.0f, 1.0f, 1.0f, 1.0f));	
		
		// LoadOrtho maps 0 to 1 onto the screen, so the quad covers the whole view.
		GL.LoadOrtho();

		GL.Begin(GL.QUADS);
        GL.TexCoord(new Vector3(0.0f, 0.0f, 0));
        GL.Vertex3(0.0f, 0.0f, 0.0f);
        GL.TexCoord(new Vector3(0.0f, 1.0f, 0));
        GL.Vertex3(0.0f, 1.0f, 0.0f);
        GL.TexCoord(new Vector3(1.0f, 1.0f, 0));
        GL.Vertex3(1.0f, 1.0f, 0.0f);
        GL.TexCoord(new Vector3(1.0f, 0.0f, 0));
        GL.Vertex3(1.0f, 0.0f, 0.0f);
        GL.End();
		
		GL.PopMatrix();
	}

	protected override void OnDestroy()
	{
		if(mAnimCamera != null)
			mAnimCamera.Detach();
		
		
		if(this.mCamera && this.mCamera.gameObject)
			UnityEngine.Object.Destroy(this.mCamera.gameObject);
		
		
		// This restores the player camera that SetupParam deactivated.
		var player = CameraManager.Instance().GetPlayerCamera();

		if(player != null)
			player.SetActive(true);
	}
	
	private void UpdatePos(int index)
	{
		// The sign flips on every call, so the orbit direction alternates with each new position.
		this.mRotateSpeed = -mRotateSpeed;

		// If the index is out of range or the player is missing, the previous target is kept.
		if(0 <= mTargetIndex && mTargetIndex < mTargetList.Count)
		{
			var target = PlayerManager.Instance().GetPlayer(this.mTargetList[mTargetIndex]);
			if (target != null && target.GetPlayerCraft() != null)
			{
				mCurrentTargetTransform =  target.GetPlayerCraft().GetNative();
				if(!mCurrentTargetTransform)
				{
	                DebugLog.Error("Missing target transform id-" + this.mTargetList[mTargetIndex]);
					return;
				}
			}
		}
		
		// The offset is rotated into the target's frame, so it stays relative to the car's
		// heading.
		if(this.mCurrentTargetTransform && 0 <= mPosIndex && mPosIndex < mPosList.Count)
			transform.position  = this.mCurrentTargetTransform.position +  this.mCurrentTargetTransform.rotation * mPosList[index];		
	}
}
