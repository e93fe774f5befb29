/*
 * One lazily made instance is shared, and each DetectQuality call builds a new RuntimeQuality. At
 * least 4 cores and 2048 MB give the high tier: RTT cube maps, mirror and 512-pixel render
 * textures. At least 2 cores and 1024 MB give the low tier with 256 pixels. Anything less keeps
 * RuntimeQuality's own defaults.
 */
using System;
using UnityEngine;
using CarPhy;

// Chooses the quality settings from what the device offers: its processor count and memory.
[Serializable]
public class RuntimeQualityDetector
{
	static RuntimeQualityDetector mInstance = null;

	public static RuntimeQualityDetector Instance()
	{
		if (mInstance == null)
			mInstance = new RuntimeQualityDetector();
		return mInstance;
	}

	public virtual RuntimeQuality DetectQuality()
	{
		RuntimeQuality quality = new RuntimeQuality();
		int cores = Environment.ProcessorCount;
		// Shifting right by 20 turns bytes into whole MB: 3 GB reads as 3072.
		long memoryMB = GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20;
		if (cores >= 4 && memoryMB >= 2048)
		{
			quality.mCurrentQuality = EGAME_QUALITY.EGAME_QUALITY_HIGH;
			quality.mTargetLevel = 3;
			quality.mPerFrameUpdateCubemapOneFace = EUPDATE_CUBE_MAP_TYPE.RTT;
			quality.mIsMirror = true;
			quality.mIsUseRenderTexture = true;
			quality.mRenderTextureSize = 512;
		}
		else if (cores >= 2 && memoryMB >= 1024)
		{
			quality.mCurrentQuality = EGAME_QUALITY.EGAME_QUALITY_LOW;
			quality.mTargetLevel = 2;
			quality.mPerFrameUpdateCubemapOneFace = EUPDATE_CUBE_MAP_TYPE.NONE;
			quality.mIsUseRenderTexture = true;
			quality.mRenderTextureSize = 256;
		}
		return quality;
	}
}
