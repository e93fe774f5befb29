/*
 * Builds the parameter table that McDirector reads: ID (default -1), Name, Duration and a Keys
 * array of per-key tables.
 */
using UnityEngine;

[System.Serializable]
public class McCfg 
{
	private PDTable mParam;
	private bool mHasParam=false;
	public McCfg()
	{
		if (!mHasParam) {
			mParam=new PDTable();
			mHasParam=true;	
		}
			
		mParam.SetInt("ID", -1);
	}
	
	public McCfg(int id)
	{
		if (!mHasParam) {
			mParam = new PDTable();
			mHasParam=true;	
		}
		
		mParam.SetInt("ID", id);
	}
	
	public virtual void SetName(string name)
	{
		mParam.SetString("Name", name);
	}
	
	public virtual void SetDuration(float time)
	{
		mParam.SetFloat("Duration", time);
	}
	
	public virtual PDTable GetParam()
	{
		return mParam;
	}
	
	/// <summary>
	/// The Keys array is created on first use. Each call appends an empty table and returns it, for
	/// the caller to fill with StartTime, Duration, Type and key-specific fields.
	/// </summary>
	public virtual PDTable AddKey()
	{
		PDArray keys = null;
		if(mParam.HasValue("Keys"))
			keys = mParam.GetArray("Keys");
		else
			keys = mParam.AddArray("Keys");
		
		return keys.AddTable();
	}
}
