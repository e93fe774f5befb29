/*
 * Holds one skill's level, descriptions and per-level bonus ratios, with the ratio list indexed by
 * level minus one. The level starts at 1 of 10, and SetCurLevel caps it at the maximum. The ratio
 * getters return 0 instead of throwing when an index falls outside the list. ConvertToRealRatio
 * divides by 100 for percentage skills. CalculateRatioByDeltaRatio rebuilds the list from its
 * first entry plus a fixed step per level.
 */
using UnityEngine;

[System.Serializable]
public class SkillInfo
{
	public uint mID;
	public ESkillType mSkillType;
	public bool mPercentRatio;
	public int mCurLevel;
	public int mMaxLevel;
	public int mSkillBarWidth;
	public string mSkillDesc;
	public string mNextSkillDesc;
	public string mMaxSkillDesc;
	public System.Collections.Generic.List<float> mAdditionRatioList;
	public float mDeltaAdditionRatio;
	public SkillInfo()
	{
		mSkillType = ESkillType.ST_None;
		mCurLevel = 1;
		mMaxLevel = 10;
		mSkillDesc = string.Empty;
		mNextSkillDesc = string.Empty;
		mMaxSkillDesc = string.Empty;
		mAdditionRatioList = new System.Collections.Generic.List<float>();
	}
	public virtual uint GetSkillID()
	{
		return mID;
	}
	public virtual void SetSkillID(uint id)
	{
		mID = id;
	}
	public virtual ESkillType GetSkillType()
	{
		return mSkillType;
	}
	public virtual void SetSkillType(ESkillType type)
	{
		mSkillType = type;
	}
	public virtual bool IsPercentRatio()
	{
		return mPercentRatio;
	}
	public virtual void SetIsPercentRatio(bool isPerccent)
	{
		mPercentRatio = isPerccent;
	}
	public virtual int GetCurLevel()
	{
		return mCurLevel;
	}
	/// <summary>
	/// Caps only from above. Zero or negative levels are stored, and GetCurRatio then returns 0 for
	/// them.
	/// </summary>
	public virtual void SetCurLevel(int level)
	{
		if(level > mMaxLevel)
			level = mMaxLevel;
		mCurLevel = level;
		
	}
	public virtual int GetMaxLevel()
	{
		return mMaxLevel;
	}
	/// <summary>
	/// Does not lower mCurLevel when the new maximum is below it.
	/// </summary>
	public virtual void SetMaxLevel(int level)
	{
		mMaxLevel = level;
	}
	
	public virtual int GetSkillBarWidth()
	{
		return mSkillBarWidth;
	}
	public virtual void SetSkillBarWidth(int width)
	{
		mSkillBarWidth = width;
	}
	public virtual string GetSkillDesc()
	{
		return mSkillDesc;
	}
	public virtual void SetSkillDesc(string desc)
	{
		mSkillDesc = desc;
	}
	
	public virtual string GetNextSkillDesc()
	{
		return mNextSkillDesc;
	}
	public virtual void SetNextSkillDesc(string desc)
	{
		mNextSkillDesc = desc;
	}
	public virtual string GetMaxSkillDesc()
	{
		return mMaxSkillDesc;
	}
	public virtual void SetMaxSkillDesc(string desc)
	{
		mMaxSkillDesc = desc;
	}
	
	public virtual float GetCurRatio()
	{
		int index = mCurLevel - 1;
		if(index >= 0 && index < mAdditionRatioList.Count)
		{
			return mAdditionRatioList[index];
		}
		return 0;
	}
	/// <summary>
	/// The next level's ratio sits at index mCurLevel, so at the last listed level this index is
	/// past the end and gives 0.
	/// </summary>
	public virtual float GetNextRatio()
	{
		int index = mCurLevel;
		if(index >= 0 && index < mAdditionRatioList.Count)
		{
			return mAdditionRatioList[index];
		}
		return 0;
	}
	public virtual float GetFirstRatio()
	{
		if(mAdditionRatioList.Count<=0)
			return 0;
		return mAdditionRatioList[0];
	}
	
	public virtual float GetLastRatio()
	{
		if(mAdditionRatioList.Count<=0)
			return 0;
		return mAdditionRatioList[mAdditionRatioList.Count-1];
	}
	/// <summary>
	/// For percentage skills 25 becomes 0.25; other values pass through unchanged.
	/// </summary>
	public virtual float ConvertToRealRatio(float orgRatio)
	{
		if(IsPercentRatio())
		{
			orgRatio = orgRatio/100.0f;
		}
		return orgRatio;
	}
	public virtual void AddRatio(float ratio)
	{
		mAdditionRatioList.Add(ratio);
	}
	/// <summary>
	/// Stores the caller's list itself, so later changes made by either side are shared.
	/// </summary>
	public virtual void SetRatioList(System.Collections.Generic.List<float> ratioList)
	{
		mAdditionRatioList = ratioList;
	}
	
	public virtual void SetDeltaAdditionRatio(float delRatio)
	{
		mDeltaAdditionRatio = delRatio;
	}
	/// <summary>
	/// Uses the first entry as a base and writes mMaxLevel entries of base plus step times level.
	/// For example, first 10, step 2 and max 3 give 12, 14, 16, so even level 1 sits one step above
	/// the old first entry. A second call compounds, because 12 becomes the new base.
	/// </summary>
	public virtual void CalculateRatioByDeltaRatio()
	{
		if(mAdditionRatioList.Count == 0)
			return;
		float firstRatio = mAdditionRatioList[0];
		mAdditionRatioList.Clear();
		for(int i = 1;i <= mMaxLevel;++i)
		{
			mAdditionRatioList.Add(firstRatio + mDeltaAdditionRatio * i);
		}
	}
}
