/*
 * Plays a flip-book animation on a UiBox by swapping its texture. Frames come either from numbered
 * textures loaded by name (frameName1, frameName2, …) or from a list copied out of UiFramesCache.
 * With endClear, a null entry is appended so the box ends with no texture. Both factories fill the
 * frame list before initialising the duration, because the duration is the entry count times the
 * gap. StartWithTarget shows frame 0, and Update steps forward as elapsed time crosses each gap
 * boundary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class UiFrameAnim : UiIntervalAction
{
	// the texture names
	protected List<Texture2D> mFrameTexArray;

	/// <summary>
	/// Seconds each entry stays on the box.
	/// </summary>
	protected float mDeltaGap;
	/// <summary>
	/// Index of the entry currently shown.
	/// </summary>
	protected int mCurFrameIndex;

	protected UiBox mTargetBox;

	public UiFrameAnim() {
		mFrameTexArray = new List<Texture2D>();
	}

	//------------------------------------------------------------
	//! Create
	//------------------------------------------------------------
	public static UiFrameAnim Create(float deltaGap, string frameName, int framesCount, bool endClear)
	{
		UiFrameAnim pFrameAnim;
		pFrameAnim = new UiFrameAnim();
		pFrameAnim.InitFrameTextures(frameName, framesCount, endClear);
		// Example: 5 loaded frames plus the end-clear null at a 0.1 s gap give 6·0.1 = 0.6 s.
		pFrameAnim.InitWithDuration(pFrameAnim.CalculateDuration(deltaGap), deltaGap);
		return pFrameAnim;
	}
	
	public static UiFrameAnim Create(float deltaGap, string frameName)
	{
		// Loads only frameName1 and clears the box afterwards.
		return Create(deltaGap, frameName, 1, true);
	}

	public static UiFrameAnim CreateFromCache(float deltaGap, string key, bool endClear)
	{	
		UiFrameAnim pFrameAnim = new UiFrameAnim();
		// A missing cache key leaves the list empty, so StartWithTarget logs an error and refuses
		// to start.
		pFrameAnim.InitFrameByKey(key, endClear);
		pFrameAnim.InitWithDuration(pFrameAnim.CalculateDuration(deltaGap), deltaGap);
		return pFrameAnim;
	}

	//------------------------------------------------------------
	//! InitWithDuration
	//------------------------------------------------------------
	public virtual bool InitWithDuration(float duration, float deltaGap)
	{
		// If the base init fails, mDeltaGap is left unchanged.
		if(base.InitWithDuration(duration))
		{
			mDeltaGap = deltaGap;
			return true;
		}
		return false;
	}
	
	//------------------------------------------------------------
	//! StartWithTarget
	//------------------------------------------------------------
	public override void StartWithTarget(UiControl target)
	{
		// On either error the base start is skipped. mTargetBox stays null when the control is not
		// a UiBox, which makes Update do nothing.
		mTargetBox = target as UiBox;
	    if (mTargetBox == null)
	    {
			Debug.LogError("FrameAction Must Be Used By UiBox");
	    	return;
	    }
	    
		if (mFrameTexArray.Count == 0)
		{
			Debug.LogError("FrameAction Need at least 1 Frame");
			return;
		}

		base.StartWithTarget(target);
		
		// Resetting here restarts the animation from frame 0 each time the action is started.
		mCurFrameIndex = 0;
   		mTargetBox.SetTexture(mFrameTexArray[mCurFrameIndex]);
	}
	//------------------------------------------------------------
	//! Update
	//------------------------------------------------------------
	public override void Update(float deltaTime)
	{
		// Null when the target was not a UiBox.
		if(mTargetBox == null)
			return;

		// Advances at most one frame per call. Frame k+1 appears once elapsed time reaches
		// (k+1)·mDeltaGap, so frame 0 stays shown for one gap; the last entry stays shown.
		if ((deltaTime * mDuration) < ((mCurFrameIndex + 1) * mDeltaGap))
			return;
		
		if (mCurFrameIndex < mFrameTexArray.Count - 1)
		{
			mCurFrameIndex++;
   			mTargetBox.SetTexture(mFrameTexArray[mCurFrameIndex]);
		}
	}

	//------------------------------------------------------------
	//! InitFrameTextures
	//------------------------------------------------------------
	public virtual void InitFrameTextures(string frameName, int framesCount, bool endClear)
	{
		// Loading stops at the first missing texture or after framesCount textures, whichever
		// comes first. i counts loaded frames while the names are numbered from 1. Example:
		// framesCount 3 with only name1 and name2 present loads 2.
		int i = 0;
   		int sIndex = 1;
		
		string sPath = frameName + sIndex;
		Texture2D sTexture = ObjectLoader.LoadTexture2D(sPath);


    	for (; sTexture != null && i < framesCount; ++i, ++sIndex, sPath = frameName + sIndex, sTexture = ObjectLoader.LoadTexture2D(sPath))
    	{
      		mFrameTexArray.Add(sTexture);
    	}

		// The clearing null is added only when a frame loaded, so an empty list still fails the
		// start check.
		if (endClear && i > 0)
		{
			mFrameTexArray.Add(null);
		}
	}

	public virtual void InitFrameByKey(string key, bool endClear)
	{
		FramesData fd = UiFramesCache.Instance().GetFramesData(key);
		if(fd == null)
			return;
			
		// CopyToList clears the list first, so any earlier entries are replaced by the cached
		// frames.
		fd.CopyToList(mFrameTexArray);

		if (endClear && fd.GetFramesCount() > 0)
		{
			mFrameTexArray.Add(null);
		}
	}

	//------------------------------------------------------------
	//! CalculateDuration
	//------------------------------------------------------------
	public virtual float CalculateDuration(float deltaGap)
	{
		// The count includes the trailing null entry when endClear added one.
		return mFrameTexArray.Count * deltaGap;
	}
}
