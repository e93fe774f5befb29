/*
 * Builds a snapshot of the local player's progress, purchases, device and build for sending as a
 * NetData message. All the work happens in the constructor. It first allocates every buffer at its
 * fixed size, then copies the device model text, then pulls each value from a manager singleton.
 * The 老字段 fields mirror C2G_UploadUserInfo, and the 新字段 fields add chapter, wallet, character,
 * pet, battle and item-use counters. Every manager singleton must be ready before an instance is
 * created, because each field is read at construction time.
 */
using System;
using Boo.Lang;

[System.Serializable]
public class C2G_GatherUserData : NetData
{
    // 老字段
    public uint     unPurchaseMoneyCount; //unPurchaseMoneyCount 当前充值币
    public byte      uchUnlockAllMap;
    public byte[]   kaCarUnLock;       // 当前拥有的车
    public byte[]   kaCarUpgrade;      // 车辆等级
    public byte[]   kaItemCount;       // 购买道具数
    public byte      uchEnterGameTimes; // 游戏次数
    public byte      uchFirstGameLoseTimes;
    public byte      uchCareerPlayTimes;
    public byte      uchQuickPlayTimes;    
    public byte[]   kaDeviceMode;
    public uint     unOpenChestTimes;     // 开宝箱次数
    public uint     unChanllengeRankTimes;// 挑战排行榜次数
    public uint     unTotalPlayTime;      // 总时间
    public byte[]   uchArrVersion;
    public byte[]   uchArrFirstGameLoseCount; 
    
    // 新字段
    public byte     uchUnlockChapter;           // 解锁关卡号 
    public byte     uchUnlockSubChapter;        // 解锁关卡分关号
    public uint     unFinishAchieveCnt;         // 完成成就数
    public uint     unFinishTaskCnt;            // 完成任务数
    public uint     unCurrMoneyCnt;             // 剩余金币
    public uint     unCurrGemCnt;               // 剩余钻石
    public byte     uchOwnCarCnt;               // 拥有车辆数
    public byte[]   kaCharacterUnLock;          // 解锁车手 
    public byte     uchOwnCharacterCnt;         // 拥有车手数
    public byte[]   kaCharacterLevel;           // 车手升级记录
    public byte[]   kaPetUnLock;                // 解锁宠物
    public byte     uchOwnPetCnt;               // 拥有宠物数
    public uint     unReChargeGoldCnt;          // 充值金币
    public uint     unReChargeGemCnt;           // 充值钻石
    public uint     unRaidCnt;                  // 总劫镖次数
    public byte[]   kaEachBattleSucc;           // 各关成功次数
    public byte[]   kaEachBattleFail;           // 各关失败次数
    public uint[]   kaEachItemUse;              // 每种道具使用次数
    public byte[]   kaPetUpgrade;               // 宠物进化等级
    public uint     unCarPieceCnt;              // 车辆碎片数
    
    //auth
    public byte[]   uchArrPackageSignature;
    
    public byte[]    kaEmpty;    //剩余空间
    
    [System.NonSerialized]
    public static readonly int kaCarUnlock_SIZE = 20;
    [System.NonSerialized]
    public static readonly int kaCarUpgrade_SIZE = 20;
    [System.NonSerialized]
    public static readonly int kaEmpty_SIZE          = 50;
    [System.NonSerialized]
    public static readonly int kaDeviceMode_SIZE     = 66;
    [System.NonSerialized]
    public static readonly int kaItemCount_SIZE      = 4;
    [System.NonSerialized]
    public static readonly int uchArrVersion_SIZE    = 4;
    [System.NonSerialized]
    public static readonly int uchArrFirstGameLoseCount_SIZE    = 4;
    [System.NonSerialized]
    public static readonly int uchArrPackageSignature_SIZE      = 16;
    
    [System.NonSerialized]
    public static readonly int kaCharacterCnt_SIZE      = 50; 
    [System.NonSerialized]
    public static readonly int kaPet_SIZE               = 50;
    [System.NonSerialized]
    public static readonly int kaBattle_SIZE            = 4;
    
    
    //-- Method --
    public C2G_GatherUserData()
    {
        kaCarUnLock                 = new byte[kaCarUnlock_SIZE];
        kaCarUpgrade                = new byte[kaCarUpgrade_SIZE];
        kaItemCount                 = new byte[kaItemCount_SIZE];
        kaDeviceMode                = new byte[kaDeviceMode_SIZE];
        uchArrVersion               = new byte[uchArrVersion_SIZE];
        uchArrFirstGameLoseCount    = new byte[uchArrFirstGameLoseCount_SIZE];
        
        kaCharacterUnLock           = new byte[kaCharacterCnt_SIZE];
        kaCharacterLevel            = new byte[kaCharacterCnt_SIZE];
        kaPetUnLock                 = new byte[kaPet_SIZE];
        kaEachBattleSucc            = new byte[kaBattle_SIZE];
        kaEachBattleFail            = new byte[kaBattle_SIZE];
        // Reuses kaItemCount_SIZE, so it has 4 entries like kaItemCount, but each entry is a uint
        // rather than a byte.
        kaEachItemUse               = new uint[kaItemCount_SIZE];
        kaPetUpgrade                = new byte[kaPet_SIZE];  
        uchArrPackageSignature      = new byte[uchArrPackageSignature_SIZE];
        
        // This constructor never writes kaEmpty, so its 50 bytes stay zero unless changed later.
        kaEmpty                     = new byte[kaEmpty_SIZE];
        
        // Writes the device model text into the 66-byte buffer. The next two lines then force
        // bytes 64 and 65 to zero, so the buffer always ends in two zero bytes even when the model
        // name fills it.
        StringEx.ToUnicodeByte(UnityEngine.SystemInfo.deviceModel, kaDeviceMode);
        kaDeviceMode[64] = 0;
        kaDeviceMode[65] = 0;
        
        
        //打包旧字段
        unPurchaseMoneyCount            = ConsumeManager.Instance().GetPurchaseCount();
        uchUnlockAllMap                 = MapInfoManager.Instance().GetUnlockAllMap();
        uchEnterGameTimes               = PlayerInfoManager.Instance().GetEnterGameTimeCount();
        uchFirstGameLoseTimes           = CareerManager.Instance().GetLoseFirstGame();
        uchCareerPlayTimes              = CareerManager.Instance().GetTotoalPlay();
        uchQuickPlayTimes               = QuickMatchManager.Instance().GetTotalPlay();
        // Both calls ask for DataDef.LOBBYCARCNT entries, and their arrays replace the 20-byte
        // buffers allocated above. The sent length therefore follows those calls, not
        // kaCarUnlock_SIZE or kaCarUpgrade_SIZE.
        kaCarUpgrade                    = GarageManager.Instance().GetCarLvl(DataDef.LOBBYCARCNT);
        kaCarUnLock                     = GarageManager.Instance().GetBuyCarList(DataDef.LOBBYCARCNT);
        kaItemCount                     = PlayerInfoManager.Instance().GetBuyPropCount();
        unOpenChestTimes                = ChestManager.Instance().GetOpenChestTimes();
        unChanllengeRankTimes           = PlayerRankerManager.Instance().GetChanllengeTimes();
        unTotalPlayTime                 = PlayerInfoManager.Instance().GetTotalTime();
        uchArrVersion                   = VersionManager.Instance().GetVersion();
        uchArrFirstGameLoseCount        = CareerManager.Instance().GetLoseFirstGameLevelCount();     
        
        //打包新字段
        uchUnlockChapter                = CareerManager.Instance().GetLastUnlockChapter();                                 
        // The byte chapter number widens to Int16 for the lookup. Convert.ToByte then throws
        // OverflowException if the returned count is above 255, as it does for the car count a few
        // lines down.
        uchUnlockSubChapter             = Convert.ToByte(CareerManager.Instance().GetCareerChildPassCount( Convert.ToInt16(uchUnlockChapter) ));
        unFinishAchieveCnt              = AchievementManager.Instance().GetFinishAchieveCnt();
        unFinishTaskCnt                 = TaskManager.Instance().GetFinishTaskCnt();
        unCurrMoneyCnt                  = WalletManager.Instance().GetCurrMoney();
        unCurrGemCnt                    = WalletManager.Instance().GetCurrentGem();
        uchOwnCarCnt                    = Convert.ToByte( GarageManager.Instance().GetOwnCarCount() );
        kaCharacterUnLock               = CharacterManager.Instance().GetCharacterStatusList();
        // The (byte) cast keeps only the low 8 bits in the default unchecked context, so a count
        // of 260 would be sent as 4 instead of throwing.
        uchOwnCharacterCnt              = (byte) CharacterManager.Instance().GetUnlockCharacterCount();  
        kaCharacterLevel                = CharacterManager.Instance().GetCharacterLevelList();
        kaPetUnLock                     = PetManager.Instance().GetPetUnLockCollect();
        uchOwnPetCnt                    = (byte)PetManager.Instance().GetPetCount();
        unReChargeGemCnt                = ConsumeManager.Instance().GetTotalReChargeGem();
        unRaidCnt                       = RaidManager.Instance().GetTotalRaidPlayCount();
        kaEachBattleSucc                = CareerManager.Instance().GetMatchResultSuccCount();
        kaEachBattleFail                = CareerManager.Instance().GetMatchResultFailCount();
        kaEachItemUse                   = PlayerInfoManager.Instance().GetItemUseCount();
        kaPetUpgrade                    = PetManager.Instance().GetPetUpgradeCollect();  
        unCarPieceCnt                   = FragmentManager.Instance().GetCurFragmentCnt();
        // The signature text is decoded into bytes only when it is non-empty; otherwise the zeroed
        // 16-byte buffer allocated above is kept.
        string content = ConsumeManager.Instance().GetSignature();
        UnityEngine.Debug.LogError( "GetSignature1:" + content );
        if( !string.IsNullOrEmpty( content ) )
        {
            uchArrPackageSignature  = Public_tools.Tool_Functions.HexNumberToByte( content ); 
        }
        // The buffer was already allocated, so it can only be null here when HexNumberToByte
        // returned null. A zeroed 16-byte array then takes its place.
        if( null == uchArrPackageSignature )
            uchArrPackageSignature   = new byte[uchArrPackageSignature_SIZE];
    }
}
