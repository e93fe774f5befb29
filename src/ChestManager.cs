/*
 * Runs the lottery-chest flow as a lazily created singleton: it loads the reward table from XML,
 * asks the server for chest info and for an open, applies the reply to the wallet, chest count and
 * open counter, and hands out rewards by type. Each server request goes through
 * LoginManager.ConnectServer with a success callback and a failure callback, and replies come back
 * through ReceiveInfo and ReceiveChestReward. IChest listeners are told of refreshes and phone
 * uploads under a lock that holds back unregistering until the broadcast ends. A nested wallet
 * listener remembers that a gold exchange was started for a chest and calls OpenChest again when
 * the exchange succeeds.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ChestManager
{
    /// <summary>
    /// Reads the saved open counter from player settings, so a fresh manager resumes the stored
    /// count. The OpenChestObject is registered with the wallet here, once per manager, so it
    /// receives every exchange result from then on.
    /// </summary>
    public ChestManager()
    {
        CHEST_TIMES = "Chest_Times";
        mPhoneNumber = string.Empty;
        mCarId = 12006;
        mNotifyList = new List<IChest>();
        mPendingDelList = new List<IChest>();
        mChestRewardList = new List<ChestRewardData>();
        mOpenTimes = PlayerSettingsManager.Instance().GetUInt(CHEST_TIMES);
        mOpenChestObject = new OpenChestObject();
        WalletManager.Instance().RegisterNotify(mOpenChestObject);
    }

    /// <summary>
    /// The manager is created on the first call, without locking, but the reward table stays empty
    /// until Initialize is called.
    /// </summary>
    public static ChestManager Instance()
    {
        if ( null == mInstance )
        {
            mInstance = new ChestManager();
        }

        return mInstance;
    }

    public virtual void  Initialize()
    {
        LoadChestRewardCfg();
    }
    //打开宝箱消耗
    [NonSerialized]
    public const int OPEN_CHEST_COST = 20000;

    //种族改变比例
    [NonSerialized]
    public const int RACE_CHANGE_RATIO = 3;

    //宝箱中的物品配置
    [NonSerialized]
    private const string CHEST_REWARD_CFG = "config/ChestCfg/ChestRewardCfg";
	
	[NonSerialized]
    private static ChestManager mInstance;

    //除了宝箱的次数，需要存储
    private readonly string CHEST_TIMES;

    //玩家下发的宝箱内容
    private G2C_GetLotteryChestInfo mChestInfo;

    /// <summary>
    /// Counts chest opens and is read from and written back to the CHEST_TIMES setting. It goes up
    /// on every server reply to an open, including a failed lottery.
    /// </summary>
    private uint mOpenTimes;
    //玩家的电话号码，最终显示的那个
    private string mPhoneNumber;

    /// <summary>
    /// Wallet listener whose mIsOpenChest flag ties a purchase prompt to a later retry of
    /// OpenChest.
    /// </summary>
    private OpenChestObject mOpenChestObject;

    //中宝马车的Id（默认为练习车)
    private int mCarId;

    /// <summary>
    /// Holds the listeners that OnRefreshChest, OnUploadPhoneNum and OnGiveUpUploadPhoneNum call.
    /// mPendingDelList keeps listeners that unregister while mLockNotify is set during such a
    /// broadcast.
    /// </summary>
    protected List<IChest> mNotifyList;
    protected List<IChest> mPendingDelList;
    protected bool mLockNotify;

    //玩家随机到的物品
    protected List<ChestRewardData> mChestRewardList;
    
    /// <summary>
    /// A listener already in the list is not added twice. A listener added during a broadcast joins
    /// at once, and because the loops check Count on each pass, it is called in that same
    /// broadcast.
    /// </summary>
    public virtual void  RegisterNotify(IChest notify)
    {
        if (!mNotifyList.Contains(notify))
        {
            mNotifyList.Add(notify);
        }
    }

    /// <summary>
    /// During a broadcast the removal is queued instead of applied. Removing from mNotifyList
    /// inside the index loop would shift the entries and skip the next listener.
    /// </summary>
    public virtual  void  UnRegisterNotify(IChest notify)
    {
        if (!mLockNotify)
        {
            if (mNotifyList.Contains(notify))
            {
                mNotifyList.Remove(notify);
            }
        }
        else
        {
            if (!mPendingDelList.Contains(notify))
            {
                mPendingDelList.Add(notify);
            }
        }
    }

    void  BeginNotify()
    {
        mLockNotify = true;
    }

    /// <summary>
    /// The lock is cleared first and the queued removals are applied after it. Entries that are
    /// already gone are passed over, and the queue is emptied so each removal happens once.
    /// </summary>
    void  EndNotify()
    {
        mLockNotify = false;

        if (mPendingDelList.Count > 0)
        {
            for (int i = 0;i < mPendingDelList.Count;i++)
            {
                if (mNotifyList.Contains(mPendingDelList[i]))
                {
                    mNotifyList.Remove(mPendingDelList[i]);
                }
            }

            mPendingDelList.Clear();
        }
    }

    public virtual void  ResetChestObjest()
    {
        if (null != mOpenChestObject)
        {
            mOpenChestObject.mIsOpenChest = false;
        }
    }

    public virtual uint GetOpenChestTimes()
    {
        return mOpenTimes;
    }

    public virtual int GetCarId()
    {
        return mCarId;
    }

    public virtual void  UpdateOpenChestTime()
    {
        // The counter is incremented before it is saved, so the stored value is the new count; for
        // example, 4 becomes 5 and 5 is written.
        PlayerSettingsManager.Instance().SetUInt(CHEST_TIMES, ++mOpenTimes);
    }
    
    /// <summary>
    /// 弹出宝箱
    /// </summary>
    public virtual void  PopChest()
    {
        var chestPage = (UipPopChest)Singleton<UiManager>.Instance().GetUiPage(typeof(UipPopChest));
        if (chestPage && !chestPage.IsVisible())
        {
            chestPage.ShowModal();
        }
    }

    /// <summary>
    /// 显示宝箱界面
    /// </summary>
    public virtual void  ShowChestPage()
    {
        if (PlayerRankerManager.Instance().IsGetCode())   //验证是否有imsi
        {
            // A reply cached by ReceiveInfo is reused, so the server is asked for chest info only
            // until one has been stored. When no identity code is present, nothing is requested
            // and the code is loaded instead.
            if (null != mChestInfo)
            {
                ReceiveInfo(mChestInfo);
            }
            else
            {
                var condiction = new ConnectToDo();
                condiction.mToDo = RequestChest;
                condiction.mFailToDo = FailGetChest;
                LoginManager.Instance().ConnectServer(condiction);
            }
        }
        else
        {
            PlayerRankerManager.Instance().LoadIMSICode();   //获取IMSI码
        }
    }

    /// <summary>
    /// 请求打开宝箱
    /// </summary>
    public virtual void  OpenChest()
    {
        // The checks run in order. With no chest, a notice is shown; with a balance below
        // OPEN_CHEST_COST (20000), the purchase prompt is shown. Only when both pass is the server
        // contacted: RequestOpenChest runs once connected, and the failure dialog runs if the
        // connection fails.
        if (0 == PlayerInfoManager.Instance().GetChestCount())
        {
            NoChestRemind();
            return;
        }

        if (WalletManager.Instance().GetCurrMoney() < OPEN_CHEST_COST)
        {
            PurchaseRemind();
            return;
        }

        var condiction = new ConnectToDo();
        condiction.mToDo = RequestOpenChest;
        condiction.mFailToDo = Process_Open_Chest_Fail;
        LoginManager.Instance().ConnectServer(condiction);
    }
    
    /// <summary>
    /// 收到宝箱的数据
    /// </summary>
    /// <param name="glci"></param>
    public  virtual void  ReceiveInfo(G2C_GetLotteryChestInfo glci)
    {
        // A null reply is ignored, and the network client and loading dialog stay open.
        if (null == glci)
        {
            return;
        }

        // The reply is stored for ShowChestPage to reuse. The client and loading dialog are closed
        // before the page is filled, and the page is set up only when it is not already visible.
        mChestInfo = glci;
        
        Singleton<NetworkManager>.Instance().EndClient();
        SystemCaller.Instance().CancelLoadingDialog();
        var chestPage = (UipChest)Singleton<UiManager>.Instance().GetUiPage(typeof(UipChest));
        if (chestPage && !chestPage.IsVisible())
        {
            chestPage.SetUpPage(glci.kInfo.GetInfo(),(int)glci.GetPrizeId());
        }
    }
   
    /// <summary>
    /// 收到宝箱的奖励数据
    /// </summary>
    /// <param name="olc"></param>
    public virtual void  ReceiveChestReward(G2C_OpenLotteryChest olc,uint msgCode)
    {
        if(null == olc)
        {
            return;
        }
        
        Singleton<NetworkManager>.Instance().EndClient();
        SystemCaller.Instance().CancelLoadingDialog();

        // Success and NeedWrite both raise the open counter, add the reply's coin value to the
        // wallet, remove one chest and roll the page to the reward; NeedWrite also fills in the
        // win destination on the submit page first. Fail only raises the counter and shows the
        // failure dialog. Any other code changes nothing beyond closing the client and the loading
        // dialog.
        EGEC code = (EGEC)msgCode;
        switch (code)
        {
            case EGEC.EGEC_Lottery_Success:
                {
                    UpdateOpenChestTime();
                    WalletManager.Instance().ChangeMoney(olc.GetCoin());
                    PlayerInfoManager.Instance().ChestAddition(-1);
                    Process_Open_Chest_Result(olc);
                }
                break;
            case EGEC.EGEC_Lottery_NeedWrite:
                {
                    UpdateOpenChestTime();
                    WalletManager.Instance().ChangeMoney(olc.GetCoin());
                    PlayerInfoManager.Instance().ChestAddition(-1);
                    PreSetSubmitInfo(olc.GetWinDest());//预先保存手机号
                    Process_Open_Chest_Result(olc);
                }
                break;
            case EGEC.EGEC_Lottery_Fail:
                {
                    UpdateOpenChestTime();
                    Process_Open_Chest_Fail();
                }
                break;
        }
    }

    /// <summary>
    /// 随机到奖励
    /// </summary>
    /// <returns></returns>
    public virtual int GetRandomReward()
    {
        //先随机下种子
        UnityEngine.Random.seed = DateTime.Now.Year + DateTime.Now.Month + DateTime.Now.Day + DateTime.Now.Second;

        //设置目标值
        float target = UnityEngine.Random.value;

        //设置下界
        float lower = 0;

        // Entries are walked in load order, and each covers the span from the running lower bound
        // to lower plus its ratio, both ends included. For example, with ratios 0.2, 0.3, 0.5 and
        // a target of 0.35, the first entry is passed (0.35 > 0.2) and lower becomes 0.2; 0.35
        // then falls within 0.2 to 0.5, so the second id is returned. A target past the sum of all
        // ratios, or an empty list, gives 0.
        foreach (ChestRewardData data in mChestRewardList)
        {
            if (target < lower || target > lower + data.mRewardRatio)
            {
                lower += data.mRewardRatio;
                continue;
            }

            return data.mRewardId;
        }
        
        return 0;
    }

    /// <summary>
    /// 读取宝箱ID配置
    /// </summary>
    private void  LoadChestRewardCfg()
    {
        // A missing file or root node leaves the list unchanged. Entries are appended in file
        // order, and GetRandomReward walks them in that order.
        var xml = new ConfigXml(CHEST_REWARD_CFG);
        if (!xml.IsValid())
        {
          return;  
        }

        if (!xml.FindNode("CONFIG"))
        {
            return;
        }

        if (!xml.IntoNode())
        {
            return;
        }

        while (xml.FindNode("ELEM"))
        {
            int id = xml.GetAttrib_Int("RewardId");
            float minAngle = xml.GetAttrib_Float("minAngle");
            float maxAngle = xml.GetAttrib_Float("maxAngle");
            int type = xml.GetAttrib_Int("rewardType");
            int value = xml.GetAttrib_Int("rewardValue");
            float ratio = xml.GetAttrib_Float("rewardRatio");
            string tex = xml.GetAttrib("rewardTex");
            int exgId = xml.GetAttrib_Int("rewardExgId");

            // Each ELEM's attributes are read before stepping into it. An element that cannot be
            // entered is skipped, and one with RewardId 0 is stepped out of without being added.
            if (!xml.IntoNode())
                continue;
            if (id == 0)
            {
                xml.OutNode();
                continue;
            }

            var reward = new ChestRewardData();
            reward.mRewardId = id;
            reward.mMinAngle = minAngle;
            reward.mMaxAngle = maxAngle;
            reward.mRewardType = (ERewardType)type;
            reward.mRewardValue = value;
            reward.mRewardRatio = ratio;
            reward.mRewardTex = tex;
            reward.mRewardExgId = exgId;
            mChestRewardList.Add(reward);
            xml.OutNode();
        }
    }

    /// <summary>
    /// 没有宝箱的界面
    /// </summary>
    public virtual void  NoChestRemind()
    {
        var kDialog = new CallSysDialog();
        kDialog.mTitle = GameMessageManager.Instance().GetString(1029);
        kDialog.mText = GameMessageManager.Instance().GetString(1030);
        SystemCaller.Instance().CreateWarningDialog(kDialog);
    }

    /// <summary>
    /// 宝箱余额不足时的购买提示
    /// </summary>
    public virtual void  PurchaseRemind()
    {
        // Without the two-step confirmation, the wallet is asked to exchange gold for the full
        // open cost at once. Otherwise a purchase dialog for IAP unit 40001 is shown on the
        // buy-items page, and its OK button orders that unit.
        if (!WalletManager.Instance().GetIsTwiceConfirm())
        {
            WalletManager.Instance().TryExchangeGold(OPEN_CHEST_COST);
        }
        else
        {
            string giveaway = string.Empty;
            if (WalletManager.Instance().CanFristPurchase())
            {
                giveaway = GameMessageManager.Instance().GetString(1072);
            }

            var kDialog = new CallSysDialog();
            kDialog.mTitle = GameMessageManager.Instance().GetString(1029);
            kDialog.mText = GameMessageManager.Instance().GetString(1031);
            kDialog.mOKText = GameMessageManager.Instance().GetString(1032);
            kDialog.mCancelText = GameMessageManager.Instance().GetString(1033);
            kDialog.mOKCallBack = PurchaseMoney;

            IAPCodeUnit iapUnit = PurchaseManager.Instance().GetIAPUnit(40001);
            // If the unit is missing, the method returns here: no dialog appears and mIsOpenChest
            // is not set.
            if (null == iapUnit)
            {
                return;
            }

            kDialog.mExText = StringEx.ComposeString(GameMessageManager.Instance().GetString(1120),
                new string[] { iapUnit.mValue, iapUnit.mDesc });

            var buyItemsPage = (UipBuyItems)Singleton<UiManager>.Instance().GetUiPage(typeof(UipBuyItems));
            if (buyItemsPage && !buyItemsPage.IsVisible())
            {
                buyItemsPage.CreateWindow(kDialog, false, 1);
            }
        }


        // Marks that the prompt came from a chest open, so OpenChestObject calls OpenChest again
        // when the gold exchange succeeds.
        if (null != mOpenChestObject)
        {
            mOpenChestObject.mIsOpenChest = true;
        }
    }

    bool PurchaseMoney(object obj)
    {//底层游戏已经定义，只需填写要充值的的金额值
        PurchaseManager.Instance().OrderItem(40001);
    	return false;
    }

    /// <summary>
    /// 处理宝箱打开结果
    /// </summary>
    /// <param name="olc"></param>
    void  Process_Open_Chest_Result(G2C_OpenLotteryChest olc)
    {
        // Listeners are refreshed before the page rolls, and the roll runs only on a page that is
        // already visible.
        if (null == olc)
        { 
            return;
        }

        OnRefreshChest();
        var chestPage = (UipChest)Singleton<UiManager>.Instance().GetUiPage(typeof(UipChest));
        if (chestPage && chestPage.IsVisible())
        {
            chestPage.RollChestToReward(olc.GetRewardId());
        }
    }

    void  Process_Open_Chest_Reward(G2C_OpenLotteryChest olc)
    {
        if (null == olc)
        { 
            return;
        }

        OnRefreshChest();
        PreSetSubmitInfo(olc.GetWinDest());//预先保存手机号
    }

    /// <summary>
    /// Fills in the submit page's text in advance when the page exists; the page is not shown here.
    /// </summary>
    public virtual void PreSetSubmitInfo(string content)
    {
        var submitInfoPage = (UipSubmitInfo)Singleton<UiManager>.Instance().GetUiPage(typeof(UipSubmitInfo));
        if (submitInfoPage)
        {
            submitInfoPage.PreSetText(content);       
        }
    }

    /// <summary>
    /// The dialog's OK callback is SubmitUserInfo, which receives the entered text.
    /// </summary>
    public virtual void PopSubmitInfo()
    {
        var kDialog = new CallSysDialog();
        kDialog.mOKCallBack = SubmitUserInfo;
        var submitInfoPage = (UipSubmitInfo)Singleton<UiManager>.Instance().GetUiPage(typeof(UipSubmitInfo));
        if (submitInfoPage)
        {
            submitInfoPage.SetupDialog(kDialog);
        }
    }
//    open again
    bool OpenAgain(object obj)
    {
        OpenChest();
        return true;
    }

    /// <summary>
    /// 开宝箱失败的调用
    /// </summary>
    void  Process_Open_Chest_Fail()
    {
        var kDialog = new CallSysDialog();
        kDialog.mTitle = GameMessageManager.Instance().GetString(1034);
        kDialog.mText = GameMessageManager.Instance().GetString(1038);
        kDialog.mOKText = GameMessageManager.Instance().GetString(1020);
        SystemCaller.Instance().CreateWarningDialog(kDialog);
    }
    
    /// <summary>
    /// 向服务器请求开宝箱
    /// </summary>
    void  RequestOpenChest()
    {
        if (null != G.GameClient_GS)
        {
            var open = new C2G_OpenLotteryChest();
            open.unCoin = WalletManager.Instance().GetCurrMoney();
            G.GameClient_GS.SendData((int)FendaVexEncode.EGameItem_CSMsgID.CSID_Lottery_Open,open);
        }
    }

    void  RequestChest()
    {
        if (null != G.GameClient_GS)
        {
            G.GameClient_GS.SendData((int)FendaVexEncode.EGameItem_CSMsgID.CSIDLottery_GetChestInfo,
                new C2G_GetLotteryChestInfo());
        }
    }

    void  FailGetChest()
    {
        var kDialog = new CallSysDialog();
        kDialog.mTitle = GameMessageManager.Instance().GetString(1132);
        kDialog.mText = GameMessageManager.Instance().GetString(1135);
        kDialog.mOKText = GameMessageManager.Instance().GetString(1020);
        SystemCaller.Instance().CreateWarningDialog(kDialog);
    }

    bool  SubmitUserInfo(object obj)
    {
        // A non-string argument results in a null number. The number is kept in mPhoneNumber
        // because OnSubmitUserInfoBegin runs later, once the connection is made, and reads it from
        // there.
        mPhoneNumber = obj as string;
        Debug.LogWarning("Phone Number Is " + mPhoneNumber);
        var condiction = new ConnectToDo();
        condiction.mToDo = OnSubmitUserInfoBegin;
        condiction.mFailToDo = OnSubmitUserInfoFail;
        LoginManager.Instance().ConnectServer(condiction);
        return false;
    }

    void OnSubmitUserInfoBegin()
    {
        if (null != G.GameClient_GS)
        {
            var winInfo = new C2G_UploadChestWinInfo();
            winInfo.SetMobileNum(mPhoneNumber);
            G.GameClient_GS.SendData((int)FendaVexEncode.EGameItem_CSMsgID.CSID_Lottery_QQ_Sent, winInfo);
        }
    }

    public virtual  void OnSubmitUserInfoFail()
    {
        SystemCaller.Instance().CancelLoadingDialog();
        Singleton<NetworkManager>.Instance().EndClient();
        var kDialog = new CallSysDialog();
        kDialog.mTitle = GameMessageManager.Instance().GetString(1132);
        kDialog.mText = GameMessageManager.Instance().GetString(1228);
        kDialog.mOKText = GameMessageManager.Instance().GetString(1020);
        SystemCaller.Instance().CreateWarningDialog(kDialog);
    }

    /// <summary>
    /// Closes the loading dialog and the client, shows the success notice, and then tells every
    /// listener about the upload.
    /// </summary>
    public virtual void  OnSubmitUserInfoEnd()
    {
        SystemCaller.Instance().CancelLoadingDialog();
        Singleton<NetworkManager>.Instance().EndClient();
        var kDialog = new CallSysDialog();
        kDialog.mTitle = GameMessageManager.Instance().GetString(1132);
        kDialog.mText = GameMessageManager.Instance().GetString(1229);
        kDialog.mOKText = GameMessageManager.Instance().GetString(1020);
        SystemCaller.Instance().CreateWarningDialog(kDialog);

        OnUploadPhoneNum();
    }
    
    /// <summary>
    /// 根据奖励ID查询数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public virtual ChestRewardData GetRewardData(int id)
    {
        // Searches linearly and returns the first entry with a matching id, or null when none
        // matches.
        for (int i = 0; i < mChestRewardList.Count; i++)
        {
            if (mChestRewardList[i].mRewardId != id)
            {
                continue;
            }

            return mChestRewardList[i];
        }
        
        return null;
    }

    /// <summary>
    /// 处理宝箱的物品分配
    /// </summary>
    /// <param name="rwdId"></param>
    public virtual void  OnProcessChestReward(int rwdId)
    {
        // An unknown id returns here and grants nothing.
        var data = GetRewardData(rwdId);
        if (null == data)
            return;
        var value = data.mRewardValue;//value代表奖励类型对应的物品的配置表ID，比如 宝马【317】配置表
        var type = data.mRewardType;
        // The item branches map to prop slots N2O 1, attack 2, shadow 3 and shield 4. The mystery
        // gift ignores the value and opens the contact dialog, and any other type grants nothing.
        switch (type)
        {
            case ERewardType.RT_Money:
                {
                    WalletManager.Instance().MoneyAddition(value);
                    break;
                }
            case ERewardType.RT_Gem:
                {
                    WalletManager.Instance().GemAddition(value);
                    break;
                }
            case ERewardType.RT_Car:
                {
                   //处理马车
                   GarageManager.Instance().AddBuyCar(value);
                   break; 
                }
            case ERewardType.RT_Character:
                {
                   //处理角色
                   CharacterManager.Instance().UnlockCharacter(value);
                   break; 
                }
            case ERewardType.RT_AtkItem:
                {
                    PlayerInfoManager.Instance().PropAddition(2, value);
                    break;
                }
            case ERewardType.RT_ShieldItem:
                {
                    //盾牌道具一瓶
                    PlayerInfoManager.Instance().PropAddition(4, value);
                    break;
                }
            case ERewardType.RT_ShadowItem:
                {
                    //隐身道具一瓶
                    PlayerInfoManager.Instance().PropAddition(3, value);
                    break;
                }
            case ERewardType.RT_N2OItem:
                {
                    //N2O道具一瓶
                    PlayerInfoManager.Instance().PropAddition(1, value);
                    break;
                }
            case ERewardType.RT_MysteriGift:
                {
                    //弹出填写信息
                    PopSubmitInfo();
                    break;
                }
            default:
                {
                    break;
                }
        }
    }
    
    /// <summary>
    /// The broadcast is wrapped in BeginNotify and EndNotify so listeners can unregister themselves
    /// while being called.
    /// </summary>
    public virtual void  OnRefreshChest()
    {
        BeginNotify();

        for (int i = 0;i < mNotifyList.Count;i++)
        {
            mNotifyList[i].OnRefreshChest();
        }

        EndNotify();
    }

    public virtual void  OnUploadPhoneNum()
    {
        BeginNotify();
        
        for (int i = 0;i < mNotifyList.Count;i++)
        {
            mNotifyList[i].OnUploadPhoneNum();
        }
        
        EndNotify();
    }

    public virtual void  OnGiveUpUploadPhoneNum()
    {
        BeginNotify();

        for (int i = 0; i < mNotifyList.Count; i++)
        {
            mNotifyList[i].OnGiveUpUploadPhoneNum();
        }

        EndNotify();
    }
    
    /// <summary>
    /// mIsOpenChest is set by PurchaseRemind. It is cleared by ResetChestObjest, by a failed
    /// exchange, and after a successful exchange has called OpenChest, which checks the chest count
    /// and balance again.
    /// </summary>
    [System.Serializable]
    class OpenChestObject : IWallet
    {
        public bool mIsOpenChest;
        public virtual  void OnChangeWallet(int curValue)
        {
            
        }

        public virtual void OnChangeGem(int curValue)
        {

        }

        public virtual void OnExchangeGoldSuccess(int curValue)
        {
            if (mIsOpenChest)
            {
                ChestManager.Instance().OpenChest();
                mIsOpenChest = false;
            }
        }

        public virtual void OnExchangeGoldFail()
        {
            mIsOpenChest = false;
        }
    }
}
