/*
 * Loads every talk row from one CSV into a list when the lazy singleton is first created, then
 * returns an entry by level id on request.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class StroyDataManager
{
	[NonSerialized]
	private const string CONFIG_PATH = "config/Stroy/Talking.csv";

	[NonSerialized]
	private static StroyDataManager mInstance;

	private List<StroyData> mDataList;

	public StroyDataManager()
	{
		mDataList = new List<StroyData>();
		LoadTable();
	}

	public static StroyDataManager Instance()
	{
		if (mInstance == null)
		{
			mInstance = new StroyDataManager();
		}
		return mInstance;
	}

	/// <summary>
	/// Linear search that returns the first entry with a matching level id, or null when none
	/// matches.
	/// </summary>
	public virtual StroyData GetStroyDate(int id)
	{
		for (int i = 0; i < mDataList.Count; i++)
		{
			if (id == mDataList[i].mLevelId)
			{
				return mDataList[i];
			}
		}
		return null;
	}

	private void LoadTable()
	{
		Csv csv = new Csv(CONFIG_PATH);
		if (!csv.CanRead())
		{
			return;
		}
		// Each row reads level id, character path, name, story text and end text in that order; an
		// unreadable file leaves the list empty.
		while (csv.CanRead())
		{
			int mLevelId = csv.ReadInt();
			string mCharactorPath = csv.ReadString();
			string mCharName = csv.ReadString();
			string mStroyText = csv.ReadString();
			string mEndText = csv.ReadString();
			StroyData stroyData = new StroyData();
			stroyData.mLevelId = mLevelId;
			stroyData.mCharactorPath = mCharactorPath;
			stroyData.mCharName = mCharName;
			stroyData.mStroyText = mStroyText;
			stroyData.mEndText = mEndText;
			mDataList.Add(stroyData);
			csv.NextLine();
		}
		csv.Close();
		csv = null;
	}
}
