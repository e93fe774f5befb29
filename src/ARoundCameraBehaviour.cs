/*
 * Drives an animated camera that orbits a player's craft through a list of offsets while a
 * full-screen mask blinks over the view. SetupParam finds the target, places the camera at the
 * first offset, hides the player camera and loads the alpha keyframes. ChildUpate then advances
 * the keyframes each frame, and a keyframe flagged mChangePos moves the camera to the next offset
 * on the following frame. Once the offsets run out, the camera copies the player camera's pose.
 * DoRender draws the mask after each frame, and OnDestroy gives control back to the player camera.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using System.Collections;
using System.Collections.Generic;
using System;

[Serializable]
public class BlinkingData
{
    public float mTargetValue;
    public float mTimeKey;
    public bool mChangePos;

    public BlinkingData()
    {
    }

    public BlinkingData(float tV, float tK, bool changePos)
    {
        mTargetValue = (tV);
        mTimeKey = (tK);
        mChangePos = (changePos);
    }
}

[Serializable]
public class ARoundCameraBehaviour : AnimCameraBaseBehaviour
{
    private Transform mTargetTransform;
    private float mRotateSpeed;
    private Material mMaskMat;
    private float mAlpha;
    private List<BlinkingData> mAlphaList;
    private Int32 mBlinkingIndex;
    private bool mNeedChangePos;
    private List<Vector3> mPosList;
    private Int32 mPosIndex;
    private float mDelta;
    /// <summary>
    /// Seconds since the offsets ran out; it drives the field-of-view ease from 55 toward 60.
    /// </summary>
    private float mFOVTimePass;

    public ARoundCameraBehaviour()
    {
        mAlphaList = new List<BlinkingData>();
        mPosList = new List<Vector3>();
    }

	protected override void SetupParam(ParamTable pt)
	{
		mRotateSpeed = pt.GetFloat("RotateSpeed");
		Int32 targetId = pt.GetInt("TargetId");
		Player player = Singleton<PlayerManager>.Instance().GetPlayer(targetId);
		if ((player != null) && (player.GetPlayerCraft() != null))
		{
			mTargetTransform = player.GetPlayerCraft().GetNative();
			if (!mTargetTransform)
			{
				DebugLog.Error(RuntimeServices.op_Addition("Missing target transform id-", targetId));
				return;
			}
		}
		mPosIndex = 0;
	    // Offsets are in the target's local frame. An empty list leaves the camera where it is and
	    // skips loading the mask and keyframes.
	    mPosList = (List<Vector3>)(pt.GetObject("PosList") as List<Vector3>);
		if (mPosList.Count == 0)
		{
			DebugLog.Error("Missing PosList");
		}
		else
		{
			UpdatePos(mPosIndex);
			PlayerCamera playerCamera = CameraManager.Instance().GetPlayerCamera();
			if (playerCamera != null)
			{
				playerCamera.SetActive(false);
			}
			mMaskMat = ObjectLoader.LoadMaterial("Mask/Blink");
            mAlphaList = (List<BlinkingData>)(pt.GetObject("BlinkingList") as List<BlinkingData>);
		}
	}

	protected override void ChildUpate(float deltaTime)
	{
		if (mTimePass > mTotalTime)
		{
			return;
		}
		// The alpha scan below sets this flag, so the move happens one frame after the new segment
		// begins.
		if (mNeedChangePos)
		{
			mPosIndex += 1;
			if ((mPosIndex >= 0) && (mPosIndex < mPosList.Count))
			{
				UpdatePos(mPosIndex);
			}
			else
			{
				// Past the last offset, the FOV ease restarts from 55.
				mFOVTimePass = 0f;
				mCamera.fieldOfView = 55f;
			}
			mNeedChangePos = false;
		}
		if ((mPosIndex >= 0) && (mPosIndex < mPosList.Count))
		{
			// Orbits mRotateSpeed degrees per second around the target's up axis, looks at the
			// target, then tilts 12 degrees about the local x axis. The orbit pauses while mAlpha
			// is exactly 1.
			if (IsVaild() && (mAlpha != 1f) && (bool)mTargetTransform)
			{
				transform.RotateAround(mTargetTransform.position, mTargetTransform.up, mRotateSpeed * deltaTime);
				transform.LookAt(mTargetTransform);
				transform.rotation *= Quaternion.Euler(-12f, 0f, 0f);
			}
		}
		else
		{
			PlayerCamera playerCamera = CameraManager.Instance().GetPlayerCamera();
			if (playerCamera != null && playerCamera.GetCamera())
			{
				if (playerCamera.GetCamera())
				{
					transform.position = playerCamera.GetCamera().transform.position;
					transform.rotation = playerCamera.GetCamera().transform.rotation;
					mCamera.fieldOfView = 55f;
				}
			}
			else
			{
				Debug.Log("Missing Main-Camera");
			}
		}
		mFOVTimePass += deltaTime;
		// Lerp clamps t, so the FOV reaches 60 after 0.8 s. While the camera follows the player
		// camera, the FOV restarts from 55 each frame; for example, 0.4 s in gives 57.5.
		mCamera.fieldOfView = Mathf.Lerp(mCamera.fieldOfView, 60f, mFOVTimePass / 0.8f);
		mTimePass += deltaTime;
		// Keys must be ascending. Past the last key, the alpha holds its final value.
		if (mTimePass >= mAlphaList[mAlphaList.Count - 1].mTimeKey)
		{
			mAlpha = mAlphaList[mAlphaList.Count - 1].mTargetValue;
		}
		else
		{
			// The scan starts at the current segment. The i + 1 read happens only when mTimePass
			// is at least key i, which the branch above rules out for the last key. The flag is
			// taken only when the segment index changes, so segment 0's flag is never used.
			// Example: keys (0 s, alpha 0) and (0.5 s, alpha 1) at mTimePass 0.25 give mDelta 0.5
			// and mAlpha 0.5.
			for (Int32 i = mBlinkingIndex; i < mAlphaList.Count; i += 1)
			{
				if ((mTimePass >= mAlphaList[i].mTimeKey) && (mTimePass < mAlphaList[i + 1].mTimeKey))
				{
					if (mBlinkingIndex != i)
					{
						mNeedChangePos = mAlphaList[i].mChangePos;
					}
					mBlinkingIndex = i;
					mDelta = (mTimePass - mAlphaList[i].mTimeKey) / (mAlphaList[i + 1].mTimeKey - mAlphaList[i].mTimeKey);
					mAlpha = Mathf.Lerp(mAlphaList[i].mTargetValue, mAlphaList[i + 1].mTargetValue, mDelta);
				}
			}
		}
	}

	protected override IEnumerator DoRender()
	{
		if (!mMaskMat)
		{
			yield break;
		}
		// Waits for the end of the frame so the quad covers the finished image. Mode 7 is Unity's
		// GL.QUADS, and with LoadOrtho the 0..1 corners span the whole screen.
		yield return new WaitForEndOfFrame();
		GL.PushMatrix();
		mMaskMat.SetPass(0);
		mMaskMat.SetFloat("_Alpha", mAlpha);
		GL.Color(new Color(1f, 1f, 1f, 1f));
		GL.LoadOrtho();
		GL.Begin(7);
		GL.TexCoord(new Vector3(0f, 0f, 0f));
		GL.Vertex3(0f, 0f, 0f);
		GL.TexCoord(new Vector3(0f, 1f, 0f));
		GL.Vertex3(0f, 1f, 0f);
		GL.TexCoord(new Vector3(1f, 1f, 0f));
		GL.Vertex3(1f, 1f, 0f);
		GL.TexCoord(new Vector3(1f, 0f, 0f));
		GL.Vertex3(1f, 0f, 0f);
		GL.End();
		GL.PopMatrix();
	}

	protected override void OnDestroy()
	{
		if (mAnimCamera != null)
		{
			mAnimCamera.Detach();
		}
		if (mCamera && mCamera.gameObject)
		{
			Destroy(mCamera.gameObject);
		}
		// Restores the player camera hidden in SetupParam.
		PlayerCamera playerCamera = CameraManager.Instance().GetPlayerCamera();
		if (playerCamera != null)
		{
			playerCamera.SetActive(true);
		}
	}

    private void UpdatePos(Int32 index)
    {
        // Both callers pass mPosIndex, which is the value checked here. The offset is rotated by
        // the target's rotation, so (0, 2, -5) on an unrotated target at the origin puts the
        // camera at (0, 2, -5).
        if ((bool)mTargetTransform && (mPosIndex >= 0) && (mPosIndex < mPosList.Count))
        {
            transform.position = mTargetTransform.position + mTargetTransform.rotation * mPosList[index];
        }
    }
}
