/*
 * Holds one craft's configuration record: the constructor copies each value into public fields,
 * and virtual getters read them back. The logo texture is the only value not stored up front;
 * GetLogo loads it from the logo path through ObjectLoader on first use and caches it in a private
 * field.
 */
using UnityEngine;
using System;

[Serializable]
public class CraftData
{
	public int mID;
	public string mName;
	public string mDisplayName;
	public int mCarClass;
	public string mPrefabPath;
	public string mLowPrefabPath;
	public int mEngineJetCount;
	public int mEnginePower;
	public int mTurnVelocity;
	public int mDriftTurnVelocity;
	public int mN2OLife;
	public float mScale;
	public int mCarPrice;
	public int mMoneyUnit;
	public string mDisplayLogo;
	public string mCarDesc;
	private Texture2D mLogoTexture;
	
	public CraftData( int id,
	                 string name,
	                 string displayName,
	                 int carClass,
	                 string path,
	                 string lowPath,
	                 int jetCount,
	                 int power,
	                 int turn,
	                 int torque,
	                 int n2o,
	                 float scale,
	                 int carPrice,
	                 int moneyUnit,
	                 string logoPath,
	                 string desc)
	{
		mID = id;
		mName = name;
		mDisplayName = displayName;
		mCarClass = carClass;
		mPrefabPath = path;
		mLowPrefabPath = lowPath;
		mEngineJetCount = jetCount;
		mEnginePower = power;
		mTurnVelocity = turn;
		// The torque argument is stored as the drift turn velocity.
		mDriftTurnVelocity = torque;
		mN2OLife = n2o;
		mScale = scale;
		mCarPrice = carPrice;
		mMoneyUnit = moneyUnit;
		mDisplayLogo = logoPath;
		mCarDesc = desc;
	}
	
	public virtual string GetName()
	{
		return mName;
	}
	
	public virtual string GetDisplayName()
	{
		return mDisplayName;
	}
	
	public virtual string GetCarDesc()
	{
		return mCarDesc;
	}
	
	public virtual int GetMoneyUnit()
	{
		return mMoneyUnit;
	}
	
	public virtual Texture2D GetLogo()
	{
		// Unity's bool conversion is false for a null or destroyed texture, so either case
		// triggers a reload. A failed load returns null and is retried on the next call.
		if (!mLogoTexture)
		{
			mLogoTexture = ObjectLoader.LoadTexture2D(mDisplayLogo);
			if (!mLogoTexture)
				return null;
		}
		return mLogoTexture;
	}
	
	public virtual Vector3 GetScale()
	{
		// One value scales all three axes evenly, e.g. mScale 1.5 gives (1.5, 1.5, 1.5).
		return new Vector3(mScale, mScale, mScale);
	}
	
	public virtual int GetID()
	{
		return mID;
	}
	
	public virtual string GetPrefabPath()
	{
		return mPrefabPath;
	}
	
	public virtual string GetLowPrefabPath()
	{
		return mLowPrefabPath;
	}
	
	public virtual int GetEngineJetCount()
	{
		return mEngineJetCount;
	}
}
