/*
 * Singleton that owns the current Level and the race's countdown, finish and direction state.
 * Loading by id looks up LevelDataManager and builds a new Level; the SP variants also renumber
 * checkpoints for the chosen direction and record it, while plain loads leave the direction flag
 * as it was.
 */
using UnityEngine;

[System.Serializable]
public class LevelManager : Singleton<LevelManager>
{
	private Level mCurLevel;
	private float mCountDownTime;
	private bool mIsFinish;
	private bool mIsForward;

	public LevelManager()
	{
		mCurLevel = null;
		mCountDownTime = 0.0f;
		mIsFinish = false;
		mIsForward = true;
	}

	public virtual bool IsForward()
	{
		return mIsForward;
	}
	
	public virtual void SetCountDownTime(float time)
	{
		mCountDownTime = time;
	}

	public virtual float GetCountDownTime()
	{
		return mCountDownTime;
	}

	public virtual void SetFinish(bool fin)
	{
		mIsFinish = fin;
	}

	public virtual bool IsFinish()
	{
		return mIsFinish;
	}

	public virtual bool LoadLevel(int id)
	{
		// Cleared first so a failed lookup leaves no level loaded.
		mCurLevel = null;
		LevelData levelData = Singleton<LevelDataManager>.Instance().GetData(id);
		if(levelData == null)
		{
			Debug.LogError("LevelManager: Can't Load level: " + id);
			return false;
		}
		return LoadLevel(levelData);
	}

	public virtual bool LoadLevel(LevelData levelData)
	{
		mCurLevel = new Level(levelData); 
		
		mCountDownTime = 0.0f;
		mIsFinish = false;
		return true;
	}

	public virtual bool LoadSPLevel(int id, bool isForward)
	{
		mCurLevel = null;
		LevelData levelData = Singleton<LevelDataManager>.Instance().GetData(id);
		if(levelData == null)
		{
			Debug.LogError("LevelManager: Can't Load level: " + id);
			return false;
		}
		return LoadSPLevel(levelData, isForward);
	}

	public virtual bool LoadSPLevel(LevelData levelData, bool isForward)
	{
		mCurLevel = new Level(levelData);
		// If renumbering fails, the level keeps file order and the load still reports success.
		mCurLevel.RecalculateCpData(isForward);
		
		mCountDownTime = 0.0f;
		mIsFinish = false;
		mIsForward = isForward;
		return true;
	}

	public virtual void UnLoadLevel()
	{
		StopCurLevelMusic();
		mCurLevel = null;
	}

	public virtual bool LoadLevelPropPoint()
	{
		if(mCurLevel != null)
		{
			// Prop points load at most once per Level; returns false only when no level is loaded.
			if(!mCurLevel.IsLoadProppData())
				mCurLevel.LoadPropPointData();
			return true;
		}else return false;
	}

	public virtual void PlayCurLevelMusic()
	{
		// Requires a loaded level. None and Max both mean no track, so music stops instead.
		LevelData levelData = mCurLevel.GetLevelData();
		if (levelData.mMusicID != ESndBgMusic.None && levelData.mMusicID != ESndBgMusic.Max)
			Singleton<BgMusicPlayerManager>.Instance().Play(levelData.mMusicID);
		else
			Singleton<BgMusicPlayerManager>.Instance().Stop();
	}

	public virtual void PlayBossLevelMusic()
	{
		// Uses the level's music setting only as a switch: any real track plays the shared Boss
		// music instead.
		LevelData levelData = mCurLevel.GetLevelData();
		if (levelData.mMusicID != ESndBgMusic.None && levelData.mMusicID != ESndBgMusic.Max)
			Singleton<BgMusicPlayerManager>.Instance().Play(ESndBgMusic.Boss);
		else
			Singleton<BgMusicPlayerManager>.Instance().Stop();
	}

	public virtual void StopCurLevelMusic()
	{
		Singleton<BgMusicPlayerManager>.Instance().Stop();
	}

	public virtual Level GetCurrentLevel()
	{
		return mCurLevel;
	}

}
