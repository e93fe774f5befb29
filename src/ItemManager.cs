/*
 * Loads item definitions from an XML config into a dictionary keyed by item ID and grants items to
 * the player. Initialize must run before lookups succeed. GivePlayerItemByID picks the grant first
 * by ID for money, gems and fragments, then by item type for props, cars, characters and pets.
 * Fixed tables map item IDs to car, character and pet IDs, and GetIfOwnForeverItemById uses them
 * to ask whether a car or character is already owned.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class ItemInfo
{
  public int mItemID;

  public int mItemType;

  public string mDiscribe;

  public string mIconTex;

  public string mBigIconTex;

  public ItemInfo()
  {
    mDiscribe = string.Empty;
    mIconTex = string.Empty;
    mBigIconTex = string.Empty;
  }
}


[Serializable]
public class ItemManger
{
  [NonSerialized]
  private static ItemManger mInstance = null;

  private readonly string ItemInfoPath = "config/ItemInfo/ItemInfoCfg";

  private Dictionary<int, ItemInfo> mItemInfoDic;

  public ItemManger()
  {
    mItemInfoDic = new Dictionary<int, ItemInfo>();
  }

  public static ItemManger Instance()
  {
    if (mInstance == null)
      mInstance = new ItemManger();

    return mInstance;
  }

  public virtual void Initialize()
  {
    ItemManger itemManager = this;
    itemManager.LoadCfg();
  }

  public virtual ItemInfo GetItemInfoByID(int id)
  {
    ItemInfo result;
    // An ID of 0 or less, or an unknown ID, logs an error and returns null.
    if (id > 0 && mItemInfoDic.ContainsKey(id))
      result =mItemInfoDic[id];
    else
    {
      UnityEngine.Debug.LogError("GetItemInfoByID fail!~");
      result = null;
    }
    return result;
  }

  /// <summary>
  /// Only item types 3 and 4 are checked, through the car and character tables; every other type or
  /// unknown ID returns false.
  /// </summary>
  public virtual bool GetIfOwnForeverItemById(int id)
  {
    ItemInfo info = GetItemInfoByID(id);
    if (info != null)
    {
      if (3 == info.mItemType)
      {
        int carID = 0;
        carID = GetCarIDByItemId(info.mItemID);
        return GarageManager.Instance().IsBuyCar(carID);
      }
      if (4 == info.mItemType)
      {
        int characterID = 0;
        characterID = GetCharacterIDByItemId(info.mItemID);
        return CharacterManager.Instance().IsOwnedCharacter(characterID);
      }
    }
    return false;
  }

  /// <summary>
  /// Maps item IDs 101 to 108 onto car IDs 12001 to 12008 one for one, so 104 gives 12004; any
  /// other ID logs an error and returns 0.
  /// </summary>
  public virtual int GetCarIDByItemId(int itemId)
  {
    int result = 0;
    int num = itemId;
    if (num == 101)
      result = 12001;
    else if (num == 102)
      result = 12002;
    else if (num == 103)
      result = 12003;
    else if (num == 104)
      result = 12004;
    else if (num == 105)
      result = 12005;
    else if (num == 106)
      result = 12006;
    else if (num == 107)
      result = 12007;
    else if (num == 108)
      result = 12008;
    else
      UnityEngine.Debug.LogError("GetCarIDByItemId fail!~");
    return result;
  }

  /// <summary>
  /// Item IDs 201 to 205 give characters 1 to 5; any other ID logs an error and returns 0.
  /// </summary>
  public virtual int GetCharacterIDByItemId(int itemId)
  {
    int result = 0;
    int num = itemId;
    if (num == 201)
      result = 1;
    else if (num == 202)
      result = 2;
    else if (num == 203)
      result = 3;
    else if (num == 204)
      result = 4;
    else if (num == 205)
      result = 5;
    else
      UnityEngine.Debug.LogError("GetCharacterIDByItemId fail!~");
    return result;
  }

  /// <summary>
  /// Item IDs 2001 to 2007 give pets 1 to 7; any other ID logs an error and returns 0.
  /// </summary>
  public virtual int GetPetIDByItemId(int itemId)
  {
    int result = 0;
    int num = itemId;
    if (num == 2001)
      result = 1;
    else if (num == 2002)
      result = 2;
    else if (num == 2003)
      result = 3;
    else if (num == 2004)
      result = 4;
    else if (num == 2005)
      result = 5;
    else if (num == 2006)
      result = 6;
    else if (num == 2007)
      result = 7;
    else
      UnityEngine.Debug.LogError("GetPetIDByItemId fail!~");
    return result;
  }

  /// <summary>
  /// Returns the item ID actually granted, which differs from id only for the random prop item 15;
  /// an unknown id grants nothing and comes back unchanged.
  /// </summary>
  public virtual int GivePlayerItemByID(int id, int cnt)
  {
    int itemId = id;
    ItemInfo info = GetItemInfoByID(id);
    // IDs 1, 2 and 3 are tested before the item type, so they grant money, gems or fragments
    // whatever their type is.
    if (info != null)
      if (1 == info.mItemID)
        WalletManager.Instance().MoneyAddition(cnt);
      else if (2 == info.mItemID)
        WalletManager.Instance().GemAddition(cnt);
      else if (3 == info.mItemID)
        FragmentManager.Instance().AddFragmentCnt(cnt);
      else if (2 == info.mItemType)
      {
        EPropertyType propertyType = default(EPropertyType);
        bool needGivePropertyCnt = true;
        switch (info.mItemID)
        {
          case 11:
            propertyType = EPropertyType.PropAttack;
            break;
          case 12:
            propertyType = EPropertyType.PropShadow;
            break;
          case 13:
            propertyType = EPropertyType.PropShield;
            break;
          case 14:
            propertyType = EPropertyType.PropAcc;
            break;
          case 15:
          {
            // Range(0, 4) excludes 4, so one of the four props 11 to 14 is chosen, and its ID is
            // returned to the caller.
            int randPropId = UnityEngine.Random.Range(0, 4);
            switch (randPropId)
            {
              case 0:
                propertyType = EPropertyType.PropAttack;
                itemId = 11;
                break;
              case 1:
                propertyType = EPropertyType.PropShadow;
                itemId = 12;
                break;
              case 2:
                propertyType = EPropertyType.PropShield;
                itemId = 13;
                break;
              case 3:
                propertyType = EPropertyType.PropAcc;
                itemId = 14;
                break;
            }
            break;
          }
          case 50:
            // ID 50 adds chests instead of a prop count.
            needGivePropertyCnt = false;
            PlayerInfoManager.Instance().ChestAddition(cnt);
            break;
        }
        if (needGivePropertyCnt)
          PlayerInfoManager.Instance().PropAddition((int)propertyType, cnt);
      }
      else if (3 == info.mItemType)
      {
        int carID = GetCarIDByItemId(info.mItemID);
        // A car ID of 0 means the item has no car mapping, so nothing is added.
        if (carID != 0)
          GarageManager.Instance().AddBuyCar(carID);
        else
          UnityEngine.Debug.LogError("CarID invail!~");
      }
      else if (4 == info.mItemType)
      {
        int characterId = GetCharacterIDByItemId(info.mItemID);
        if (characterId != 0)
          CharacterManager.Instance().UnlockCharacter(characterId);
        else
          UnityEngine.Debug.LogError("CharacterID invail!~");
      }
      else if (6 == info.mItemType)
      {
        int petID = GetPetIDByItemId(info.mItemID);
        if (petID != 0)
        {
          // A pet that is already owned is not unlocked again.
          if (!PetManager.Instance().IsOwnedPet((uint)petID))
            PetManager.Instance().UnlockPet((uint)petID);
        }
        else
          UnityEngine.Debug.LogError("CharacterID invail!~");
      }
    return itemId;
  }

  private void LoadCfg()
  {
    // Clearing first lets Initialize be called again to reload.
    mItemInfoDic.Clear();
    ConfigXml xmlFile = new ConfigXml(ItemInfoPath);
    if (!xmlFile.IsValid())
      return;
    if (!xmlFile.FindNode("ItemInfo"))
      return;
    if (!xmlFile.IntoNode())
      return;
    while (xmlFile.FindNode("ELEM"))
    {
      ItemInfo oneItem = new ItemInfo();
      oneItem.mItemID = xmlFile.GetAttrib_Int("ItemID", 0);
      oneItem.mItemType = xmlFile.GetAttrib_Int("ItemType", 0);
      oneItem.mDiscribe = xmlFile.GetAttrib_String("Discribe");
      oneItem.mIconTex = xmlFile.GetAttrib_String("IconTex");
      oneItem.mBigIconTex = xmlFile.GetAttrib_String("BigIconTex");
      // Indexer assignment lets a repeated ItemID replace the earlier entry instead of throwing. A
      // missing ItemID attribute reads as 0, and GetItemInfoByID never returns that entry.
      mItemInfoDic[oneItem.mItemID] = oneItem;
    }
  }
}
