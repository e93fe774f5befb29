/*
 * Singleton that reads the loading-screen table once in its constructor, sorts it by id and serves
 * rows by id through binary search.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LoadingBgManager : Singleton<LoadingBgManager>
{
	private LoadingBgData[] mLoadingBgData;

	public LoadingBgManager()
	{
		LoadTable();
	}

	public virtual LoadingBgData GetData(int id)
	{
		// Null when the file had no rows or no row matches the id.
		if(mLoadingBgData == null) return null;
		int pLength = mLoadingBgData.Length;
	    if (pLength <= 0)
	        return null;
	    int first = 0;
	    int mid = 0;
	    int last = pLength - 1;
	    while (first <= last)
	    {
	        mid = first + ((last - first) >> 1);
	        // Example with ids 2,4,7 looking for 7: mid 1 holds 4, first becomes 2, and mid 2
	        // returns 7.
	        if (mLoadingBgData[mid].mBgId == id)
				return mLoadingBgData[mid];
	        if (mLoadingBgData[mid].mBgId > id)
	            last = mid - 1;
	        else
	            first = mid + 1;
	    }
	    return null;
	}
	
	private void LoadTable()
	{
		// The scratch row is refilled per line and copied, so entries are independent.
		LoadingBgData temp = new LoadingBgData();
		List<LoadingBgData> list = new List<LoadingBgData>();
		Csv csvReader = new Csv("config/LoadingBg.csv");
		while(csvReader.CanRead()) {
			temp.mBgId = csvReader.ReadInt();
			temp.mBgTexturePath = csvReader.ReadString();
			temp.mBarTexturePath = csvReader.ReadString();
			temp.mBarPos = csvReader.ReadVector2();
			
			
			list.Add(new LoadingBgData(temp));
			csvReader.NextLine();
		}
		if(list.Count > 0)
		{
			if(list.Count > 1)
				list.Sort(new LoadingBgDataComparer().Compare); 
			mLoadingBgData = list.ToArray(); 
		}
	}
	
	[System.Serializable]
	public class LoadingBgDataComparer : IComparer
	{
		public virtual int Compare(object a, object b)
		{
			return ((a as LoadingBgData).mBgId != (b as LoadingBgData).mBgId? ((a as LoadingBgData).mBgId <= (b as LoadingBgData).mBgId? -1 : 1) : 0);
		}
	}
}
