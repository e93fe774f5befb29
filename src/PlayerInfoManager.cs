/*
 * Keeps one lazily created store of player progress and the logic around it: prop counts, chest
 * count, play time, use and buy counters, one-time gift bags and first-run flags. The constructor
 * loads all of it from PlayerSettingsManager, and each mutator writes its value back under a
 * string key. Prop changes go through PropAddition, which clamps the count, persists the
 * dictionary, saves and notifies registered IPropertyUpdate listeners. The buy flows (PopBuyProp,
 * PopBuyPropInGame) pause play, remember the pending prop in mToBuyItem and hand control to dialog
 * callbacks. Those callbacks read that field back, so it must be set before any dialog opens.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class PlayerInfoManager
{
    /// <summary>
    /// Holds the single instance that Instance() creates on first use.
    /// </summary>
    [NonSerialized]
    private static PlayerInfoManager mInstance;
    [NonSerialized]
    public const int BUY_PROP_COUNT = 10;
    [NonSerialized]
    public const int MAX_PROP = 99;
    [NonSerialized]
    private const string IS_FIRST_IN_GAME = "PlayerInfoManager_IsFirstInGame";
    [NonSerialized]
    private const string IS_ONCE_BUY_ITEM = "PlayerInfoManager_IsOnceBuyItem";
    [NonSerialized]
    private const string IS_PRESENT_INIT_GIFT = "PlayerInfoManager_IsPresentInitGift";
    [NonSerialized]
    private const string USER_PROP_COUNT = "PlayerInfoManager_User_Prop_Count";
    [NonSerialized]
    private const string ENTER_GAME_TIMES = "EnterTimeCount";
    [NonSerialized]
    private const string CHEST_COUNT = "ChestCount";
    [NonSerialized]
    private const string TOTAL_TIME = "TOTAL_TIME";
    [NonSerialized]
    private const string SPRING_BAG = "Spring_Bag";
    [NonSerialized]
    private const string NEW_BEE = "New_Bee";
    [NonSerialized]
    private const string ITEM_BAG = "Item_Bag";
    [NonSerialized]
    private const string HIGHCAR_BAG = "HighCar_Bag";
    [NonSerialized]
    private const string HIGHCAR2_BAG = "HighCar2_Bag";
    [NonSerialized]
    private const string ROLE_BAG = "Role_Bag";
    [NonSerialized]
    private const string LUCKY_BAG = "Lucky_Bag";
    [NonSerialized]
    private const string SUPER_GIFT = "Super_Gift";
    [NonSerialized]
    private const string ROLE_QIANG_GIFT = "Role_Qiang_Gift";
    [NonSerialized]
    private const string ROLE_LITTLE_BEAR_GIFT = "Role_Little_Bear_Gift";
    /// <summary>
    /// Key pattern for per-prop use counters, completed with a property type through ComposeString.
    /// </summary>
    private readonly string ITEM_USE_COUNT = "ITEM_{0}_USE_COUNT";
    private readonly string ITEM_BUY_COUNT = "ITEM_{0}_BUY_COUNT";
    /// <summary>
    /// Listeners told about prop and chest count changes. It is only walked by index between
    /// BeginNotify and EndNotify.
    /// </summary>
    private List<IPropertyUpdate> mNotifyList = new List<IPropertyUpdate>();
    /// <summary>
    /// Listeners that asked to unregister while a notification loop was running. EndNotify removes
    /// them afterwards, so mNotifyList never shrinks under a running loop.
    /// </summary>
    private List<IPropertyUpdate> mPendingDelList = new List<IPropertyUpdate>();
    /// <summary>
    /// True while a notification loop runs. UnRegisterNotify checks it to decide whether a removal
    /// must be deferred.
    /// </summary>
    private bool mLockNotify;
    private bool mIsOnceBuyItem;
    private bool mIsFirstInGame = true;
    private bool mIsPresentInitGift = true;
    private int mSelectedPage;
    /// <summary>
    /// Prop id waiting for a real-money purchase to finish. Zero means none, and
    /// InGamePurchaseResult does nothing in that case.
    /// </summary>
    private int mAutoBuyProp;
    private int mSelectedFeetId;
    /// <summary>
    /// Each of these bag fields keeps its initial value until the matching Purchase method sets it
    /// to 0. The Is/canBuy checks compare against that initial value, so any other stored number
    /// counts as bought.
    /// </summary>
    private int mSpringBag = 226598;
    private int mNewBee = 217683;
    private int mItemBag = 121546;
    private int mHighCar = 159753;
    private int mHighCar2 = 151548;
    private int mGiftRole = 179364;
    private int mLuckyBag = 169364;
    private int mSuperGift = 130130;
    private int mRoleQiangGift = 186186;
    private int mRoleLittleBearGift = 139139;
    private int mEnterTimeCount;
    private int mChestCount;
    private bool mRemindSB;
    /// <summary>
    /// Prop counts keyed by the decimal string of the prop id, with counts stored as decimal
    /// strings. The whole map is persisted as one dictionary setting.
    /// </summary>
    private Dictionary<string, string> mPropDict = new Dictionary<string, string>();
    private uint mAccBuyCount;
    private uint mAttackBuyCount;
    private uint mShadowBuyCount;
    private uint mShieldBuyCount;
    private uint mTotalTime;
    /// <summary>
    /// Use counters in the order PropAcc, PropAttack, PropShadow, PropShield. The constructor,
    /// PropAddition and the persisted keys all rely on this index order.
    /// </summary>
    private uint[] mItemUseCount = new uint[4];
    /// <summary>
    /// Time.time at the last UpdateTotalTime call. It starts at 0, so the first call adds all time
    /// since startup.
    /// </summary>
    private float mLastTime;
    /// <summary>
    /// These reminder flags are only cleared in memory and are never persisted, so each reminder
    /// can show once per run.
    /// </summary>
    private bool mRemindItemBag = true;
    private bool mRemindCar = true;
    /// <summary>
    /// Confirm choice recorded by the Order methods, readable through IsConfirm and reset to true
    /// by ResetConfirmState.
    /// </summary>
    private bool mOrderBagConfirm = true;
    /// <summary>
    /// Prop id currently offered in a buy dialog, with 0 meaning none. GotoBuyPropInGame reads it
    /// instead of its argument.
    /// </summary>
    private int mToBuyItem;

    #region 单件模式

    /// <summary>
    /// Loads every persisted value. The settings manager must be usable before the first Instance()
    /// call, because each default given here is what a fresh install gets.
    /// </summary>
    private PlayerInfoManager()
    {
        mIsFirstInGame = PlayerSettingsManager.Instance().GetBoolean("PlayerInfoManager_IsFirstInGame", true);
        mIsPresentInitGift = PlayerSettingsManager.Instance().GetBoolean("PlayerInfoManager_IsPresentInitGift", false);
        mIsOnceBuyItem = PlayerSettingsManager.Instance().GetBoolean("PlayerInfoManager_IsOnceBuyItem", false);

        // Seeds a count of "0" for every EPropertyType value. This becomes the default map, so ids
        // missing from saved data still read as zero.
        var propTypes = Enum.GetValues(typeof (EPropertyType));
        if (propTypes != null)
            for (var index = 0; index < propTypes.Length; index++)
            {
                var propId = Convert.ToInt32(propTypes.GetValue(index));
                mPropDict.Add(propId.ToString(), "0");
            }

        // Replaces the seeded map with the stored one when present, passing the seed as the
        // fallback.
        mPropDict = PlayerSettingsManager.Instance().GetDictionary("PlayerInfoManager_User_Prop_Count", mPropDict, true);
        mSpringBag = PlayerSettingsManager.Instance().GetInt("Spring_Bag", 226598);
        mNewBee = PlayerSettingsManager.Instance().GetInt("New_Bee", 217683);
        mItemBag = PlayerSettingsManager.Instance().GetInt("Item_Bag", 121546);
        mHighCar = PlayerSettingsManager.Instance().GetInt("HighCar_Bag", 159753);
        mHighCar2 = PlayerSettingsManager.Instance().GetInt("HighCar2_Bag", 151548);
        mGiftRole = PlayerSettingsManager.Instance().GetInt("Role_Bag", 179364);
        mLuckyBag = PlayerSettingsManager.Instance().GetInt("Lucky_Bag", 169364);
        mSuperGift = PlayerSettingsManager.Instance().GetInt("Super_Gift", 130130);
        mRoleQiangGift = PlayerSettingsManager.Instance().GetInt("Role_Qiang_Gift", 186186);
        mRoleLittleBearGift = PlayerSettingsManager.Instance().GetInt("Role_Little_Bear_Gift", 139139);
        mEnterTimeCount = PlayerSettingsManager.Instance().GetInt("EnterTimeCount", 0);
        mChestCount = PlayerSettingsManager.Instance().GetInt("ChestCount", 0);
        // Total play time and the four buy counters are read with no explicit default.
        mTotalTime = PlayerSettingsManager.Instance().GetUInt("TOTAL_TIME");


        // Buy counters are keyed by the enum name alone, while use counters below use the
        // ITEM_USE_COUNT pattern, so the two sets of keys stay apart.
        mAccBuyCount = PlayerSettingsManager.Instance().GetUInt(EPropertyType.PropAcc.ToString());
        mAttackBuyCount = PlayerSettingsManager.Instance().GetUInt(EPropertyType.PropAttack.ToString());
        mShadowBuyCount = PlayerSettingsManager.Instance().GetUInt(EPropertyType.PropShadow.ToString());
        mShieldBuyCount = PlayerSettingsManager.Instance().GetUInt(EPropertyType.PropShield.ToString());

        // Fills mItemUseCount in the fixed index order that PropAddition also uses.
        mItemUseCount[0] = PlayerSettingsManager.Instance().GetUInt(ITEM_USE_COUNT.ComposeString(EPropertyType.PropAcc));
        mItemUseCount[1] = PlayerSettingsManager.Instance().GetUInt(ITEM_USE_COUNT.ComposeString(EPropertyType.PropAttack));
        mItemUseCount[2] = PlayerSettingsManager.Instance().GetUInt(ITEM_USE_COUNT.ComposeString(EPropertyType.PropShadow));
        mItemUseCount[3] = PlayerSettingsManager.Instance().GetUInt(ITEM_USE_COUNT.ComposeString(EPropertyType.PropShield));
    }

    /// <summary>
    /// Creates the instance on first call and returns the same one afterwards. There is no locking,
    /// so it relies on being called from one thread.
    /// </summary>
    public static PlayerInfoManager Instance()
    {
        if (mInstance == null)
            mInstance = new PlayerInfoManager();
        return mInstance;
    }

    #endregion

    #region 成就相关数据

    /// <summary>
    /// Adds the whole seconds since the last call and persists the total. The difference is
    /// truncated: with mLastTime 100.4 and Time.time 160.9, it adds 60 and stores 160.9, so the 0.5
    /// is dropped.
    /// </summary>
    public virtual void UpdateTotalTime()
    {
        mTotalTime += (uint) (Time.time - mLastTime);
        mLastTime = Time.time;
        PlayerSettingsManager.Instance().SetUInt("TOTAL_TIME", mTotalTime);
    }

    public virtual uint GetTotalTime()
    {
        return mTotalTime;
    }

    /// <summary>
    /// Returns the live array, not a copy, so callers that change it change the counters.
    /// </summary>
    public virtual uint[] GetItemUseCount()
    {
        return mItemUseCount;
    }

    /// <summary>
    /// Packs the four buy counters into bytes in the same order as mItemUseCount. Values above 255
    /// saturate, so 300 becomes 255.
    /// </summary>
    public virtual byte[] GetBuyPropCount()
    {
        var result = new byte[4];
        result[0] = mAccBuyCount <= 255 ? (byte) mAccBuyCount : (byte) 255;
        result[1] = mAttackBuyCount <= 255 ? (byte) mAttackBuyCount : (byte) 255;
        result[2] = mShadowBuyCount <= 255 ? (byte) mShadowBuyCount : (byte) 255;
        result[3] = mShieldBuyCount <= 255 ? (byte) mShieldBuyCount : (byte) 255;
        return result;
    }

    public virtual uint GetChestCount()
    {
        return (uint) mChestCount;
    }

    /// <summary>
    /// Adding to an empty count with a negative value, or adding to a count of exactly MAX_PROP
    /// (99) with a positive value, is ignored. For example, 3 with -1 gives 2, and the new count is
    /// persisted and saved at once.
    /// </summary>
    public virtual void ChestAddition(int add)
    {
        if (mChestCount == 0 && 0 > add)
            return;
        if (MAX_PROP == mChestCount && 0 < add)
            return;

        mChestCount += add;

        PlayerSettingsManager.Instance().SetInt("ChestCount", mChestCount);
        PlayerSettingsManager.Instance().Save();

        // Only gains feed the chest-pick achievement. Spending chests does not count.
        if (add > 0)
            AchievementCollector.Instance().IncAndSyncAchieveData(EAchvDataType.DT_ChestPick, (uint) add);

        // Chest changes use the same callback as props, with id 5, so listeners tell chests apart
        // from props 1–4 by that id.
        BeginNotify();
        for (var index = 0; index < mNotifyList.Count; index++)
            mNotifyList[index].OnChangeProperty(5, mChestCount);
        EndNotify();
    }

    /// <summary>
    /// Increments first, then persists, so the stored value already counts the current entry. This
    /// method does not call Save.
    /// </summary>
    public virtual void UpdateEnterTimeCount()
    {
        PlayerSettingsManager.Instance().SetInt("EnterTimeCount", ++mEnterTimeCount);
    }

    #endregion

    #region 礼包 - 新年礼包

    public virtual bool IsShowSB()
    {
        return mRemindSB;
    }

    /// <summary>
    /// Does nothing during the first session or once the spring bag has been bought. Otherwise it
    /// opens the page and records that the reminder was shown for IsShowSB.
    /// </summary>
    public virtual void ShowSBInGarage()
    {
        if (GetIsFirstInGame() || !IsSpringBag())
            return;
        ShowSB();
        mRemindSB = true;
    }

    public virtual void ShowSBInGarage(int tag)
    {
        if (GetIsFirstInGame() || !IsSpringBag())
            return;
        ShowSB(tag);
        mRemindSB = true;
    }

    /// <summary>
    /// Unlike the other page openers, this one does not check whether the page is already visible
    /// before ShowModal.
    /// </summary>
    public virtual void ShowSB()
    {
        var uiNewYearGiftBag = (UipNewYearGiftBag)Singleton<UiManager>.Instance().GetUiPage(typeof(UipNewYearGiftBag));
        if ((bool)uiNewYearGiftBag)
        {
            uiNewYearGiftBag.RefreshMask();
            ((UiDialogValteLin)uiNewYearGiftBag).ShowModal();
        }
    }

    public virtual void ShowSB(int tag)
    {
        var uiNewYearGiftBag = (UipNewYearGiftBag)Singleton<UiManager>.Instance().GetUiPage(typeof(UipNewYearGiftBag));
        if ((bool)uiNewYearGiftBag)
        {
            // The tag is set before RefreshMask and ShowModal so the page opens on the chosen
            // section.
            uiNewYearGiftBag.SetPageTag(tag);
            uiNewYearGiftBag.RefreshMask();
            ((UiDialogValteLin)uiNewYearGiftBag).ShowModal();
        }
    }

    /// <summary>
    /// Saturates at 255 for the byte return, so 300 entries read as 255.
    /// </summary>
    public virtual byte GetEnterGameTimeCount()
    {
        return mEnterTimeCount <= 255 ? (byte) mEnterTimeCount : (byte) 255;
    }

    public virtual void SetSelectedFeet(int feetId)
    {
        mSelectedFeetId = feetId;
    }

    public virtual int GetSelectedFeet()
    {
        return mSelectedFeetId;
    }

    /// <summary>
    /// Returns true when a gift is no longer available, the inverse of its availability check.
    /// Unknown ids return false.
    /// </summary>
    public virtual bool IsBuyGift(EGiftID id)
    {
        switch (id)
        {
            case EGiftID.EGID_GiftLucky:
                return !IsLuckyBag();
            case EGiftID.EGID_GiftHighCar:
                return !IsHighCarBag2();
            case EGiftID.EGID_NewYearGiftBag:
                return !IsSpringBag();
            case EGiftID.EGID_BuyNewCar:
                return !IsHighCarBag();
            case EGiftID.EGID_ItemBag:
                return !IsItemBag();
            case EGiftID.EGID_GiftRole:
                return !IsRoleBag();
            case EGiftID.EGID_SuperGift:
                return !canBuySuperGift();
            case EGiftID.EGID_RoleQiang:
                return !canBuyRoleQiangGift();
            case EGiftID.EGID_RoleLittleBear:
                return !canBuyRoleLittleBearGift();
            default:
                return false;
        }
    }

    public virtual bool IsSpringBag()
    {
        return mSpringBag == 226598;
    }

    /// <summary>
    /// Shared purchase pattern for the gift bags: grant props (each PropAddition persists, saves
    /// and notifies), show a toast, set the bag field to 0 and store it, then refresh the home gift
    /// list only if that page is visible, and refresh UnlockGift activity state.
    /// </summary>
    public virtual void PurchaseSpringBag()
    {
        PropAddition(1, 5);
        PropAddition(2, 5);
        PropAddition(3, 5);
        PropAddition(4, 5);

        SystemCaller.Instance()
            .CreateToast(GameMessageManager.Instance().GetString(1007));

        mSpringBag = 0;
        PlayerSettingsManager.Instance().SetInt("Spring_Bag", mSpringBag);

        var home = (UipHome)Singleton<UiManager>.Instance().GetUiPage(typeof(UipHome));
        if ((bool)home) if (((UiPage)home).IsVisible()) home.ReFlashGiftList();
        ActivityManager.Instance().RefreshStateByType(EActivityType.UnlockGift);
    }

    public virtual bool IsItemBag()
    {
        return mItemBag == 121546;
    }

    public virtual void PurchaseItemBag()
    {
        PropAddition(1, 25);
        PropAddition(2, 25);
        PropAddition(3, 25);
        PropAddition(4, 25);

        SystemCaller.Instance()
            .CreateToast(GameMessageManager.Instance().GetString(1008));

        mItemBag = 0;
        PlayerSettingsManager.Instance().SetInt("Item_Bag", mItemBag);

        var home = (UipHome)Singleton<UiManager>.Instance().GetUiPage(typeof(UipHome));
        if ((bool)home) if (((UiPage)home).IsVisible()) home.ReFlashGiftList();
        ActivityManager.Instance().RefreshStateByType(EActivityType.UnlockGift);
    }

    public virtual bool IsRemindItemBag()
    {
        return mRemindItemBag;
    }

    /// <summary>
    /// Opens the item bag page if it is not visible and clears the reminder flag. It always returns
    /// true, which lets the callers' &amp;&amp; chains stop their buy flow once the reminder has
    /// been shown.
    /// </summary>
    public virtual bool RemindItemBag()
    {
        var uiItemBag = (UipItemBag)Singleton<UiManager>.Instance().GetUiPage(typeof(UipItemBag));
        if ((bool)uiItemBag)
            if (!((UiPage)uiItemBag).IsVisible())
                ((UiDialogValteLin)uiItemBag).ShowModal();
        mRemindItemBag = false;
        return true;
    }

    /// <summary>
    /// Available only while car 12003 is not owned and the bag field still has its initial value.
    /// </summary>
    public virtual bool IsHighCarBag2()
    {
        return !GarageManager.Instance().IsBuyCar(12003) && mHighCar2 == 151548;
    }

    /// <summary>
    /// Adds the check that car 12002 is not owned. IsHighCarBag alone looks only at the stored
    /// field.
    /// </summary>
    public virtual bool IsShowHighCarBag()
    {
        return !GarageManager.Instance().IsBuyCar(12002) && IsHighCarBag();
    }

    public virtual bool IsHighCarBag()
    {
        return mHighCar == 159753;
    }

    /// <summary>
    /// Grants car 12002 and 10 of each prop, matching the ownership check in IsShowHighCarBag.
    /// </summary>
    public virtual void PurchaseBuyNewCar()
    {
        GarageManager.Instance().AddBuyCar(12002);
        PropAddition(1, 10);
        PropAddition(2, 10);
        PropAddition(3, 10);
        PropAddition(4, 10);

        mHighCar = 0;
        PlayerSettingsManager.Instance().SetInt("HighCar_Bag", mHighCar);

        SystemCaller.Instance()
            .CreateToast(GameMessageManager.Instance().GetString(1009));

        var home = (UipHome)Singleton<UiManager>.Instance().GetUiPage(typeof(UipHome));
        if ((bool)home) if (((UiPage)home).IsVisible()) home.ReFlashGiftList();
        ActivityManager.Instance().RefreshStateByType(EActivityType.UnlockGift);
    }

    /// <summary>
    /// Grants car 12003, which also makes IsHighCarBag2 false regardless of the stored field.
    /// </summary>
    public virtual void PurchaseHighCar()
    {
        GarageManager.Instance().AddBuyCar(12003);
        PropAddition(1, 20);
        PropAddition(2, 20);
        PropAddition(3, 20);
        PropAddition(4, 20);

        mHighCar2 = 0;
        PlayerSettingsManager.Instance().SetInt("HighCar2_Bag", mHighCar2);

        SystemCaller.Instance()
            .CreateToast(GameMessageManager.Instance().GetString(10001));

        var home = (UipHome)Singleton<UiManager>.Instance().GetUiPage(typeof(UipHome));
        if ((bool)home) if (((UiPage)home).IsVisible()) home.ReFlashGiftList();
        ActivityManager.Instance().RefreshStateByType(EActivityType.UnlockGift);
    }

    /// <summary>
    /// Available while character 2 is not owned and the field is untouched, so unlocking the
    /// character another way also hides this bag.
    /// </summary>
    public virtual bool IsRoleBag()
    {
        return !CharacterManager.Instance().IsOwnedCharacter(2) && 179364 == mGiftRole;
    }

    /// <summary>
    /// Grants only the character, with no props.
    /// </summary>
    public virtual void PurchaseRoleGift()
    {
        CharacterManager.Instance().UnlockCharacter(2);

        mGiftRole = 0;
        PlayerSettingsManager.Instance().SetInt("Role_Bag", mGiftRole);

        SystemCaller.Instance()
            .CreateToast(GameMessageManager.Instance().GetString(10005));

        var home = (UipHome)Singleton<UiManager>.Instance().GetUiPage(typeof(UipHome));
        if ((bool)home)
            if (((UiPage)home).IsVisible())
                home.ReFlashGiftList();
        ActivityManager.Instance().RefreshStateByType(EActivityType.UnlockGift);
    }

    public virtual bool IsLuckyBag()
    {
        return mLuckyBag == 169364;
    }

    public virtual void PurchaseLuckyGift()
    {
        PropAddition(1, 5);
        PropAddition(2, 5);
        PropAddition(3, 5);
        PropAddition(4, 5);

        mLuckyBag = 0;
        PlayerSettingsManager.Instance().SetInt("Lucky_Bag", mLuckyBag);

        SystemCaller.Instance()
            .CreateToast(GameMessageManager.Instance().GetString(10023));

        var home = (UipHome)Singleton<UiManager>.Instance().GetUiPage(typeof(UipHome));
        if ((bool)home) if (((UiPage)home).IsVisible()) home.ReFlashGiftList();
        ActivityManager.Instance().RefreshStateByType(EActivityType.UnlockGift);
    }

    //超值礼包
    public virtual bool canBuySuperGift()
    {
        return 130130 == mSuperGift;
    }

    /// <summary>
    /// The car is added only if not already owned. Pet 5 is unlocked on every call.
    /// </summary>
    public virtual void PurchaseSuperGift()
    {
        PropAddition(1, 15);
        PropAddition(2, 15);
        PropAddition(3, 15);
        PropAddition(4, 15);
        if (!GarageManager.Instance().IsBuyCar(12004))
            GarageManager.Instance().AddBuyCar(12004);
        PetManager.Instance().UnlockPet(5u);
        mSuperGift = 0;
        PlayerSettingsManager.Instance().SetInt("Super_Gift", mSuperGift);

        SystemCaller.Instance()
            .CreateToast(GameMessageManager.Instance().GetString(10038));

        var home = (UipHome)Singleton<UiManager>.Instance().GetUiPage(typeof(UipHome));
        if ((bool)home) if (((UiPage)home).IsVisible()) home.ReFlashGiftList();
        ActivityManager.Instance().RefreshStateByType(EActivityType.UnlockGift);
    }

    //仅售强的礼包
    public virtual bool canBuyRoleQiangGift()
    {
        // Same rule as the other role bags, here for character 8.
        return !CharacterManager.Instance().IsOwnedCharacter(8) && 186186 == mRoleQiangGift;
    }

    public virtual void PurchaseRoleQiangGift()
    {
        PropAddition(1, 10);
        PropAddition(2, 10);
        PropAddition(3, 10);
        PropAddition(4, 10);
        CharacterManager.Instance().UnlockCharacter(8);
        mRoleQiangGift = 0;
        PlayerSettingsManager.Instance().SetInt("Role_Qiang_Gift", mRoleQiangGift);

        SystemCaller.Instance()
            .CreateToast(GameMessageManager.Instance().GetString(10039));

        var home = (UipHome)Singleton<UiManager>.Instance().GetUiPage(typeof(UipHome));
        if ((bool)home) if (((UiPage)home).IsVisible()) home.ReFlashGiftList();
        ActivityManager.Instance().RefreshStateByType(EActivityType.UnlockGift);
    }

    //限量萌萌角色包
    public virtual bool canBuyRoleLittleBearGift()
    {
        // Same rule for character 3.
        return !CharacterManager.Instance().IsOwnedCharacter(3) && 139139 == mRoleLittleBearGift;
    }

    public virtual void PurchaseRoleLittleBearGift()
    {
        PropAddition(1, 5);
        PropAddition(2, 5);
        PropAddition(3, 5);
        PropAddition(4, 5);
        CharacterManager.Instance().UnlockCharacter(3);

        mRoleLittleBearGift = 0;
        PlayerSettingsManager.Instance().SetInt("Role_Little_Bear_Gift", mRoleLittleBearGift);

        SystemCaller.Instance()
            .CreateToast(GameMessageManager.Instance().GetString(10040));

        var home = (UipHome)Singleton<UiManager>.Instance().GetUiPage(typeof(UipHome));
        if ((bool)home) if (((UiPage)home).IsVisible()) home.ReFlashGiftList();
        ActivityManager.Instance().RefreshStateByType(EActivityType.UnlockGift);
    }

    /// <summary>
    /// The Show*Page methods open their dialog only when the page exists and is not already
    /// visible, so repeated calls do not stack dialogs.
    /// </summary>
    public virtual void ShowSuperGiftPage()
    {
        var gift = (UipSuperGiftBag)Singleton<UiManager>.Instance().GetUiPage(typeof(UipSuperGiftBag));
        if ((bool)gift)
            if (!((UiPage)gift).IsVisible())
                ((UiDialogValteLin)gift).ShowModal();
    }

    public virtual void ShowRoleQiangGiftPage()
    {
        var gift = (UipRoleQiangGiftBag)Singleton<UiManager>.Instance().GetUiPage(typeof(UipRoleQiangGiftBag));
        if ((bool)gift) 
                if (!((UiPage)gift).IsVisible())
                ((UiDialogValteLin)gift).ShowModal();
    }

    public virtual void ShowRoleLittleBearGiftPage()
    {
        var gift = (UipRoleLittleBearGiftBag)Singleton<UiManager>.Instance().GetUiPage(typeof(UipRoleLittleBearGiftBag));
        if ((bool)gift)
            if (!((UiPage)gift).IsVisible())
                ((UiDialogValteLin)gift).ShowModal();
    }

    public virtual void ShowGiftRoleBagPage()
    {
        var gift = (UipGiftRole)Singleton<UiManager>.Instance().GetUiPage(typeof(UipGiftRole));
        if ((bool)gift)
            if (!((UiPage)gift).IsVisible())
                ((UiDialogValteLin)gift).ShowModal();
    }

    public virtual void ShowGiftLuckyBagPage()
    {
        var gift = (UipGiftLucky)Singleton<UiManager>.Instance().GetUiPage(typeof(UipGiftLucky));
        if ((bool)gift)
            if (!((UiPage)gift).IsVisible())
                ((UiDialogValteLin)gift).ShowModal();
    }

    public virtual bool IsRemindCar()
    {
        return mRemindCar;
    }

    public virtual void ShowCarPage()
    {
        var carBag = (UipBuyNewCar)Singleton<UiManager>.Instance().GetUiPage(typeof(UipBuyNewCar));
        if ((bool)carBag)
            if (!((UiPage)carBag).IsVisible())
                ((UiDialogValteLin)carBag).ShowModal();
    }

    public virtual void ShowHighCarPage()
    {
        var highCarBag = (UipGiftHighCar)Singleton<UiManager>.Instance().GetUiPage(typeof(UipGiftHighCar));
        if ((bool)highCarBag)
            if (!((UiPage)highCarBag).IsVisible())
                ((UiDialogValteLin)highCarBag).ShowModal();
    }

    /// <summary>
    /// The tag is applied only when the page is about to open. If it is already visible, the tag is
    /// left unchanged.
    /// </summary>
    public virtual void ShowHighCarPage(int tag)
    {
        var highCarBag = (UipGiftHighCar)Singleton<UiManager>.Instance().GetUiPage(typeof(UipGiftHighCar));
        if ((bool)highCarBag)
            if (!((UiPage)highCarBag).IsVisible())
            {
                highCarBag.SetPageTag(tag);
                ((UiDialogValteLin)highCarBag).ShowModal();
            }
    }

    public virtual void ShowItemBagPage()
    {
        var itemBag = (UipItemBag)Singleton<UiManager>.Instance().GetUiPage(typeof(UipItemBag));
        if ((bool)itemBag)
            if (!((UiPage)itemBag).IsVisible())
                ((UiDialogValteLin)itemBag).ShowModal();
    }

    public virtual void ShowItemBagPage(int tag)
    {
        var itemBag = (UipItemBag)Singleton<UiManager>.Instance().GetUiPage(typeof(UipItemBag));
        if ((bool)itemBag)
            if (!((UiPage)itemBag).IsVisible())
            {
                itemBag.SetPageTag(tag);
                ((UiDialogValteLin)itemBag).ShowModal();
            }
    }

    public virtual bool IsConfirm()
    {
        return mOrderBagConfirm;
    }

    public virtual void ResetConfirmState()
    {
        mOrderBagConfirm = true;
    }

    /// <summary>
    /// The Order methods record the confirm flag before placing the order, so anything that reads
    /// IsConfirm during the order sees the new value. Each bag has its own order id.
    /// </summary>
    public virtual void OrderCarBag(bool confirm)
    {
        mOrderBagConfirm = confirm;
        PurchaseManager.Instance().OrderItem(20003);
    }

    public virtual void OrderHighCarBag(bool confirm)
    {
        mOrderBagConfirm = confirm;
        PurchaseManager.Instance().OrderItem(20004);
    }

    public virtual void OrderRoleBag(bool confirm)
    {
        mOrderBagConfirm = confirm;
        PurchaseManager.Instance().OrderItem(20005);
    }

    public virtual void OrderLuckyBag(bool confirm)
    {
        mOrderBagConfirm = confirm;
        PurchaseManager.Instance().OrderItem(20006);
    }

    public virtual void OrderSuperGiftBag(bool confirm)
    {
        mOrderBagConfirm = confirm;
        PurchaseManager.Instance().OrderItem(20007);
    }

    public virtual void OrderRoleQiangGiftBag(bool confirm)
    {
        mOrderBagConfirm = confirm;
        PurchaseManager.Instance().OrderItem(20008);
    }

    public virtual void OrderRoleLittleBearGiftBag(bool confirm)
    {
        mOrderBagConfirm = confirm;
        PurchaseManager.Instance().OrderItem(20009);
    }

    /// <summary>
    /// Clears the car reminder even if the page could not be opened.
    /// </summary>
    public virtual void RemindCar()
    {
        ShowCarPage();
        mRemindCar = false;
    }

    #endregion

    #region 礼包 - 新手礼包

    public virtual bool IsNewBee()
    {
        return mNewBee == 217683;
    }

    public virtual void PurchaseNewbee()
    {
    }

    #endregion

    #region 属性更新通知

    /// <summary>
    /// Duplicates are ignored, so a listener registered twice is still called once per change.
    /// </summary>
    public virtual void RegisterNotify(IPropertyUpdate notify)
    {
        if (!mNotifyList.Contains(notify))
            mNotifyList.Add(notify);
    }

    /// <summary>
    /// Outside a notification loop the listener is removed at once. During a loop it is queued once
    /// in mPendingDelList, so the index-based loop does not skip or overrun entries.
    /// </summary>
    public virtual void UnRegisterNotify(IPropertyUpdate notify)
    {
        if (!mLockNotify)
        {
            if (mNotifyList.Contains(notify))
                mNotifyList.Remove(notify);
        }
        else if (!mPendingDelList.Contains(notify))
        {
            mPendingDelList.Add(notify);
        }
    }

    void BeginNotify()
    {
        mLockNotify = true;
    }

    /// <summary>
    /// Unlocks first, then drains the pending removals. Clearing the list keeps a later loop from
    /// removing a listener that registered again.
    /// </summary>
    void EndNotify()
    {
        mLockNotify = false;
        if (mPendingDelList.Count <= 0) return;

        for (var index = 0; index < mPendingDelList.Count; index++)
            if (mNotifyList.Contains(mPendingDelList[index]))
                mNotifyList.Remove(mPendingDelList[index]);
        mPendingDelList.Clear();
    }

    #endregion

    #region 玩家信息

    public virtual void SetSelectedPage(int pageId)
    {
        mSelectedPage = pageId;
    }

    public virtual int GetSelectedPage()
    {
        return mSelectedPage;
    }

    /// <summary>
    /// With doSave false only the in-memory flag changes, and a restart restores the stored value.
    /// </summary>
    public virtual void SetIsFirstInGame(bool isFirstInGame, bool doSave)
    {
        mIsFirstInGame = isFirstInGame;
        if (!doSave) return;
        PlayerSettingsManager.Instance().SetBoolean("PlayerInfoManager_IsFirstInGame", isFirstInGame);
        Save();
    }

    public virtual bool GetIsFirstInGame()
    {
        return mIsFirstInGame;
    }

    /// <summary>
    /// Grants 250000 money and 5 of each prop, then stores and saves the flag that
    /// IsPresentInitGift reports.
    /// </summary>
    public virtual void PresentInitGift()
    {
        WalletManager.Instance().MoneyAddition(250000);
        PropAddition(1, 5);
        PropAddition(2, 5);
        PropAddition(3, 5);
        PropAddition(4, 5);
        mIsPresentInitGift = true;
        PlayerSettingsManager.Instance().SetBoolean("PlayerInfoManager_IsPresentInitGift", mIsPresentInitGift);
        Save();
    }

    public virtual bool IsPresentInitGift()
    {
        return mIsPresentInitGift;
    }

    /// <summary>
    /// Unknown ids and empty stored strings read as 0. Other values are parsed with
    /// Convert.ToInt32.
    /// </summary>
    public virtual int GetPropCount(int propId)
    {
        if (!mPropDict.ContainsKey(propId.ToString())) return 0;

        return mPropDict != null && !string.IsNullOrEmpty(mPropDict[propId.ToString()])
            ? Convert.ToInt32(mPropDict[propId.ToString()])
            : 0;
    }

    /// <summary>
    /// Negative num means props are used, positive means gained. The new count is clamped to
    /// 0..MAX_PROP, stored as a string, persisted with the whole map and saved, and then every
    /// listener gets the id and the final count. It always returns true.
    /// </summary>
    public virtual bool PropAddition(int propId, int num)
    {
        if (num < 0)
        {
            // The free-prop chance is the character skill ratio plus the pet skill ratio, scaled
            // by one million for HitTarget. A total of 0.05 passes 50000. On a hit, num becomes 0,
            // so the count does not drop.
            var ratio = (float) 0;
            ratio += CharacterManager.Instance().GetCurCharacterSkillRatio(ESkillType.ST_FreeProp);
            ratio += PetManager.Instance().GetCurPetSkillRatio(ESkillType.ST_FreeProp);
            num = !ChanceEx.HitTarget((int) (ratio*1000000)) ? num : 0;

            // The use counter goes up for ids 1–4 even when the free-prop roll zeroed num, so
            // achievements count every use.
            switch (propId)
            {
                case 1:
                    mItemUseCount[0]++;
                    PlayerSettingsManager.Instance().SetUInt(
                        ITEM_USE_COUNT.ComposeString(EPropertyType.PropAcc),
                        mItemUseCount[0]);
                    break;
                case 2:
                    mItemUseCount[1]++;
                    PlayerSettingsManager.Instance().SetUInt(
                        ITEM_USE_COUNT.ComposeString(EPropertyType.PropAttack),
                        mItemUseCount[1]);
                    break;
                case 3:
                    mItemUseCount[2]++;
                    PlayerSettingsManager.Instance().SetUInt(
                        ITEM_USE_COUNT.ComposeString(EPropertyType.PropShadow),
                        mItemUseCount[2]);
                    break;
                case 4:
                    mItemUseCount[3]++;
                    PlayerSettingsManager.Instance().SetUInt(
                        ITEM_USE_COUNT.ComposeString(EPropertyType.PropShield),
                        mItemUseCount[3]);
                    break;
            }
        }

        // Example: 95 + 10 = 105 is clamped to 99, and 2 + (-5) = -3 is clamped to 0.
        var preCount = GetPropCount(propId);
        var result = preCount + num;

        if (0 > result)
            result = 0;
        if (MAX_PROP < result)
            result = MAX_PROP;

        result = result <= 0 ? 0 : result;

        // Ids outside the seeded enum values get a new entry here instead of failing.
        if (mPropDict.ContainsKey(propId.ToString()))
            mPropDict[propId.ToString()] = result.ToString();
        else
            mPropDict.Add(propId.ToString(), result.ToString());

        PlayerSettingsManager.Instance().SetDictionary("PlayerInfoManager_User_Prop_Count", mPropDict);

        Save();

        BeginNotify();
        for (var index = 0; index < mNotifyList.Count; index++)
            mNotifyList[index].OnChangeProperty(propId, result);
        EndNotify();

        return true;
    }

    public virtual void SetAutoBuyProp(int propType)
    {
        mAutoBuyProp = propType;
    }

    /// <summary>
    /// Ids 1–4 map to message strings 1011–1014. Any other id gives an empty string, which then
    /// shows up as a blank name in toasts.
    /// </summary>
    public virtual string GetPropName(int propId)
    {
        switch (propId)
        {
            case 1:
                return GameMessageManager.Instance().GetString(1011); 
            case 2:
                return GameMessageManager.Instance().GetString(1012); 
            case 3:
                return GameMessageManager.Instance().GetString(1013); 
            case 4:
                return GameMessageManager.Instance().GetString(1014); 
            default:
                return string.Empty;
        }
    }

    public virtual bool GetIsOnceBuyItem()
    {
        return mIsOnceBuyItem;
    }

    /// <summary>
    /// Bumps and persists the per-type buy counter for ids 1–4 only, marks the first purchase ever
    /// once, and reports task progress under both the prop id and id 6. It then adds props with a
    /// positive num, so the free-prop roll and use counters are skipped.
    /// </summary>
    public virtual bool BuyItem(int propId, int num)
    {
        switch (propId)
        {
            case 1:
                PlayerSettingsManager.Instance().SetUInt(EPropertyType.PropAcc.ToString(), ++mAccBuyCount);
                break;
            case 2:
                PlayerSettingsManager.Instance().SetUInt(EPropertyType.PropAttack.ToString(), ++mAttackBuyCount);
                break;
            case 3:
                PlayerSettingsManager.Instance().SetUInt(EPropertyType.PropShadow.ToString(), ++mShadowBuyCount);
                break;
            case 4:
                PlayerSettingsManager.Instance().SetUInt(EPropertyType.PropShield.ToString(), ++mShieldBuyCount);
                break;
        }

        if (!mIsOnceBuyItem)
        {
            mIsOnceBuyItem = true;
            PlayerSettingsManager.Instance().SetBoolean("PlayerInfoManager_IsOnceBuyItem", mIsOnceBuyItem);
            Save();
        }

        TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Item_Buy, propId, (uint) num);
        TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Item_Buy, 6, (uint) num);

        return PropAddition(propId, num);
    }

    /// <summary>
    /// Completes a real-money purchase begun in GotoPurchaseInGame. It needs mAutoBuyProp set
    /// beforehand, charges 20 gems, gives 10 props, clears the pending ids and resumes play.
    /// </summary>
    public virtual bool InGamePurchaseResult()
    {
        if (mAutoBuyProp == 0)
            return false;

        var prop = GetPropName(mAutoBuyProp);
        WalletManager.Instance().GemAddition(-20);
        BuyItem(mAutoBuyProp, 10);
        mAutoBuyProp = 0;

        var toast = GameMessageManager.Instance().GetString(1015).ComposeString(10, prop);
        SystemCaller.Instance().CreateToast(toast, 3);

        SetToBuyItem(0);
        Singleton<PauseManager>.Instance().Resume();
        return false;
    }

    public virtual void OrderItemBag(bool confirm)
    {
        mOrderBagConfirm = confirm;
        PurchaseManager.Instance().OrderItem(20002);
    }

    /// <summary>
    /// Gem flow for buying 10 props for 20 gems. It pauses only when a game mode is active and
    /// going back is allowed, then records the prop in mToBuyItem for the OK callback.
    /// </summary>
    public virtual void PopBuyPropInGame(int propType)
    {
        if (propType == 0)
            return;

        if (Singleton<GameCtrlManager>.Instance().GetCurMode() != EGameCtrlMode.NotPlaying &&
            Singleton<GameCtrlManager>.Instance().IsCanBack())
            Singleton<PauseManager>.Instance().Pause();

        SetToBuyItem(propType);

        // The item bag is offered instead when its reminder is still pending, the bag is unbought
        // and the player has bought props before. RemindItemBag returns true, so the flow ends
        // there.
        if (Instance().IsRemindItemBag() && Instance().IsItemBag() && Instance().GetIsOnceBuyItem() &&
            Instance().RemindItemBag())
            return;

        var payNum = 20;
        var prop = Instance().GetPropName(propType);
        var ex = string.Empty;
        var exString = string.Empty;
        var dialog = new CallSysDialog();
        dialog.mObject = propType;
        var isTwiceConfirm = false;
        var uiBuyItems = (UipBuyItems)Singleton<UiManager>.Instance().GetUiPage(typeof(UipBuyItems));
        // 10 is the batch size and 99 equals MAX_PROP. With 90 owned, 90 + 10 = 100 > 99, so the
        // purchase is refused and play resumes.
        if (Instance().GetPropCount(propType) + 10 > 99)
        {
            SystemCaller.Instance()
                .CreateToast("您已经拥有太多【" + prop + "】道具，无法继续购买，请购买其他道具", 2, 3000);
            Singleton<PauseManager>.Instance().Resume();
            return;
        }
        // With at least 20 gems, the confirm dialog is shown and OK runs GotoBuyPropInGame.
        // Otherwise the flow buys gems, either directly or behind a second confirmation.
        if (WalletManager.Instance().GetCurrentGem() >= payNum)
        {
            dialog.mTitle = GameMessageManager.Instance().GetString(1089);
            dialog.mText = GameMessageManager.Instance().GetString(1148).ComposeString(10, prop, payNum,
                WalletManager.Instance().GetCurrentGem(), ex);

            dialog.mOKText = GameMessageManager.Instance().GetString(1091);
            dialog.mCancelText = GameMessageManager.Instance().GetString(1066);
            dialog.mOKCallBack = GotoBuyPropInGame;
            dialog.mCancelCallBack = OnPauseGameCancelBuyInGame;
            if ((bool)uiBuyItems) if (!((UiPage)uiBuyItems).IsVisible()) uiBuyItems.CreateWindow(dialog, isTwiceConfirm, 0);
        }
        else
        {
            if (!WalletManager.Instance().GetIsTwiceConfirm())
            {
                // Without twice-confirm, it goes straight to the real-money order, passing the
                // prop id that GotoPurchaseInGame stores for InGamePurchaseResult.
                GotoPurchaseInGame(propType);
            }
            else
            {
                // The second dialog needs IAP unit 10002 for its extra text. If it is missing, the
                // flow resumes the game and returns.
                var iapUnit = PurchaseManager.Instance().GetIAPUnit(10002);
                if (iapUnit == null)
                {
                    Singleton<PauseManager>.Instance().Resume();
                    return;
                }
                dialog.mTitle = GameMessageManager.Instance().GetString(1149);
                dialog.mText = GameMessageManager.Instance().GetString(1150)
                    .ComposeString(payNum, exString);
                dialog.mOKText = GameMessageManager.Instance().GetString(1115);
                dialog.mCancelText = GameMessageManager.Instance().GetString(1066);
                dialog.mExText = GameMessageManager.Instance().GetString(1147)
                    .ComposeString(iapUnit.mValue, iapUnit.mDesc);
                dialog.mExOperatorType = EIAPAction.PurchaseGem_Meal_B;
                dialog.mOKCallBack = GotoPurchaseInGame;
                dialog.mCancelCallBack = OnPauseGameCancelBuyInGame;
                isTwiceConfirm = true;
                if ((bool)uiBuyItems)
                    if (!((UiPage)uiBuyItems).IsVisible())
                        uiBuyItems.CreateWindow(dialog, isTwiceConfirm, 0);
            }
        }
    }

    /// <summary>
    /// Gold flow for buying 10 props. It returns true when the purchase is done or refused for too
    /// many props. It returns false when the id is invalid, the item bag reminder took over, or
    /// gold is short, in which case TryExchangeGold is offered.
    /// </summary>
    public virtual bool PopBuyProp(int propType)
    {
        if (propType == 0)
            return false;

        if (Singleton<GameCtrlManager>.Instance().GetCurMode() != EGameCtrlMode.NotPlaying &&
            Singleton<GameCtrlManager>.Instance().IsCanBack())
            Singleton<PauseManager>.Instance().Pause();

        SetToBuyItem(propType);

        if (Instance().IsRemindItemBag() && Instance().IsItemBag() && Instance().GetIsOnceBuyItem() &&
            Instance().RemindItemBag())
            return false;

        var unitPrice = 0;
        var prop = Instance().GetPropName(propType);
        var ex = string.Empty;
        var exString = string.Empty;

        switch (propType)
        {
            case 1:
                unitPrice = 20000;
                break;
            case 2:
                unitPrice = 20000;
                break;
            case 3:
                unitPrice = 20000;
                break;
            case 4:
                unitPrice = 20000;
                break;
            default:
                return false;
        }

        // Price for 10 props is 20000 × 10 = 200000. When CanFristPurchase is false it is 0.8 of
        // that, 160000, rounded. When it is true the full 200000 applies and the two extra message
        // strings are loaded.
        var payNum = 0;
        if (!WalletManager.Instance().CanFristPurchase())
        {
            payNum = Mathf.RoundToInt(unitPrice*10*0.8f);
        }
        else
        {
            payNum = unitPrice*10;
            ex = GameMessageManager.Instance().GetString(1086);
            exString = GameMessageManager.Instance().GetString(1087);
        }

        var dialog = new CallSysDialog();
        dialog.mObject = propType;
        var uiBuyItems = (UipBuyItems)Singleton<UiManager>.Instance().GetUiPage(typeof(UipBuyItems));
        if (Instance().GetPropCount(propType) + 10 > 99)
        {
            SystemCaller.Instance()
                .CreateToast("您已经拥有太多【" + prop + "】道具，无法继续购买，请购买其他道具", 2, 3000);
            Singleton<PauseManager>.Instance().Resume();
            return true;
        }
        if (WalletManager.Instance().GetCurrMoney() >= payNum)
        {
            GotoBuyProp(propType);
            return true;
        }
        WalletManager.Instance().TryExchangeGold(payNum);
        return false;
    }

    /// <summary>
    /// Uses mToBuyItem rather than obj, so PopBuyPropInGame must have set it. It charges 20 gems,
    /// gives 10 props, resumes play and clears the pending id.
    /// </summary>
    bool GotoBuyPropInGame(object obj)
    {
        var propType = GetToBuyItem();
        var prop = Instance().GetPropName(propType);
        WalletManager.Instance().GemAddition(-20);
        Instance().BuyItem(propType, 10);
        SystemCaller.Instance()
            .CreateToast(GameMessageManager.Instance().GetString(1095).ComposeString(10, prop));
        Singleton<PauseManager>.Instance().Resume();
        SetToBuyItem(0);
        return true;
    }

    /// <summary>
    /// The amount charged comes from PrivilegeManager.CalculatePropPayment and is passed to
    /// MoneyAddition as returned, so its sign and any discount are decided there. Invalid ids
    /// return false before anything is charged.
    /// </summary>
    bool GotoBuyProp(object obj)
    {
        var propType = Convert.ToInt32(obj);
        var unitPrice = 0;
        var item = GetPropName(propType);

        switch (propType)
        {
            case 1:
                unitPrice = 20000;
                break;
            case 2:
                unitPrice = 20000;
                break;
            case 3:
                unitPrice = 20000;
                break;
            case 4:
                unitPrice = 20000;
                break;
            default:
                return false;
        }

        var moneyNum = PrivilegeManager.Instance().CalculatePropPayment(propType, unitPrice, 10);
        WalletManager.Instance().MoneyAddition(moneyNum);
        Instance().BuyItem(propType, 10);
        SystemCaller.Instance()
            .CreateToast(GameMessageManager.Instance().GetString(1095).ComposeString(10, item));
        Singleton<PauseManager>.Instance().Resume();
        SetToBuyItem(0);
        return true;
    }

    /// <summary>
    /// Stores the prop id before ordering gem pack 10002, because InGamePurchaseResult reads
    /// mAutoBuyProp when the order completes.
    /// </summary>
    bool GotoPurchaseInGame(object obj)
    {
        var propType = Convert.ToInt32(obj);
        Instance().SetAutoBuyProp(propType);
        WalletManager.Instance().PurchaseOrderMoney(10002);
        return true;
    }

    /// <summary>
    /// Cancel path for the in-game dialogs. It resumes play and clears the pending prop so a later
    /// OK cannot act on it.
    /// </summary>
    bool OnPauseGameCancelBuyInGame(object obj)
    {
        Singleton<PauseManager>.Instance().Resume();
        SetToBuyItem(0);
        return true;
    }

    bool GotoPurchase(object obj)
    {
        return true;
    }

    bool OnPauseGameCancelBuy(object obj)
    {
        Singleton<PauseManager>.Instance().Resume();
        return true;
    }


    public virtual void SetToBuyItem(int id)
    {
        mToBuyItem = id;
    }

    public virtual int GetToBuyItem()
    {
        return mToBuyItem;
    }

    /// <summary>
    /// Flushes everything written through PlayerSettingsManager so far, not only this class's keys.
    /// </summary>
    void Save()
    {
        PlayerSettingsManager.Instance().Save();
    }

    #endregion
}
