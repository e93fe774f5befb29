/*
 * Gathers the same progress, purchase, device and version values as the older fields of
 * C2G_GatherUserData into one NetData message, all in the constructor. It allocates buffers at
 * fixed sizes, writes the device model into kaDeviceMode, reads each counter from a manager
 * singleton, and decodes the package signature from hex when one exists. It differs by asking the
 * garage for DataDef.CARCNT cars, by using 9-byte car buffers and a 4-byte spare block, and by
 * having none of the newer counters.
 */
using System;
using Boo.Lang;

[System.Serializable]
public class C2G_UploadUserInfo : NetData
{
    public uint     unPurchaseMoneyCount; //unPurchaseMoneyCount 当前充值币
    // 以下信息都用bitmap表示，当前还有多少车可以解锁
    
    public byte      uchUnlockAllMap;
    public byte[]   kaCarUnLock;
    // carupgrade,5-cnt, 4-level
    public byte[]   kaCarUpgrade;
    public byte[]   kaItemCount;
    
    public byte      uchEnterGameTimes;
    public byte      uchFirstGameLoseTimes;
    public byte      uchCareerPlayTimes;
    public byte      uchQuickPlayTimes;
    public byte[]   kaDeviceMode;

    
    
    public uint     unOpenChestTimes;
    public uint     unChanllengeRankTimes;
    public uint     unTotalPlayTime;
    public byte[]   uchArrVersion;
    
    public byte[]   uchArrFirstGameLoseCount; //前两关游戏失败数(GP关通关数)，data[0]表示Demo关，data[1]表示kart4, data[2]到data[3]为保留位;
    public byte[]   uchArrPackageSignature;
    
    public byte[] kaEmpty;    //剩余空间

    [System.NonSerialized]
    public static readonly int kaCarUnlock_SIZE = 9;
    [System.NonSerialized]
    public static readonly int kaCarUpgrade_SIZE = 9;
    [System.NonSerialized]
    public static readonly int kaEmpty_SIZE         = 4;
    [System.NonSerialized]
    public static readonly int kaDeviceMode_SIZE = 66;
    [System.NonSerialized]
    public static readonly int kaItemCount_SIZE = 4;
    [System.NonSerialized]
    public static readonly int uchArrVersion_SIZE = 4;
    [System.NonSerialized]
    public static readonly int uchArrFirstGameLoseCount_SIZE = 4;
    [System.NonSerialized]
    public static readonly int uchArrPackageSignature_SIZE = 16;
    
    public C2G_UploadUserInfo()
    {
        kaCarUnLock             = new byte[kaCarUnlock_SIZE];
        kaCarUpgrade            = new byte[kaCarUpgrade_SIZE];
        kaItemCount             = new byte[kaItemCount_SIZE];
        kaDeviceMode            = new byte[kaDeviceMode_SIZE];
        uchArrVersion   = new byte[uchArrVersion_SIZE];
        uchArrFirstGameLoseCount = new byte[uchArrFirstGameLoseCount_SIZE];
        uchArrPackageSignature   = new byte[uchArrPackageSignature_SIZE];
        // This constructor never writes kaEmpty, so it stays four zero bytes.
        kaEmpty                 = new byte[kaEmpty_SIZE];
        
        // Bytes 64 and 65 are cleared after the copy, so the 66-byte device model buffer always
        // ends in two zero bytes however long the model string is.
        StringEx.ToUnicodeByte(UnityEngine.SystemInfo.deviceModel, kaDeviceMode);
        kaDeviceMode[64] = 0;
        kaDeviceMode[65] = 0;
        unPurchaseMoneyCount = ConsumeManager.Instance().GetPurchaseCount();
        uchUnlockAllMap = MapInfoManager.Instance().GetUnlockAllMap();
        uchEnterGameTimes = PlayerInfoManager.Instance().GetEnterGameTimeCount();
        uchFirstGameLoseTimes = CareerManager.Instance().GetLoseFirstGame();
        uchCareerPlayTimes = CareerManager.Instance().GetTotoalPlay();
        uchQuickPlayTimes = QuickMatchManager.Instance().GetTotalPlay();
        kaCarUpgrade = GarageManager.Instance().GetCarLvl(DataDef.CARCNT);
        kaCarUnLock = GarageManager.Instance().GetBuyCarList(DataDef.CARCNT);
        kaItemCount = PlayerInfoManager.Instance().GetBuyPropCount();
        unOpenChestTimes = ChestManager.Instance().GetOpenChestTimes();
        unChanllengeRankTimes = PlayerRankerManager.Instance().GetChanllengeTimes();
        unTotalPlayTime = PlayerInfoManager.Instance().GetTotalTime();
        uchArrVersion = VersionManager.Instance().GetVersion();
        uchArrFirstGameLoseCount = CareerManager.Instance().GetLoseFirstGameLevelCount();
        // Only a non-empty signature is decoded. With no signature the zeroed 16-byte buffer
        // stays, and a null decode result is replaced by a fresh zeroed array.
        string content = ConsumeManager.Instance().GetSignature();
        UnityEngine.Debug.LogError( "GetSignature1:" + content );
        if( !string.IsNullOrEmpty( content ) )
        {
            uchArrPackageSignature = Public_tools.Tool_Functions.HexNumberToByte( content ); 
        }
        if( null == uchArrPackageSignature )
            uchArrPackageSignature   = new byte[uchArrPackageSignature_SIZE];
    }
}
