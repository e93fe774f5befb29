/*
 * Holds one level's row from the level table plus map textures loaded on first request. The copy
 * constructor copies every table field but leaves both texture caches empty, so a copy loads its
 * own.
 */
using UnityEngine;

[System.Serializable]
public class LevelData
{
	public int mLevelID;
	public string mLevelName;
	public string mLevelSceneName;


	public int mTotalLap;
	public string mSettingName;
	public int mStarNumber;
	public int mLoadingBgType;

	public ESndBgMusic mMusicID;
	public int mHinderDistance;

	private Texture2D mMapImage;
	private Texture2D mMapSmallImage;

	public LevelData()
	{
	}

	public LevelData(LevelData other)
	{
		mLevelID = other.mLevelID;
		mLevelName = other.mLevelName;
		mLevelSceneName = other.mLevelSceneName;
		mTotalLap = other.mTotalLap;
		mSettingName = other.mSettingName;
		mStarNumber = other.mStarNumber;
		mLoadingBgType = other.mLoadingBgType;
		mMusicID = other.mMusicID;
		mHinderDistance = other.mHinderDistance;
		mMapImage = null;
	}

	public virtual int GetLevelID()
	{
		return mLevelID;
	}

	public virtual string GetLevelName()
	{
		return mLevelName;
	}

	public virtual string GetSceneName()
	{
		return mLevelSceneName;
	}

	public virtual int GetTotalLap()
	{
		return mTotalLap;
	}

	public virtual int GetStarNumber()
	{
		return mStarNumber;
	}

	public virtual int GetHinderDistance()
	{
		return mHinderDistance;
	}

	public virtual int GetLoadingBgType()
	{
		return mLoadingBgType;
	}

	public virtual Texture2D GetDefaultMapTexture()
	{
		// Uses Unity's object truth test, so a destroyed texture also counts as missing; a failed
		// load leaves the field empty and the next call tries again.
		if(!mMapImage)
		{
			Texture2D texture = ObjectLoader.LoadTexture2D("UiTexture/Map/Big/" + mLevelName);
			if(texture) mMapImage = texture;
		}
		return mMapImage;
	}

	public virtual Texture2D GetDefaultMapSmallTexture()
	{
		if(!mMapSmallImage)
		{
			// The small map is keyed by scene name, the big map by level name.
			Texture2D texture = ObjectLoader.LoadTexture2D("UiTexture/Map/Small/" + GetSceneName());
			if(texture) mMapSmallImage = texture;
		}
		return mMapSmallImage;
	}

	public virtual string GetMapListButtonPath()
	{
		// The button texture path repeats the scene name as both folder and file name.
		return "UiTexture/Map/ListButton/"+GetSceneName()+"/"+GetSceneName();
	}
}
