using System;
using UnityEngine;
using CarPhy;

// The quality settings that RuntimeQualityDetector chose for this device.
[Serializable]
public class RuntimeQuality
{
	public EGAME_QUALITY mCurrentQuality = EGAME_QUALITY.POOR;
	public int mTargetLevel = 0;
	public EUPDATE_CUBE_MAP_TYPE mPerFrameUpdateCubemapOneFace = EUPDATE_CUBE_MAP_TYPE.NONE;
	public bool mIsMirror = false;
	public bool mIsUseRenderTexture = false;
	public int mRenderTextureSize = 0;
}
