/*
 * Loads the craft table from a CSV file when the singleton is constructed and keeps it sorted by
 * ID. Lookups then go by array index, by ID through binary search, or by name through a linear
 * scan. CraftAnimTranslate.Init runs before the table is read. If the file yields no rows, the
 * array is never assigned, and GetCraftCount reports 0.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class CraftDataManager : Singleton<CraftDataManager>
{
	readonly string CONFIG_PATH = "config/craft.csv";
	private CraftData[] mCraftData;
	
	public CraftDataManager()
	{
		CraftAnimTranslate.Init();
		LoadTable();
	}
	
	public virtual CraftData[] GetAllData()
	{
		return mCraftData;
	}
	
	public virtual CraftData GetDataByIndex( int index )
	{
		if (index>=0 && index<mCraftData.Length)
			return mCraftData[index];
		return null;
	}
	
	/// <summary>
	/// Binary search that depends on LoadTable's ascending ID sort. With IDs [2,5,9] and a search
	/// for 9, the first mid is index 1 (ID 5), so l becomes 2, and the next mid finds index 2. If
	/// IDs repeat, it returns whichever match it reaches first.
	/// </summary>
	public virtual CraftData GetData( int id )
	{
		int len = mCraftData.Length;
		if (len > 0)
		{
			int l = 0;
			int mid = 0;
			int h = len - 1;
			
			while( l <= h )
			{
				// Adding half the gap to l keeps the sum from overflowing, which l + h could do.
				mid = l + ((h - l) >> 1);
				
				if (mCraftData[mid].GetID() == id)
					return mCraftData[mid];
				if (mCraftData[mid].GetID() > id )
					h = mid - 1;
				else
					l = mid + 1;
			}
		}
		
		return null;
	}

	public virtual string GetCraftName( int id )
	{
		CraftData data = GetData(id);
		return data != null ? data.GetName() : string.Empty;
	}
	
	/// <summary>
	/// Scans in ID order and returns the first exact, case-sensitive name match.
	/// </summary>
	public virtual CraftData GetDataByName( string name )
	{
		for( int i = 0; i < mCraftData.Length; ++i )
		{
			if (mCraftData[i].GetName() == name)
				return mCraftData[i];
		}
		return null;
	}
	
	public virtual uint GetCraftCount()
	{
		return mCraftData == null ? 0 : (uint)mCraftData.Length;
	}
	
	private void LoadTable()
	{
		List<CraftData> datas = new List<CraftData>();
		
		Csv csv = new Csv(CONFIG_PATH);
		
		while (csv.CanRead()) 
		{
			// C# evaluates arguments left to right, so each read consumes the next CSV column in
			// constructor order.
			CraftData data = new CraftData(csv.ReadInt(),//int id, 
			                               csv.ReadString(),//string name,
			                               csv.ReadString(),//string displayName,
				                           csv.ReadInt(),//int carClass,
				                           csv.ReadString(),//string path,
				                           csv.ReadString(),//string lowPath,
				                           csv.ReadInt(),//int jetCount,
				                           csv.ReadInt(),//int power,
				                           csv.ReadInt(),//int turn,
				                           csv.ReadInt(),//int torque,
				                           csv.ReadInt(),//int n2o,
				                           csv.ReadFloat(),//float scale,
				                           csv.ReadInt(),//int carPrice,
				                           csv.ReadInt(),//int moneyUnit,
				                           csv.ReadString(),//string logoPath,
				                           csv.ReadString()//string desc
				                           );
			datas.Add(data);
			// Moves to the next row after this row's sixteen columns are read.
			csv.NextLine();
		}
		
		// With zero rows, mCraftData stays unassigned.
		if (datas.Count > 0)
		{
			if (datas.Count > 1)
				datas.Sort(new CraftDataComparer());
					
			mCraftData = datas.ToArray();
		}
	}
}
