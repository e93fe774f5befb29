/*
 * One loading-screen row: an id, background and bar texture paths, and the bar position.
 */
using UnityEngine;

[System.Serializable]
public class LoadingBgData 
{
	public int mBgId;
	public string mBgTexturePath;
	public string mBarTexturePath;
	public Vector2 mBarPos;

	public LoadingBgData()
	{		
	}

	/// <summary>
	/// Copies all four fields; the manager uses it to snapshot its scratch row.
	/// </summary>
	public LoadingBgData(LoadingBgData other)
	{
		mBgId = other.mBgId;
		mBgTexturePath = other.mBgTexturePath;
		mBarTexturePath = other.mBarTexturePath;
		mBarPos = other.mBarPos;
	}

	public virtual Texture2D GetBgTexture()
	{
		// Loads anew on each call without caching; an empty path gives null.
		return mBgTexturePath.Length > 0? ObjectLoader.LoadTexture2D(mBgTexturePath) : null;
	}

	public virtual Texture2D GetBarTexture()
	{
		return mBarTexturePath.Length > 0? ObjectLoader.LoadTexture2D(mBarTexturePath) : null;
	}

	public virtual Vector2 GetBarPos()
	{
		return mBarPos;
	}
}
