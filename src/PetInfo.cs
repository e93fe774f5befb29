//basic information of pet
//price, desc, skill, ui texutre path, prefab path

using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PetInfo
{
    private uint mID;
    private uint mCombineCharID;    //if pet can combine, combine with this character id
    private string mName;
    private string mPrefabPath;
    private string mTexturePath;
    private string mHeadPicPath;
    private string mDescribe;
    /// <summary>
    /// Unlike mUpgradePriceList, this is a one-time purchase price, not a per-level upgrade price.
    /// </summary>
    private int mGoldPrice;         //buy price in store page
    private int mGemPrice;          //buy price in store page
    private int mMaxLevel;
    private EPetRarity mRarity;
    private bool mCanPurchase;      //can purchase

    private SkillInfo mBaseSkill;           //base skill
    private SkillInfo mCombineSkill;        //when pet combine with this character, have combine skill

    /// <summary>
    /// GetLevelGoldPrice uses the level directly as the index into this list, and
    /// CalculatePriceByDeltaPrice clears and refills it from mDeltaUpdatePrice.
    /// </summary>
    private List<int> mUpgradePriceList;     // single price  = delta price + base price no used
    private List<int> mUpgradeGemPriceList;  // unit gem price
    /// <summary>
    /// The only use is as the step in CalculatePriceByDeltaPrice, where entry i-1 becomes this
    /// value times i.
    /// </summary>
    private uint mDeltaUpdatePrice;

    public PetInfo()
    {
        mName = string.Empty;
        mPrefabPath = string.Empty;
        mTexturePath = string.Empty;
        mHeadPicPath = string.Empty;
        mDescribe = string.Empty;
        // The default of 10 applies until SetMaxLevel is called; it caps PetData's level and sets
        // how many entries CalculatePriceByDeltaPrice generates.
        mMaxLevel = 10;
        mRarity = EPetRarity.PR_None;

         // Both lists start empty, so every level price lookup returns the 999999999 fallback
         // until a list is set or generated.
         mUpgradePriceList = new List<int>();
         mUpgradeGemPriceList = new List<int>();
    }

    public virtual uint GetCombineCharacterID()
    {
        return mCombineCharID;
    }
    public virtual void SetCombineCharacterID(uint id)
    {
        mCombineCharID = id;
    }

    public virtual uint GetPetID()
    {
        return mID;
    }
    public virtual void SetPetID(uint id)
    {
        mID = id;
    }

    public virtual string GetPetName()
    {
        return mName;
    }
    public virtual void SetPetName(string name)
    {
        mName = name;
    }

    public virtual string GetPrefabPath()
    {
        return mPrefabPath;
    }
    public virtual void SetPrefabPath(string path)
    {
        mPrefabPath = path;
    }

    public virtual string GetTexturePath()
    {
        return mTexturePath;
    }
    public virtual void SetTexturePath(string path)
    {
        mTexturePath = path;
    }

    public virtual string GetHeadPicPath()
    {
        return mHeadPicPath;
    }
    public virtual void SetHeadPicPath(string path)
    {
        mHeadPicPath = path;
    }

    public virtual string GetPetDescribe()
    {
        return mDescribe;
    }
    public virtual void SetPetDescribe(string describe)
    {
        mDescribe = describe;
    }

    public virtual int GetGoldPrice()
    {
        return mGoldPrice;
    }
    public virtual void SetGoldPrice(int price)
    {
        mGoldPrice = price;
    }

    public virtual int GetGemPrice()
    {
        return mGemPrice;
    }
    public virtual void SetGemPrice(int price)
    {
        mGemPrice = price;
    }

    public virtual int GetMaxLevel()
    {
        return mMaxLevel;
    }
    public virtual void SetMaxLevel(int level)
    {
        mMaxLevel = level;
    }

    public virtual EPetRarity GetRarity()
    {
        return mRarity;
    }
    public virtual void SetRarity(EPetRarity rarity)
    {
        mRarity = rarity;
    }

    public virtual void SetUpgradeGoldPriceList(List<int> priceList)
    {
        // The caller's list object itself is kept, so later changes by the caller show up here,
        // and CalculatePriceByDeltaPrice clears and refills that same object.
        mUpgradePriceList = priceList;
    }
    public virtual void SetUpgradeGemPriceList(List<int> priceList)
    {
        mUpgradeGemPriceList = priceList;
    }
	
    public virtual void SetDeltaUpdatePrice(uint updatePrice)
    {
        mDeltaUpdatePrice = updatePrice;
    }	

    public virtual void SetCanPurchase(bool canPurchase)
    {
        mCanPurchase = canPurchase;
    }

    public virtual bool CanPurchase()
    {
        return mCanPurchase;
    }

    public virtual SkillInfo GetBaseSkill()
    {
        return mBaseSkill;
    }
    public virtual void SetBaseSkill(SkillInfo info)
    {
        mBaseSkill = info;
    }

    public virtual SkillInfo GetCombineSkill()
    {
        return mCombineSkill;
    }
    public virtual void SetCombineSkill(SkillInfo info)
    {
        mCombineSkill = info;
    }

    /// <summary>
    /// Both skills get the same level; PetData.SetCurLevel calls this with the level after clamping
    /// it.
    /// </summary>
    public virtual void SetSkillLevel(int level)
    {
        if (mBaseSkill != null)
            mBaseSkill.SetCurLevel(level);

        if (mCombineSkill != null)
            mCombineSkill.SetCurLevel(level);
    }
	
    public virtual uint GetLevelGoldPrice(int level)
    {
        // Entry 0 is the price for level 0. A negative or out-of-range level returns 999999999;
        // for example, with 10 entries, level 10 gets that fallback. The stored int is cast to
        // uint.
        return (level >= 0 && level < mUpgradePriceList.Count) ? (uint)mUpgradePriceList[level] : (uint)999999999;
    }
    public virtual uint GetLevelGemPrice(int level)
    {
        return (level >= 0 && level < mUpgradeGemPriceList.Count) ? (uint)mUpgradeGemPriceList[level] : (uint)999999999;
    }

    public virtual float GetBaseSkillRatio(ESkillType skillType)
    {
        // A ratio is returned only when the requested type matches the base skill's type;
        // otherwise, or with no base skill, the result is 0. The current ratio is passed through
        // the skill's ConvertToRealRatio.
        return (mBaseSkill != null && skillType == mBaseSkill.GetSkillType()) ? mBaseSkill.ConvertToRealRatio(mBaseSkill.GetCurRatio()) : 0.0f;
    }

    public virtual float GetCombineSkillRatio(ESkillType skillType)
    {
        // Works the same as GetBaseSkillRatio, but for the skill used when the pet is combined
        // with mCombineCharID.
        return (mCombineSkill != null && skillType == mCombineSkill.GetSkillType()) ? mCombineSkill.ConvertToRealRatio(mCombineSkill.GetCurRatio()) : 0.0f;
    }
	
	/*if pet init price is user defined, but update price is changeless, then you can use this method 
	 * to generate price by delta price and operational count*/
	public virtual void CalculatePriceByDeltaPrice()
	{
		// Clearing first discards any list passed to SetUpgradeGoldPriceList, and empties that
		// caller's list too.
		mUpgradePriceList.Clear();
		for(int i = 1; i <= mMaxLevel; ++i)
		{
			// For example, a delta of 50 with max level 3 gives [50, 100, 150]. The product is
			// computed as long, then cast to int.
			mUpgradePriceList.Add((int)((long)mDeltaUpdatePrice * i));
		}
	}
}
