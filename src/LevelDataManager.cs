/*
 * Singleton that reads the level table and the speed-mode level list once, in its constructor.
 * Levels are sorted by id so GetData can binary search them; the other lookups go by array index
 * or by scene name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 读取关卡数据
/// </summary>
[System.Serializable]
public class LevelDataManager : Singleton<LevelDataManager>
{
	[System.NonSerialized]
	public const string SCENE_MAIN_MENU = "MainMenu";
	[System.NonSerialized]
	public const string SCENE_STANDALONE_MAIN = "StandaloneMain";
	[System.NonSerialized]
	public const string SCENE_ONLINE_MAIN = "OnlineMain";
	[System.NonSerialized]
	private const string LEVEL_DATA_PATH = "config/level.csv";

	[System.NonSerialized]
	private const string LEVEL_SPEED_MODE_PATH = "config/SpeedModeLevel.csv";

	[System.NonSerialized]
	public const string CHECKPOINT_FILE_PATH = "config/checkpoints/";
	[System.NonSerialized]
	public const string STARTPOINT_FILE_PATH = "config/startpoints/";

	private LevelData[] mLevelData;
	private string[] mSpeedModeLevel;
	private string[] mItemModeLevel;

	/// <summary>
	/// 构造函数
	/// </summary>
	public LevelDataManager()
	{
		LoadTable();
	}

	/// <summary>
	/// Binary search over the id-sorted array; with duplicate ids it returns whichever match the
	/// search hits first. Example with ids 1,3,5,8 looking for 5: mid 1 holds 3, so first becomes
	/// 2; mid 2 holds 5 and is returned.
	/// </summary>
	public virtual LevelData GetData(int id)
	{
	    int pLength = mLevelData.Length;
	    if (pLength <= 0)
	        return null;
	    int first = 0;
	    int mid = 0;
	    int last = pLength - 1;
	    while (first <= last)
	    {
	        mid = first + ((last - first) >> 1);
	        if (mLevelData[mid].mLevelID == id)
				return mLevelData[mid];
	        if (mLevelData[mid].mLevelID > id)
	            last = mid - 1;
	        else
	            first = mid + 1;
	    }
	    return null;
	}

	public virtual LevelData GetDataByIndex(int index)
	{
		if(index >= 0 && index < mLevelData.Length)
		{
			return mLevelData[index];
		}else return null;
	}
	
	/// <summary>
	/// Linear scan over the id-sorted array; with several levels on one scene, the lowest id wins.
	/// </summary>
	public virtual LevelData GetDataBySceneName(string name)
	{
		for(int i=0; i<mLevelData.Length; ++i)
		{
			if(mLevelData[i].GetSceneName() == name)
			{
				return mLevelData[i];
			}
		}
		return null;
	}

	public virtual int GetDataCount()
	{
		return (mLevelData == null? 0:mLevelData.Length);
	}

	public virtual int GetSpeedLevelCount()
	{
		return (mSpeedModeLevel != null? mSpeedModeLevel.Length : 0); 
	}
	
	public virtual string[] GetSpeedLevelList()
	{
		return mSpeedModeLevel;
	}

	private void LoadTable()
	{
		{
			// One scratch object is refilled per row and copied into the list, so every entry is a
			// separate instance. Columns are read in this fixed order, so the CSV layout must
			// match it.
			LevelData temp = new LevelData();
			List<LevelData> list = new List<LevelData>();
			Csv csvReader = new Csv(LEVEL_DATA_PATH);
			while(csvReader.CanRead()) {
				temp.mLevelID = csvReader.ReadInt();
				temp.mLevelName = csvReader.ReadString();
				temp.mLevelSceneName = csvReader.ReadString();
				temp.mSettingName = csvReader.ReadString();
				temp.mTotalLap = csvReader.ReadInt();
				temp.mStarNumber = csvReader.ReadInt();
				temp.mLoadingBgType = csvReader.ReadInt();
				
				string bgMusic = csvReader.ReadString();
				// The music column holds a name that SoundManager turns into an id.
				temp.mMusicID = SoundManager.GetBgMusicId(bgMusic);
				
				temp.mHinderDistance = csvReader.ReadInt();
				list.Add(new LevelData(temp));
				csvReader.NextLine();
			}
			if(list.Count > 0)
			{
				if(list.Count > 1)
					list.Sort(new LevelDataComparer()); 
				mLevelData = list.ToArray(); 
			}
		}

		{
			List<string> list = new List<string>();
			Csv csvReader = new Csv(LEVEL_SPEED_MODE_PATH);
			while(csvReader.CanRead())
			{
				 list.Add(csvReader.ReadString());
				 csvReader.NextLine();
			}
			// Each row contributes its first column; the list stays null if the file has no rows.
			if(list.Count > 0) mSpeedModeLevel = list.ToArray();
		}
	}
	
	[System.Serializable]
	public class LevelDataComparer : IComparer<LevelData>
	{
		/// <summary>
		/// Orders by ascending level id, with equal ids comparing as 0.
		/// </summary>
		public virtual int Compare(LevelData a, LevelData b)
		{
			return (a.mLevelID != b.mLevelID? (a.mLevelID <= b.mLevelID? -1:1) : 0);
		}
	}
}
