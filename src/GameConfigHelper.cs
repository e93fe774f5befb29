/*
 * Builds one career level's data from an XML config file. The result is a CareerData that is
 * unlocked only for index 0, plus one CareerChildData for each qualifying Level node. A Level is
 * kept only when it has the full nesting LevelData, LevelDetails, AI and RewardList. If any part
 * is absent, ResetPos is called and the loop searches again. Locks on sub-levels after the first
 * come from saved player settings, keyed by key, level index and child id.
 */
using UnityEngine;

[System.Serializable]
public class GameConfigHelper
{

	public static CareerData ReadConfigForGameMatch(string path, string key, int index)
	{
        ConfigXml cf = new ConfigXml(path);
        SystemCaller.Instance().Log("========== During HotBloodRacing Init 001_001_ReadConfigForGameMatch01");
		System.Collections.Generic.List<CareerChildData> childDataArray = new System.Collections.Generic.List<CareerChildData>();

        SystemCaller.Instance().Log("========== During HotBloodRacing Init 001_001_ReadConfigForGameMatch02");
        // An invalid file gives null rather than an empty level.
        if (!cf.IsValid())
			return null;

		CareerData data = new CareerData();
		data.mLevel = index;
		if (index == 0)
			data.mIsLock = false;
		else
			data.mIsLock = true;

		// mChildCount is taken from LevelCount and is not checked against how many Level nodes are
		// actually kept.
		if(cf.FindChildNode("LevelCount"))
			data.mChildCount = cf.GetChildData_Int();

        SystemCaller.Instance().Log("========== During HotBloodRacing Init 001_001_ReadConfigForGameMatch03");
        while (cf.FindChildNode("Level"))
		{
			// If the node cannot be entered, the loop moves on to search for the next Level.
			if(!cf.IntoNode())
				continue;

			CareerChildData classData = new CareerChildData();
			classData.mCareerLevel = index;


			// The file's ids start at 1 and are stored from 0, so id 1 becomes child 0, which is
			// always unlocked.
			classData.mChildId = cf.GetAttrib_Int("id", 1) - 1;
			if(classData.mChildId == 0)
				classData.mIsLock = false;
			else
				classData.mIsLock = LoadSubLevelIsLock(key,index,classData.mChildId);

			
			classData.mMatchType = cf.GetAttrib_Int("matchType");
			// direction is stored as an integer, and any nonzero value means forward.
			classData.mIsForward = System.Convert.ToBoolean(cf.GetAttrib_Int("direction"));
			classData.mDirectorId = cf.GetAttrib_Int("directorId");
			classData.mMapTexturePath = cf.GetAttrib_String("mapTexturePath");
			classData.mDispatchGiftType = cf.GetAttrib_Int("popGiftType");
			classData.mRecommendCar = cf.GetAttrib_Int("recommendCar");
			classData.mRecommendCharacter = cf.GetAttrib_Int("recommendCharacter");

			if(cf.FindAndEnterNode("LevelData"))
			{
				classData.mRecommandScores = cf.GetAttrib_Int("recommandScore");
				classData.mMapId = cf.GetAttrib_Int("mapId");
				classData.mMapName = cf.GetAttrib_String("mapName");
				classData.mMapDesc = cf.GetAttrib_String("desc");
				if (cf.FindAndEnterNode("LevelDetails"))
				{
					classData.mLap = cf.GetAttrib_Int("lap");
					classData.mTime = cf.GetAttrib_FloatArray("time", 0);
					classData.mLeadDistance = cf.GetAttrib_IntArray("leadDistance", 0);
					if (cf.FindAndEnterNode("AI"))
					{
						int i = 0;
						CareerLevelData ai = new CareerLevelData();
						int num = cf.GetAttrib_Int("count");
						ai.mAiCount = num;
						if (num > 0)
						{
							ai.mAiSpeed= new float[num];
							ai.mAiCarList= new int[num];
							ai.mAiCharaList= new int[num];
							ai.mAiBehindAdd = new float[num];
							// Each AIDetails child fills the next array slot in file order.
							// backSpeedUp falls back to 1.0 when absent.
							for (i = 0; cf.FindChildNode("AIDetails"); ++i)
							{
								ai.mAiCarList[i]=(cf.GetChildAttrib_Int("id"));
								ai.mAiCharaList[i]=(cf.GetChildAttrib_Int("charId"));
								ai.mAiSpeed[i]=(cf.GetChildAttrib_Float("speed"));
								ai.mAiBehindAdd[i]=(cf.GetChildAttrib_Float("backSpeedUp",1.0f));
							}
						}
						// Leaves the AI node before searching for RewardList inside LevelDetails.
						cf.OutNode();
						classData.mCareerLevelData = ai;
						if (cf.FindAndEnterNode("RewardList"))
						{
							classData.mRewardCount = cf.GetAttrib_Int("count");
							if (classData.mRewardCount > 0)
							{
									i = 0;
									classData.mReward = new int[classData.mRewardCount];
									for (; cf.FindChildNode("Reward"); ++i)
									{
										classData.mReward[i]=(cf.GetChildData_Int());
									}
							}
							// A child is added only once its rewards are found. The four OutNode
							// calls climb out of RewardList, LevelDetails, LevelData and the Level
							// node, so the next Level search starts at the right depth.
							childDataArray.Add(classData);
							cf.OutNode();
							cf.OutNode();
							cf.OutNode();
							cf.OutNode();
						}
						else
						{
							cf.ResetPos();
						}
					}
					else
					{
						cf.ResetPos();
					}
					
				}
				else
				{
					cf.ResetPos();
				}
			}
			else	
			{
				cf.ResetPos();
			}
		}
		data.mChildData = childDataArray.ToArray();
		return data;


	}
	/// <summary>
	/// Returns the saved flag stored under a key composed of key word, level id and child id. Child
	/// 0 is never locked.
	/// </summary>
	private static bool LoadSubLevelIsLock(string keyWord, int levelId, int childId)
	{
		if (childId == 0)
			return false;

		return PlayerSettingsManager.Instance().GetBoolean(StringEx.ComposeString(keyWord, levelId, childId));
	}
}
