/*
 * Holds one character's configuration and progress: asset paths, prices, sound, level and skills,
 * all filled through setters from outside. A level change is pushed to every skill. Upgrade prices
 * come from lists indexed by the current level. Skill queries scan the skill list for the first
 * entry of a given type.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class Character
{
    private uint mID;
    private ECharacterState mState;
    private String mName;
    private String mPrefabPath;
    private String mTexturePath;
    private String mHeadPicPath;
    private String mDescribe;
    private int mGoldPrice;
    private int mGemPrice;
    private int mCurLevel;
    private int mMaxLevel;
    private int mSoundID;
    private ESndGameSound mPropHitSound;
    private bool mCanPurchase;
    //升级相关属性
    public List<int> mUpgradeGoldPriceList;
    public List<int> mUpgradeGemPriceList;

    public List<SkillInfo> mSkillList;  //角色拥有的特色技能


    public Character()
    {
        // Prices, the ID and the sound id stay at zero and purchase stays off, while the strings
        // start empty rather than null.
        mState = ECharacterState.CS_None;
        mName = string.Empty;
        mPrefabPath = string.Empty;
        mTexturePath = string.Empty;
        mHeadPicPath = string.Empty;
        mDescribe = string.Empty;
        // The level starts at 1 with a cap of 10 until SetMaxLevel changes the cap.
        mCurLevel = 1;
        mMaxLevel = 10;
        mPropHitSound = ESndGameSound.None;
        mUpgradeGoldPriceList = new List<int>();
        mUpgradeGemPriceList = new List<int>();
        mSkillList = new List<SkillInfo>();
    }

    public virtual uint GetCharacterID()
    {
        return mID;
    }

    public virtual void SetCharacterID(uint id)
    {
        mID = id;
    }

    public virtual ECharacterState GetCharacterState()
    {
        return mState;
    }


    public virtual void SetCharacterState(ECharacterState state)
    {
        mState = state;
    }


    public virtual string GetCharacterName()
    {
        return mName;
    }


    public virtual void SetCharacterName(String name)
    {
        mName = name;
    }


    public virtual string GetPrefabPath()
    {
        return mPrefabPath;
    }


    public virtual void SetPrefabPath(String path)
    {
        mPrefabPath = path;
    }


    public virtual string GetTexturePath()
    {
        return mTexturePath;
    }


    public virtual void SetTexturePath(String path)
    {
        mTexturePath = path;
    }


    public virtual string GetHeadPicPath()
    {
        return mHeadPicPath;
    }


    public virtual void SetHeadPicPath(String path)
    {
        mHeadPicPath = path;
    }


    public virtual string GetCharacterDescribe()
    {
        return mDescribe;
    }


    public virtual void SetCharacterDescribe(String describe)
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


    public virtual int GetCurLevel()
    {
        return mCurLevel;
    }


    /// <summary>
    /// A level above mMaxLevel is cut down to the cap, and the stored value, not the argument, is
    /// passed to every skill.
    /// </summary>
    public virtual void SetCurLevel(int level)
    {
        if (level > mMaxLevel)
            level = mMaxLevel;
        mCurLevel = level;

        //更新角色的技能等级
        foreach (SkillInfo tmpSkill in mSkillList)
        {
            tmpSkill.SetCurLevel(mCurLevel);
        }
    }


    public virtual int GetMaxLevel()
    {
        return mMaxLevel;
    }


    /// <summary>
    /// Changes only the cap; the current level is left as it is.
    /// </summary>
    public virtual void SetMaxLevel(int level)
    {
        mMaxLevel = level;
    }

    public virtual int GetSoundID()
    {
        return mSoundID;
    }

    public virtual void SetSoundID(int id)
    {
        mSoundID = id;
    }

    public virtual ESndGameSound GetPropHitSound()
    {
        return mPropHitSound;
    }

    public virtual void SetPropHitSound(ESndGameSound sound)
    {
        mPropHitSound = sound;
    }


    /// <summary>
    /// The list reference is stored, not copied, so later changes to the caller's list show up
    /// here.
    /// </summary>
    public virtual void SetUpgradeGoldPriceList(List<int> priceList)
    {
        mUpgradeGoldPriceList = priceList;
    }

    public virtual void SetUpgradeGemPriceList(List<int> priceList)
    {
        mUpgradeGemPriceList = priceList;
    }
    public virtual void SetCanPurchase(bool canPurchase)
    {
        mCanPurchase = canPurchase;
    }

    public virtual bool CanPurchase()
    {
        return mCanPurchase;
    }

    /// <summary>
    /// Past the end of the list this returns null instead of throwing.
    /// </summary>
    public virtual SkillInfo GetSkillByIndex(int index)
    {
        return index < mSkillList.Count ? mSkillList[index] : null;
    }

    public virtual int GetSkillCount()
    {
        return mSkillList.Count;
    }

    /// <summary>
    /// The list is read at the current level. With [100, 200, 300], level 1 returns 200; at level 3
    /// the index is out of range and 999999999 comes back.
    /// </summary>
    public virtual int GetNextLevelGoldPrice()
    {
        return (mCurLevel >= 0 && mCurLevel < mUpgradeGoldPriceList.Count)
                    ? mUpgradeGoldPriceList[mCurLevel] : 999999999;
    }
    /// <summary>
    /// Same indexing as the gold price, applied to the gem list.
    /// </summary>
    public virtual int GetNextLevelGemPrice()
    {
        return (mCurLevel >= 0 && mCurLevel < mUpgradeGemPriceList.Count)
                    ? mUpgradeGemPriceList[mCurLevel] : 999999999;
    }


    public virtual void AddSkill(SkillInfo skill)
    {
        mSkillList.Add(skill);
    }


    /// <summary>
    /// True only when the level equals the cap exactly.
    /// </summary>
    public virtual bool ReachMaxLevel()
    {
        return (mCurLevel == mMaxLevel);
    }



    /// <summary>
    /// True if any skill in the list has the given type.
    /// </summary>
    public virtual bool CanTriggerSkill(ESkillType skillType)
    {
        foreach (SkillInfo tmpSkill in mSkillList)
        {
            if (skillType == tmpSkill.GetSkillType())
                return true;
        }
        return false;
    }


    /// <summary>
    /// Only the first skill of the type counts. Its current ratio goes through ConvertToRealRatio,
    /// and 0 is returned when no skill matches.
    /// </summary>
    public virtual float GetCurSkillRatio(ESkillType skillType)
    {
        foreach (SkillInfo tmpSkill in mSkillList)
        {
            if (skillType == tmpSkill.GetSkillType())
            {
                return tmpSkill.ConvertToRealRatio(tmpSkill.GetCurRatio());
            }
        }
        return 0;
    }

}
