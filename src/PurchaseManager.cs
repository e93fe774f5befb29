/*
 * Loads purchasable IAP code units from an XML table, sends orders to the platform through
 * SystemCaller, and grants rewards when bill results come back. OrderItem queues each order in
 * mListTargetIAPCode, marked ordered only if trading is currently allowed. ProcessBill queues
 * results in mListIAPResult, and Process_BillResult applies them one by one and clears the
 * matching queued code. A successful bill blocks new orders for TRADE_BETWEEN_TIME seconds, after
 * which Update re-issues the first held order. Listeners registered through RegisterNotify hear
 * success or failure, and the running purchase totals are persisted to PlayerSettingsManager on
 * every change.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

[System.Serializable]
public class PurchaseManager
{
    /// <summary>
    /// Loads the code table first, then restores the persisted totals. The key fields used here are
    /// instance field initializers, which run before the constructor body, so they are already set.
    /// </summary>
    public PurchaseManager()
    {
        LoadTable();
        mPurchaseMoney = PlayerSettingsManager.Instance().GetUInt(PURCHASE_COUNT);
        mUnlockAllMap = PlayerSettingsManager.Instance().GetByte(UNLOCK_ALL_MAP, 0);
        mReChargeGoldNum = PlayerSettingsManager.Instance().GetUInt(RECHARGE_GOLD_COUNT);
        mReChargeGemNum = PlayerSettingsManager.Instance().GetUInt(RECHARGE_GEM_COUNT);
    }

    /// <summary>
    /// Builds the single shared instance lazily on the first call, so the XML table is loaded and
    /// the SystemCaller order list is set up at that moment.
    /// </summary>
    static public PurchaseManager Instance()
    {
        if (mInstance == null)
            mInstance = new PurchaseManager();

        return (PurchaseManager)mInstance;
    }
 
    #region Interface of signature

    private readonly string CONFIG_PATH = "config/Purchase/IAPCode_TEL.csv";

    private readonly string CONFIG_PATH_2 = "config/Purchase/IAPCode_TEL_OTHER.csv";
    public virtual void SetSignature(string str) { mPackageSignature = str; }
    public virtual string GetSignature() { return mPackageSignature; }

    //在监听的列表中把指定的code清掉，从而避免在指针错位时出现死循环
    void ClearCode(string code)
    {
        for (int i = 0; i < mListTargetIAPCode.Count; ++i)
        {
            if (mListTargetIAPCode[i].mTargetCode == code && mListTargetIAPCode[i].mOrdered)
            {
                mListTargetIAPCode.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// Sets the ordered flag on the first entry with this code whose flag differs from orderState.
    /// Entries already in that state are passed over, so with two entries for one code only the
    /// mismatched one changes.
    /// </summary>
    void UpdateCodeState(string code, bool orderState)
    {
        for (int i = 0; i < mListTargetIAPCode.Count; ++i)
        {
            if (mListTargetIAPCode[i].mTargetCode == code && mListTargetIAPCode[i].mOrdered != orderState)
            {
                mListTargetIAPCode[i].mOrdered = orderState;
                break;
            }
        }
    }


    /// <summary>
    /// True if any queued entry for this code has been sent to the platform. Process_BillResult
    /// uses it to reject bills for codes that were never ordered.
    /// </summary>
    bool IsOrderedCode(string code)
    {
        for (int i = 0; i < mListTargetIAPCode.Count; ++i)
        {
            if (mListTargetIAPCode[i].mTargetCode == code && mListTargetIAPCode[i].mOrdered)
                return true;
        }

        return false;
    }

    /// <summary>
    /// True when at least one queued order is still held back and not yet sent to the platform.
    /// </summary>
    bool IsVaildCode()
    {
        for (int i = 0; i < mListTargetIAPCode.Count; ++i)
        {
            if (!mListTargetIAPCode[i].mOrdered)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Takes the first held order out of the queue and returns a copy, or null when nothing is
    /// held. OrderItem then re-adds a fresh entry for it, so removing it here keeps the code from
    /// being queued twice.
    /// </summary>
    IAPOrderCode GetNotOrder()
    {
        for (int i = 0; i < mListTargetIAPCode.Count; i++)
        {
            if (!mListTargetIAPCode[i].mOrdered)
            {
                IAPOrderCode tt = new IAPOrderCode(mListTargetIAPCode[i]);
                mListTargetIAPCode.RemoveAt(i);
                return tt;
            }
        }
        return null;
    }

    public virtual uint GetPurchaseCount() { return mPurchaseMoney; }
    
    public virtual byte GetUnlockAllMap() { return mUnlockAllMap; }
   
    /// <summary>
    /// Adds to the lifetime purchase total and saves at once. The int is cast to uint, so a
    /// negative count wraps and in effect subtracts: a total of 10 with a count of -3 gives 7.
    /// </summary>
    public virtual void UpdatePurchaseMoney(int count)
    {
        mPurchaseMoney += (uint)count;
        PlayerSettingsManager.Instance().SetUInt(PURCHASE_COUNT, mPurchaseMoney);
        PlayerSettingsManager.Instance().Save();
    }

    public virtual uint GetTotalReChargeGold() 
    {
        return mReChargeGoldNum; 
    }

    /// <summary>
    /// Same persist-on-every-change pattern as UpdatePurchaseMoney, applied to the recharged coin
    /// total.
    /// </summary>
    public virtual void UpdateReChargeGold(int count)
    {
        mReChargeGoldNum += (uint)count;
        PlayerSettingsManager.Instance().SetUInt(RECHARGE_GOLD_COUNT, mReChargeGoldNum);
        PlayerSettingsManager.Instance().Save();
    }

    public virtual uint GetTotalReChargeGem() { return mReChargeGemNum; }

    /// <summary>
    /// Same persist-on-every-change pattern, applied to the recharged gem total.
    /// </summary>
    public virtual void UpdateReChargeGem(int count)
    {
        mReChargeGemNum += (uint)count;
        PlayerSettingsManager.Instance().SetUInt(RECHARGE_GEM_COUNT, mReChargeGemNum);
        PlayerSettingsManager.Instance().Save();
    }

    //---------------------------------------------------
    public virtual void RegisterNotify(IPurchase notify)
    {
        if (!mNotifyList.Contains(notify))
            mNotifyList.Add(notify);
    }

    /// <summary>
    /// While a notification loop is running, removal is deferred to mPendingDelList and applied in
    /// EndNotify. Removing by index mid-loop would shift the later listeners and skip one.
    /// </summary>
    public virtual void UnRegisterNotify(IPurchase notify)
    {
        if (!mLockNotify)
        {
            if (mNotifyList.Contains(notify))
                mNotifyList.Remove(notify);
        }
        else
        {
            if (!mPendingDelList.Contains(notify))
                mPendingDelList.Add(notify);
        }
    }

    /// <summary>
    /// Resolves the action number to its code first. An unknown action gives an empty key, which
    /// the string overload maps to null.
    /// </summary>
    public virtual IAPCodeUnit GetIAPUnit(int val)
    {
        return GetIAPUnit(GetOrderCode(val));
    }

    public virtual IAPCodeUnit GetIAPUnit(string key)
    {
        return !mDictIAPCode.ContainsKey(key) ? null : mDictIAPCode[key];
    }
    
    /// <summary>
    /// Scans the table and returns the first code whose action equals val, or an empty string when
    /// none matches. Dictionary key order is not defined, so if two codes share an action, which
    /// one is returned is not fixed.
    /// </summary>
    public virtual string GetOrderCode(int val)
    {
        foreach (string key in mDictIAPCode.Keys)
        {           
            if (null != mDictIAPCode[key] && mDictIAPCode[key].mAction == val)
                return key;
        }

        return string.Empty;
    }

    /// <summary>
    /// Returns 0 for a code that is not in the table.
    /// </summary>
    int GetAction(string key)
    {
        return !mDictIAPCode.ContainsKey(key) ? 0 : mDictIAPCode[key].mAction;
    }

    IAPCodeUnit GetIAPCode(string key)
    {
        return !mDictIAPCode.ContainsKey(key) ? null : mDictIAPCode[key];
    }

    /// <summary>
    /// An unknown action yields an empty code, which makes the two-argument overload return without
    /// ordering anything.
    /// </summary>
    public virtual void OrderItem(int val) { OrderItem(GetOrderCode(val), val); return; }

    /// <summary>
    /// Every accepted order is queued. While the cooldown after a successful bill is running
    /// (mCanTrade false), the entry is stored as not ordered and no platform call is made; Update
    /// sends it once the cooldown ends. The purchase dialog is shown modally in every platform
    /// branch unless it is already visible.
    /// </summary>
    public virtual void OrderItem(string code, int val)
    {
        if (string.IsNullOrEmpty(code))
            return;

        IAPCodeUnit iPUnit = GetIAPCode(code);

        if (null == iPUnit)
        {
            DebugLog.Error("Missing Code-" + code);
            return;
        }

        IAPOrderCode orderCode = new IAPOrderCode();
        orderCode.mTargetCode = code;
        orderCode.mOrderType = val;
        orderCode.mOrdered = mCanTrade;
        mListTargetIAPCode.Add(orderCode);
        

        // These platforms are ordered by action number. The last branch passes the code string and
        // its platform code instead.
        if (HotBloodRacing.Instance().mPlatformType == HotBloodRacing.EPLATFORM_TYPE.Lanrilio ||  HotBloodRacing.Instance().mPlatformType == HotBloodRacing.EPLATFORM_TYPE.CyveLia)
        {
            UipPurchase dlgPay = (UipPurchase)Singleton<UiManager>.Instance().GetUiPage(typeof(UipPurchase));
            if (dlgPay != null && !dlgPay.IsVisible())
                 dlgPay.ShowModal();

            if (mCanTrade)
            {
                Debug.Log("ORDER_CyveLia_UNITY-" + iPUnit.mAction);
                SystemCaller.Instance().OrderItem(iPUnit.mAction);
                SPOperator(val);
            }
        }
        else if (HotBloodRacing.EPLATFORM_TYPE.SelfTest == HotBloodRacing.Instance().mPlatformType)
        {
            UipPurchase dlgPay = (UipPurchase)Singleton<UiManager>.Instance().GetUiPage(typeof(UipPurchase));
            if (dlgPay != null && !dlgPay.IsVisible())
                dlgPay.ShowModal();

            if (orderCode.mOrdered)
                ProcessBill(code + "@00000000000000100000");

        }
        else
        {
            UipPurchase dlgPay = (UipPurchase)Singleton<UiManager>.Instance().GetUiPage(typeof(UipPurchase));
            //这个Page到处是Show和Hide 得自己判断一下
            if (dlgPay != null && !dlgPay.IsVisible())
                dlgPay.ShowModal();


            if (mCanTrade)
            {
                SystemCaller.Instance().OrderItem(code, iPUnit.mPlatformCode);
                SPOperator(val);
            }
        }
    }

    /// <summary>
    /// OrderAllQueue 一次把所有dialog中的code全部下单...这只用电信的多次下单弹框....不然就悲剧了
    /// </summary>
    public virtual void OrderAllQueue()
    {
        // Sends every queued code to the platform in one pass, held entries included, without
        // changing their ordered flags. Codes missing from the table are logged and skipped. Only
        // TEL and TEL_TEST do anything here.
        if (HotBloodRacing.Instance().mPlatformType == HotBloodRacing.EPLATFORM_TYPE.TEL ||
            HotBloodRacing.Instance().mPlatformType == HotBloodRacing.EPLATFORM_TYPE.TEL_TEST)
        {
            string key = null;
            for (int i = 0; i < mListTargetIAPCode.Count; i++)
            {
                key = mListTargetIAPCode[i].mTargetCode;
                IAPCodeUnit iapUnit = GetIAPCode(key);

                if (null == iapUnit)
                {
                    DebugLog.Error("Missing Code-" + key);
                    continue;
                }

                if (HotBloodRacing.Instance().mPlatformType == HotBloodRacing.EPLATFORM_TYPE.TEL)
                    SystemCaller.Instance().OrderItem(key, iapUnit.mPlatformCode);
                else if (HotBloodRacing.Instance().mPlatformType == HotBloodRacing.EPLATFORM_TYPE.TEL_TEST)
                    SystemCaller.Instance().OrderItem(key, iapUnit.mPlatformCode);
                SPOperator(iapUnit.mAction);
            }

        }

    }

    /// <summary>
    /// Both branches use the same main text; only the extra text depends on whether WalletManager
    /// reports a first purchase still available. The dialog is set up only when it is not already
    /// visible.
    /// </summary>
    public virtual void ShowPrivilege()
    {
        CallSysDialog data = new CallSysDialog();
        data.mTitle = GameMessageManager.Instance().GetString(1042);
        if (WalletManager.Instance().CanFristPurchase())
        {
            data.mText = GameMessageManager.Instance().GetString(1190);
            data.mExText = GameMessageManager.Instance().GetString(1044);
        }
        else
        {
            data.mText = GameMessageManager.Instance().GetString(1190);
            data.mExText = GameMessageManager.Instance().GetString(1189);
        }
        data.mOKText = GameMessageManager.Instance().GetString(1020);

        UipPrivilege dlgPrivilege =
            (UipPrivilege)Singleton<UiManager>.Instance().GetUiPage(typeof(UipPrivilege));
        //这个Page到处是Show和Hide 得自己判断一下
        if (dlgPrivilege != null && !dlgPrivilege.IsVisible())
            dlgPrivilege.SetupDialog(data);
    }

    /// <summary>
    /// Entry point for a raw bill result string. An invalid pair clears the matching sent entry,
    /// hides the dialog only when no orders remain queued, and notifies failure. A valid pair is
    /// queued in mListIAPResult and the queue is drained at once.
    /// </summary>
    public virtual void ProcessBill(string str)
    {
        if (string.IsNullOrEmpty(str))
            return;

        IAPPair iapPair = new IAPPair(str);
        if (!iapPair.IsVaild())
        {
            this.ClearCode(iapPair.mOrderId);

            UipPurchase dlgPay =
               (UipPurchase)Singleton<UiManager>.Instance().GetUiPage(typeof(UipPurchase));

            if (mListTargetIAPCode.Count == 0 && null != dlgPay && dlgPay.IsVisible())
                dlgPay.Hide();

            NotifyPurchaseFailed();
            return;
        }

        mListIAPResult.Add(iapPair);

        Process_BillResult();
    }

    /// <summary>
    /// Applies the oldest queued result, removes it, then clears its sent entry from the order
    /// queue. The result is removed before the recursive call so that call sees the next one, and
    /// the recursion continues until the result queue is empty. Every recursion level hides the
    /// dialog once no orders remain.
    /// </summary>
    public virtual void Process_BillResult()
    {
        UipPurchase dlgPay =
           (UipPurchase)Singleton<UiManager>.Instance().GetUiPage(typeof(UipPurchase));

        if (mListIAPResult.Count == 0)
        {
            if (null != dlgPay && dlgPay.IsVisible())
                dlgPay.Hide();

            return;
        }

        IAPPair iapPair = mListIAPResult[0];
        if (iapPair.IsVaild())
        {
            Process_BillResult(iapPair.mOrderId);
        }
        else
        {
            // A failed result also resets the auto-buy setting before failure is notified.
            PlayerInfoManager.Instance().SetAutoBuyProp(0);
            NotifyPurchaseFailed();
        }

        mListIAPResult.RemoveAt(0);

        // ClearCode matches only entries marked ordered, so held orders for the same code stay
        // queued.
        this.ClearCode(iapPair.mOrderId);

        if (mListIAPResult.Count > 0)
        {
            Process_BillResult();
        }

        if (mListTargetIAPCode.Count == 0)
        {
            if (null != dlgPay && dlgPay.IsVisible())
                dlgPay.Hide();

        }
    }

    /// <summary>
    /// Does two jobs per call: lifting the order cooldown and re-sending one held order, then
    /// batching bill uploads.
    /// </summary>
    public virtual void Update()
    {
        if (!mCanTrade)
        {
            // Example: a bill succeeds at realtime 100 s; a check at 114.9 s keeps trading
            // blocked, and one at 115.1 s reopens it. realtimeSinceStartup ignores Time.timeScale,
            // so the cooldown keeps running when game time is scaled.
            mCanTrade = (Time.realtimeSinceStartup - mLastProcessBillTime) > TRADE_BETWEEN_TIME;
            if (mCanTrade)
            {
                // Only one held order is re-sent each time the cooldown ends. OrderItem runs with
                // mCanTrade now true, so that order goes straight to the platform.
                if (IsVaildCode())
                {
                    IAPOrderCode tt = GetNotOrder();
                    if (null == tt)
                        return;

                    OrderItem(tt.mTargetCode, tt.mOrderType);
                }
            }
        }

        if (mBillInfoList.Count > 0)
        {
            // Adds Time.fixedDeltaTime once per call rather than the frame time, so the wait is
            // counted in calls. With a fixed step of 0.02 s, 100 calls pass before the 2 s
            // interval is reached.
            mUploadTimePass += Time.fixedDeltaTime;

            if (mUploadTimePass < mUploadInterval)
                return;

            for (int i = 0; i < mBillInfoList.Count; i++)
                CheatManager.Instance().UploadIAPCode(mBillInfoList[i].iapAction, mBillInfoList[i].moneyCount);
            mBillInfoList.Clear();
            mUploadTimePass = 0;
        }
        else
            mUploadTimePass = 0;
    }

    /// <summary>
    /// Grants the reward for one bill code. It rejects empty codes, codes not in the table, and
    /// codes with no sent entry in the order queue, each with a failure notification. On success it
    /// does not remove the queue entry; the caller clears it afterwards.
    /// </summary>
    void Process_BillResult(string str)
    {
        if(string.IsNullOrEmpty(str))
        {
            NotifyPurchaseFailed();
            return;
        }

        if(!mDictIAPCode.ContainsKey(str))
        {
            ClearCode(str);
            NotifyPurchaseFailed();
            return;
        }

        if(!IsOrderedCode(str))
        {
            Debug.LogError("Error Bill");
            ClearCode(str);
            NotifyPurchaseFailed();
            return;
        }

        IAPCodeUnit iCode = GetIAPCode(str);

        if(null == iCode)
        {
            Debug.LogError("Error Bill");
            ClearCode(str);
            NotifyPurchaseFailed();
            return;
        }
        Singleton<SoundManager>.Instance().PlayGuiSound(ESndUiSound.Purchase);
        // 购买结果

        int iapAction = iCode.mAction;

        if (iapAction == 30001)                // (30001,"全关卡解锁")
        {
            CareerManager.Instance().UnLockAllCareer();//解锁所有使用的关卡
            QuickMatchManager.Instance().UnlockAllMap();

            RemindUnlockAllMap();
            // Kept in memory and persisted, so GetUnlockAllMap reflects it after a restart.
            mUnlockAllMap = 1;
            PlayerSettingsManager.Instance().SetByte(UNLOCK_ALL_MAP, 1);
            PlayerSettingsManager.Instance().Save();

            UpdatePurchaseMoney(iCode.mVal);

            WalletManager.Instance().MoneyAddition(iCode.mGiveCoin);
            WalletManager.Instance().GemAddition(iCode.mGiveGem);
        }
        else if (iapAction == 10001)           //  (10001,"6钻")
        {
            WalletManager.Instance().PurchaseGemAddition(iCode.mGiveGem);
            PlayerInfoManager.Instance().InGamePurchaseResult();

            UpdatePurchaseMoney(iCode.mVal);
            UpdateReChargeGem(iCode.mGiveGem);
        }
        else if (iapAction == 10002)           //  (10002,"30钻")
        {
            WalletManager.Instance().PurchaseGemAddition(iCode.mGiveGem);
            UpdatePurchaseMoney(iCode.mVal);
            UpdateReChargeGem(iCode.mGiveGem);
        }
        else if (iapAction == 10003)           //  (10003,"68钻")
        {
            WalletManager.Instance().PurchaseGemAddition(iCode.mGiveGem);
            UpdatePurchaseMoney(iCode.mVal);
            UpdateReChargeGem(iCode.mGiveGem);
        }
        else if (iapAction == 10004)            //  (10004,"128钻")
        {
            WalletManager.Instance().PurchaseGemAddition(iCode.mGiveGem);
            UpdatePurchaseMoney(iCode.mVal);
            UpdateReChargeGem(iCode.mGiveGem);
        }
        else if (iapAction == 10005)            //  (10005,"270钻")
        {
            WalletManager.Instance().PurchaseGemAddition(iCode.mGiveGem);
            UpdatePurchaseMoney(iCode.mVal);
            UpdateReChargeGem(iCode.mGiveGem);
        }
        else if (iapAction == 10006)           //  (10006,"月卡")
        {
            // The month-card result only decides which overload adds the gems: the extra message
            // text is passed when buyMounthCard returns true.
            if (!Singleton<MonthCardManager>.Instance().buyMounthCard())
                WalletManager.Instance().PurchaseGemAddition(iCode.mGiveGem);
            else
                WalletManager.Instance().PurchaseGemAddition(iCode.mGiveGem, GameMessageManager.Instance().GetString(11020));

            UpdatePurchaseMoney(iCode.mVal);
            UpdateReChargeGem(iCode.mGiveGem);
        }
        else if (iapAction == 10007)           //  (10007,"三倍钻石")
        {
            WalletManager.Instance().PurchaseGemAddition(iCode.mGiveGem);

            UpdatePurchaseMoney(iCode.mVal);
            UpdateReChargeGem(iCode.mGiveGem);
        }
        else if (iapAction == 10008)           //  (10008,"十倍钻石")
        {
            WalletManager.Instance().PurchaseGemAddition(iCode.mGiveGem);
            UpdatePurchaseMoney(iCode.mVal);
            UpdateReChargeGem(iCode.mGiveGem);
        }
        else if (iapAction == 20001)           //  (20001,"春季礼包")
        {
            PlayerInfoManager.Instance().PurchaseSpringBag();

            CheatManager.Instance().UploadChestBag(20001);

            WalletManager.Instance().MoneyAddition(iCode.mGiveCoin);
            WalletManager.Instance().GemAddition(iCode.mGiveGem);

            UpdatePurchaseMoney(iCode.mVal);
            // Only some gift packs reset the pop-up count; 20003, 20006, 20007, 20008 and 20009 do
            // not.
            Singleton<PopMessageManager>.Instance().ResetPopCount();
        }
        else if (iapAction == 20002)            //  (20002,"道具礼包")
        {
            PlayerInfoManager.Instance().PurchaseItemBag();

            CheatManager.Instance().UploadChestBag(20002);

            WalletManager.Instance().MoneyAddition(iCode.mGiveCoin);
            WalletManager.Instance().GemAddition(iCode.mGiveGem);

            UpdatePurchaseMoney(iCode.mVal);
            Singleton<PopMessageManager>.Instance().ResetPopCount();
        }
        else if (iapAction == 20003)            //  (20003,"购车礼包")
        {
            PlayerInfoManager.Instance().PurchaseBuyNewCar();

            CheatManager.Instance().UploadChestBag(20003);
            
            WalletManager.Instance().MoneyAddition(iCode.mGiveCoin);
            WalletManager.Instance().GemAddition(iCode.mGiveGem);

            UpdatePurchaseMoney(iCode.mVal);
        }
        else if (iapAction == 20004)            //  (20004,"豪车大礼包")
        {
            PlayerInfoManager.Instance().PurchaseHighCar();  

            CheatManager.Instance().UploadChestBag(20004);

            WalletManager.Instance().MoneyAddition(iCode.mGiveCoin);
            WalletManager.Instance().GemAddition(iCode.mGiveGem);

            UpdatePurchaseMoney(iCode.mVal);
            Singleton<PopMessageManager>.Instance().ResetPopCount();
        }
        else if (iapAction == 20005)            //  (20005,"角色大礼包")
        {
            PlayerInfoManager.Instance().PurchaseRoleGift(); 

            CheatManager.Instance().UploadChestBag(20005);

            WalletManager.Instance().MoneyAddition(iCode.mGiveCoin);
            WalletManager.Instance().GemAddition(iCode.mGiveGem);

            UpdatePurchaseMoney(iCode.mVal);
            Singleton<PopMessageManager>.Instance().ResetPopCount();
        }
        else if (iapAction == 20006)            //  (20006,"幸运大礼包")
        {
            PlayerInfoManager.Instance().PurchaseLuckyGift();    

            CheatManager.Instance().UploadChestBag(20006);

            WalletManager.Instance().MoneyAddition(iCode.mGiveCoin);
            WalletManager.Instance().GemAddition(iCode.mGiveGem);

            UpdatePurchaseMoney(iCode.mVal);
        }
        else if (iapAction == 20007)            //  (20007,"超级大礼包")
        {
            PlayerInfoManager.Instance().PurchaseSuperGift(); 

            CheatManager.Instance().UploadChestBag(20007);

            WalletManager.Instance().MoneyAddition(iCode.mGiveCoin);
            WalletManager.Instance().GemAddition(iCode.mGiveGem);

            UpdatePurchaseMoney(iCode.mVal);
        }
        else if (iapAction == 20008)            //  (20008,"角色强化礼包")
        {
            PlayerInfoManager.Instance().PurchaseRoleQiangGift();

            CheatManager.Instance().UploadChestBag(20008);

            WalletManager.Instance().MoneyAddition(iCode.mGiveCoin);
            WalletManager.Instance().GemAddition(iCode.mGiveGem);

            UpdatePurchaseMoney(iCode.mVal);
        }
        else if (iapAction == 20009)            //  (20009,"角色机器强化礼包")
        {
            PlayerInfoManager.Instance().PurchaseRoleLittleBearGift();

            CheatManager.Instance().UploadChestBag(20009);

            WalletManager.Instance().MoneyAddition(iCode.mGiveCoin);
            WalletManager.Instance().GemAddition(iCode.mGiveGem);

            UpdatePurchaseMoney(iCode.mVal);
        }
        else if (iapAction == 30002)            //  (30002,"奖励双倍")
        {
            // Grants no coins or gems and leaves the recharge totals unchanged.
            WalletManager.Instance().DoubleReward();

            CheatManager.Instance().UploadChestBag(30002);

            UpdatePurchaseMoney(iCode.mVal);
        }
        else if (iapAction == 40001)            //  (40001,"9金币")
        {
            WalletManager.Instance().PurchaseMoneyAddition(iCode.mGiveCoin);

            UpdatePurchaseMoney(iCode.mVal);
            UpdateReChargeGold(iCode.mGiveCoin);
        }
        else if (iapAction == 40002)            //  (40002,"18金币")
        {
            WalletManager.Instance().PurchaseMoneyAddition(iCode.mGiveCoin);

            UpdatePurchaseMoney(iCode.mVal);
            UpdateReChargeGold(iCode.mGiveCoin);
        }
        else if (iapAction == 40003)            //  (40003,"30金币")
        {
            WalletManager.Instance().PurchaseMoneyAddition(iCode.mGiveCoin);

            UpdatePurchaseMoney(iCode.mVal);
            UpdateReChargeGold(iCode.mGiveCoin);
        }
        else
        {
            // An unmatched action grants nothing but still reaches the upload record, the cooldown
            // and the success notification below.
            Debug.Log("Billing Error");
        }
        // Queued for the batched upload in Update rather than sent at once.
        mBillInfoList.Add(new UploadBillInfo((uint)iCode.mAction, (uint)iCode.mVal));
        PlayerInfoManager.Instance().UpdateTotalTime();
        // 下一次下单时间设置
        mLastProcessBillTime = Time.realtimeSinceStartup;
        mCanTrade = false;

        NotifyPurchaseSuccessed(iCode.mAction);
    }
    #endregion


    // 通知是否成功购买     指定编号
    void NotifyPurchaseSuccessed(int purchaseType)
    {
        BeginNotify();
        for (int i = 0; i < mNotifyList.Count; i++)
        {
            mNotifyList[i].onPurchaseSuccessed(purchaseType);
        }
        EndNotify();
    }

    void NotifyPurchaseFailed()
    {
        BeginNotify();
        for (int i = 0; i < mNotifyList.Count; i++)
        {
            mNotifyList[i].onPurchaseFailed();
        }
        EndNotify();
    }

    [System.NonSerialized]
    static private PurchaseManager mInstance = null;

    List<IPurchase> mNotifyList  = new List<IPurchase>();
    // Process safety notify
    List<IPurchase> mPendingDelList = new List<IPurchase>();
    bool mLockNotify = false;


    /// <summary>
    /// Keyed by the code text read from the XML and filled once by LoadXMLTable.
    /// </summary>
    Dictionary<string, IAPCodeUnit> mDictIAPCode    = new Dictionary<string, IAPCodeUnit>();
    /// <summary>
    /// Bill results waiting to be applied, oldest first.
    /// </summary>
    List<IAPPair> mListIAPResult                    = new List<IAPPair>();
    /// <summary>
    /// Orders awaiting a bill result. mOrdered tells whether an entry was sent to the platform or
    /// is held by the cooldown.
    /// </summary>
    List<IAPOrderCode> mListTargetIAPCode           = new List<IAPOrderCode>();

    // 累计购买金额 总存储相对安全
    uint mPurchaseMoney;
    // 解锁全部关卡和汽车
    byte mUnlockAllMap;

    // 充值金币数量
    uint mReChargeGoldNum = 0;
    // 充值钻石数量
    uint mReChargeGemNum = 0;

    /// <summary>
    /// Keys under which the totals and the unlock flag are stored in PlayerSettingsManager.
    /// </summary>
    public readonly string PURCHASE_COUNT   = "PurchaseCount";

    public readonly string UNLOCK_ALL_MAP   = "UnlockAllMap";

    public readonly string RECHARGE_GOLD_COUNT = "RECHARGE_GOLD_COUNT";

    public readonly string RECHARGE_GEM_COUNT = "RECHARGE_GEM_COUNT";

    // 上一次下单成功的时间
    float mLastProcessBillTime                      = 0;

    // 两次下单之间的最短间隔（秒）
    readonly float TRADE_BETWEEN_TIME               = 15f;
    /// <summary>
    /// Starts true so the first order goes out immediately. It is cleared after each successful
    /// bill and set again by Update.
    /// </summary>
    private bool mCanTrade                          = true;

    private string mPackageSignature;

    [System.Serializable]
    private class UploadBillInfo
    {
        public uint iapAction;
        public uint moneyCount;
        public UploadBillInfo() { }
        public UploadBillInfo (uint action, uint count)
        {
            iapAction = action;
            moneyCount = count;
        }
    }
    /// <summary>
    /// Successful bills waiting for the next batched upload in Update.
    /// </summary>
    private List<UploadBillInfo> mBillInfoList = new List<UploadBillInfo>();
    private readonly float mUploadInterval = 2f;
    private float mUploadTimePass = 0;

    void LoadTable()
    {
        LoadXMLTable();
    }

    /// <summary>
    /// Called after an order is sent to the platform, not on bill success. Only actions 20001 to
    /// 20003 are forwarded to CheatManager.
    /// </summary>
    void SPOperator(int val)
    {
        switch (val)
        {
            case 20001:
            case 20002:
            case 20003:
                {
                    CheatManager.Instance().OrderChestBag(val);

                    break;
                }

            default:
                break;
        }
    }
 
    void BeginNotify()
    {
        mLockNotify = true;
    }

    /// <summary>
    /// Applies the removals deferred during the loop, then empties the pending list.
    /// </summary>
    void EndNotify()
    {
        mLockNotify = false;

        if (mPendingDelList.Count > 0)
        {
            for (int i = 0; i < mPendingDelList.Count; i++)
            {
                if (mNotifyList.Contains(mPendingDelList[i]))
                    mNotifyList.Remove(mPendingDelList[i]);
            }
            mPendingDelList.Clear();
        }
    }

    private void RemindUnlockAllMap()
    {
        //给玩家轻量级弹框提示
        SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1046));
    }

    /// <summary>
    /// Returns its input unchanged.
    /// </summary>
    int TranslateValue(int val)
    {
        return val;
    }

    /// <summary>
    /// Reads the type from the CurrentIAP_TYPE node, then walks CodeUnit nodes until one has that
    /// type. A missing or zero type, or no matching unit, logs an error and leaves the table empty.
    /// Inside the matching unit, each IAPUnit child becomes one IAPCodeUnit keyed by its text. Each
    /// one is also registered with SystemCaller, with a description prefixed by 购买 and a shared
    /// click text.
    /// </summary>
    void LoadXMLTable()
    {
        ConfigXml xmlCfg = new ConfigXml(@"config/Purchase/IAP_CODE");

        int currentType = 0;
        if ((xmlCfg as BaseXml).FindChildNode("CurrentIAP_TYPE"))
        {
            currentType = xmlCfg.GetChildAttrib_Int("type");
        }

        // currentType stays 0 when the CurrentIAP_TYPE node is absent, so a missing node and a
        // zero type are handled alike.
        if (0 == currentType)
        {
            DebugLog.Error("Load IAP Failed!!!!!!Current IAP type is NULL!!!!!!!!!!!!!!!!!!!!");
            (xmlCfg as BaseXml).Close();
            return;
        }

        bool isValid = false;
        while ((xmlCfg as BaseXml).FindChildNode("CodeUnit"))
        {
            if (xmlCfg.GetChildAttrib_Int("type") == currentType)
            {
                isValid = true;
                break;
            }
        }

        if (!isValid)
        {
            DebugLog.Error("Load IAP Failed!!!!!!Can't Find IAP Code Units!!!!!!!!!!!!!!!!!!!!");
            (xmlCfg as BaseXml).Close();
            return;
        }

        if ((xmlCfg as BaseXml).IntoNode())
        {
            string strClick = GameMessageManager.Instance().GetString(1039);

            IAPCodeUnit iUnit = new IAPCodeUnit();

            while ((xmlCfg as BaseXml).FindChildNode("IAPUnit"))
            {
                iUnit.mCode = (xmlCfg as BaseXml).GetChildData();
                iUnit.mPlatformCode = (xmlCfg as BaseXml).GetChildAttrib("targetPlatform");
                iUnit.mAction = xmlCfg.GetChildAttrib_Int("action");
                iUnit.mValue =  (xmlCfg as BaseXml).GetChildAttrib("valueRMB");
                iUnit.mDesc = (xmlCfg as BaseXml).GetChildAttrib("buyFor");
                iUnit.mVal = xmlCfg.GetChildAttrib_Int("value");
                iUnit.mGiveCoin = xmlCfg.GetChildAttrib_Int("coinsReward");
                iUnit.mGiveGem = xmlCfg.GetChildAttrib_Int("gemsReward");

                SystemCaller.Instance().SetupOrderList(iUnit.mAction, "购买" + iUnit.mDesc,
                strClick, iUnit.mCode, (long)iUnit.mVal);

                // Dictionary.Add throws on a duplicate key, so each IAPUnit text must be unique
                // within the chosen unit.
                mDictIAPCode.Add(iUnit.mCode, iUnit);

                // A fresh object is made on each pass, so the stored entries never share one
                // instance.
                iUnit = new IAPCodeUnit();
            }

            (xmlCfg as BaseXml).Close();
        }
    }
}
