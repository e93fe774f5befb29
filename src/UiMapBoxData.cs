using System;
using UnityEngine;

/// <summary>
/// What a map box shows for one track of a career or free-match list.
/// </summary>
[Serializable]
public class UiMapBoxData
{
	public LevelData mLevelData;
	public bool mIsLock;
	public float mBestTime;
	public int mStarCount;
	public string mMapName;
	protected string mMapTexturePath;
	protected Texture2D mMapTexture;

	// The picture of the track, loaded when first shown.
	public virtual void SetMapTexturePath(string path)
	{
		if (mMapTexturePath != path) mMapTexture = null;
		mMapTexturePath = path;
	}

	public virtual Texture2D GetMapTexture()
	{
		if (!mMapTexture && !string.IsNullOrEmpty(mMapTexturePath))
			mMapTexture = ObjectLoader.LoadTexture2D(mMapTexturePath);
		return mMapTexture;
	}
}
