/*
 * Defines the request and response messages for the lottery chest, the chest winner form, the
 * winner list, the rank info and the top list. Request types with no fields go out as empty
 * NetData bodies. Response types hold fixed-size byte buffers and nested NetData objects that
 * their constructors allocate up front. Text is decoded through StringEx.FromUnicodeByte, and the
 * array getters return the stored arrays themselves.
 */
using System;
using Boo.Lang;

/// <summary>
/// Holds the prize text in a 256-byte buffer, plus the prize id.
/// </summary>
[System.Serializable]
public class LotteryChestInfo : NetData
{
    public byte[] caInfo;
    [System.NonSerialized]
    public static readonly int caInfo_SIZE = 256;
    public uint unPrizeId;


    public LotteryChestInfo()
    {
        caInfo = new byte[caInfo_SIZE];
    }


    /// <summary>
    /// Decodes the 256-byte caInfo buffer into a string on each call.
    /// </summary>
    public virtual String GetInfo()
    {
        return StringEx.FromUnicodeByte(caInfo);
    }


    /// <summary>
    /// Returns the constant 0 whatever the message held.
    /// </summary>
    public virtual int GetNum()
    {
        return 0;
    }

    public virtual uint GetPrizeId()
    {
        return unPrizeId;
    }
}


/// <summary>
/// One awarded item: an id, a 32-byte description, a count and an item type, each exposed by a
/// plain getter.
/// </summary>
[System.Serializable]
public class LCAwardUnit : NetData
{
    public uint       unId;
    public byte[]     caDes;
    public uint       unCnt;
    public uint       unItemType;
    [System.NonSerialized]
    public static readonly int caDes_SIZE = 32;

    public LCAwardUnit()
    {
        caDes = new byte[caDes_SIZE];
    }
    
    public virtual uint GetId()
    {
        return unId;
    }
    
    public virtual string GetDesc()
    {
        return StringEx.FromUnicodeByte(caDes);
    }
    
    public virtual uint GetCnt()
    {
        return unCnt;
    }
    public virtual uint GetItemType()
    {
        return unItemType;
    }

}


[System.Serializable]
public class C2G_GetLotteryChestInfo : NetData
{

}


[System.Serializable]
public class G2C_GetLotteryChestInfo : NetData
{
    /// <summary>
    /// Created in the constructor, so GetPrizeId can read it without a null check unless the field
    /// is later set to null.
    /// </summary>
    public LotteryChestInfo kInfo;
    
    public G2C_GetLotteryChestInfo()
    {
        kInfo = new LotteryChestInfo();
    }
    
    public virtual uint GetPrizeId()
    {
        return kInfo.GetPrizeId();
    }
}


[System.Serializable]
public class C2G_OpenLotteryChest : NetData
{
    public uint unCoin;

    /// <summary>
    /// Leaves unCoin at 0; the other constructor sets the coin amount to send.
    /// </summary>
    public C2G_OpenLotteryChest()
    {	
    }	
    
    public C2G_OpenLotteryChest(uint coin)
    {
        unCoin = coin;
    }
}


[System.Serializable]
public class G2C_OpenLotteryChest : NetData
{
    public uint unCoin;
    public LCAwardUnit  kAward;
    public byte[]       caWinDest;
    
    
    [System.NonSerialized]
    public static readonly int caWinDest_SIZE = 256;
    
    
    /// <summary>
    /// Both the award and the 256-byte destination text are allocated here, so GetUnit and
    /// GetWinDest work on a new instance.
    /// </summary>
    public G2C_OpenLotteryChest()
    {
        kAward = new LCAwardUnit();
        caWinDest = new byte[caWinDest_SIZE];
    }
    
    public virtual uint GetCoin()
    {
        return unCoin;
    }
    
    public virtual LCAwardUnit GetUnit()
    {
        return kAward;
    }

    public virtual int GetRewardId()
    {
        // Returns 0 when there is no award. Otherwise the uint id is cast to int, which wraps
        // above int.MaxValue, so an id of 4294967295 comes back as -1.
        return (int)(kAward==null?0: kAward.GetId()); 
    }

    public virtual String GetWinDest()
    {
        return StringEx.FromUnicodeByte(caWinDest);
    }
}


[System.Serializable]
public class C2G_UploadChestWinInfo : NetData
{
    /// <summary>
    /// 30 bytes for the mobile number, the same width as the mobile buffers in WinnerInfo and
    /// G2C_TopList.
    /// </summary>
    public byte[] caMobile;
    [System.NonSerialized]
    public static readonly int caMobile_SIZE = 30;
    
    public C2G_UploadChestWinInfo()
    {
        caMobile   = new byte[caMobile_SIZE];
    }
    
    /// <summary>
    /// Writes the number into the 30-byte caMobile buffer that the constructor allocated.
    /// </summary>
    public virtual void SetMobileNum(string number)
    {
        StringEx.ToUnicodeByte(number, caMobile);
    }
}

[System.Serializable]
public class G2C_UploadChestWinInfo : NetData
{
}


/// <summary>
/// One winner row: the ranking plus name, mobile and award text in 34-, 30- and 34-byte buffers,
/// each decoded by its getter.
/// </summary>
[System.Serializable]
public class WinnerInfo : NetData
{
    public uint mRanking;   //-- 中奖名次
    public byte[] mCaName;
    public byte[] mCaMobile;
    public byte[] mCaAward;
    
    [System.NonSerialized]
    public static readonly int mCaName_SIZE = 34;
    [System.NonSerialized]
    public static readonly int mCaMobile_SIZE = 30;  
    [System.NonSerialized]
    public static readonly int mCaAward_SIZE = 34;
    
    public WinnerInfo()
    {
        mCaName = new byte[mCaName_SIZE];
        mCaMobile = new byte[mCaMobile_SIZE];
        mCaAward = new byte[mCaAward_SIZE];
    }
    
    public virtual uint GetRanking()
    {
        return mRanking;
    }
    
    public virtual String GetWinnerName()
    {
        return StringEx.FromUnicodeByte(mCaName);
    }

    public virtual String GetWinnerMobile()
    {
        return StringEx.FromUnicodeByte(mCaMobile);
    }

    public virtual String GetWinnerAward()
    {
        return StringEx.FromUnicodeByte(mCaAward);
    }
}


[System.Serializable]
public class C2G_GetRankInfo : NetData
{
}

/// <summary>
/// The Title getters read the mDesc fields and the Info getters read the mPromote fields, so the
/// names differ between storage and access.
/// </summary>
[System.Serializable]
public class G2C_GetRankInfo : NetData
{
    public byte mDescFontSize;
    public byte[] mCaDesc;
    public byte mPromoteFontSize;
    public byte[] mCaPromote;
    public uint mKindId;
    public uint mMapId;
    public uint mCarId;
    public byte mLaps;
    
    [System.NonSerialized]
    public static readonly int caRankDesc_SIZE = 256;
    [System.NonSerialized]
    public static readonly int caRankPro_SIZE = 256;
    
    public G2C_GetRankInfo()
    {
        mCaDesc = new byte[caRankDesc_SIZE];
        mCaPromote = new byte[caRankPro_SIZE];
    }
    
    public virtual int GetTitleFontSize()
    {  
        return mDescFontSize; 
    }
    
    public virtual String GetTitle()
    {
        return StringEx.FromUnicodeByte(mCaDesc);
    }
    
    public virtual int GetInfoFontSize()
    {
        return mPromoteFontSize;
    }
    
    public virtual String GetInfo()
    {
        return StringEx.FromUnicodeByte(mCaPromote);
    }

    public virtual uint GetKindId()
    {
        return mKindId; 
    }

    public virtual uint GetMapId()
    {
        return mMapId;
    }
  
    public virtual uint GetCarId()
    {
        return mCarId;
    }
    
    /// <summary>
    /// Widens the one-byte lap count to uint, so the value is always 0 to 255.
    /// </summary>
    public virtual uint GetLaps()
    {
        return mLaps;
    }
}


[System.Serializable]
public class C2G_WinnerList : NetData
{
}


[System.Serializable]
public class G2C_WinnerList : NetData
{
    public byte mAction;
    public byte[] mWinnerMsg;
    public byte[] mWinnerLink;
    public WinnerInfo[] mkaWinnerList;

    [System.NonSerialized]
    public static readonly int caWinnerList_SIZE = 30;
    [System.NonSerialized]
    public static readonly int caWinnerMsg_SIZE = 256;
    [System.NonSerialized]
    public static readonly int caWinnerLink_SIZE = 512;
    
    public G2C_WinnerList()
    {
        mWinnerMsg = new byte[caWinnerMsg_SIZE];
        mWinnerLink = new byte[caWinnerLink_SIZE];
        // Only the array is created here, and its 30 slots hold null until filled, so
        // GetWinnerList can return null entries.
        mkaWinnerList = new WinnerInfo[ caWinnerList_SIZE ];
    }
    
    public virtual int GetAction()
    {
        return mAction;
    }    

    public virtual String GetWinnerMsg()
    {
        return StringEx.FromUnicodeByte(mWinnerMsg);
    }
    
    public virtual String GetWinnerLink()
    {
        return StringEx.FromUnicodeByte(mWinnerLink);
    }    

    public virtual WinnerInfo[] GetWinnerList()
    {
        return mkaWinnerList;
    }
}

/// <summary>
/// Holds the player's own rank, mobile, name and score, plus map, lap and race time fields and a
/// 30-entry ranking.
/// </summary>
[System.Serializable]
public class G2C_TopList : NetData
{
    public uint unRank;
    public byte[] caMobile; 
    public byte[] caName; 
    public uint  unScore; // 10

    //新增,挑战排行榜的个人排名 30
   
    public RankInfo[] kaRanking;

    //新增, 赛道id,圈数,完成比赛时间usigned int
    public uint     mMapId;
    public byte     mLap;
    public uint     mRaceTime;
    
    [System.NonSerialized]
    public static readonly int caMobile_SIZE     = 30;
    [System.NonSerialized]
    public static readonly int caName_SIZE       = 34;
    [System.NonSerialized]
    public static readonly int kaRanking_SIZE    = 30;
    // 这里无法打印包结构出来，因为P2P和Client都有这个包
    //因此这里无法用一些模板，比较笨的办法
    
    //按P2P，Server来
    public G2C_TopList()
    {
        caMobile    = new byte[caMobile_SIZE];
        caName      = new byte[caName_SIZE];
        kaRanking   = new RankInfo[kaRanking_SIZE];
        
        // Every ranking slot gets its own RankInfo, so a new instance hands out no null entries
        // from GetRanking.
        for (int nIndex = 0; nIndex < kaRanking_SIZE; nIndex++)
            kaRanking[nIndex] = new RankInfo();
    }
    
    //新增
    public virtual uint GetMapId()
    {
        return mMapId;
    }
    
    public virtual int GetLap()
    {
        // Widens the byte lap count to int, giving a value from 0 to 255.
        return  Convert.ToInt32(mLap);
    }
    
    public virtual uint GetRaceTime()
    {
        return mRaceTime;
    }
    
    public virtual uint GetRank()
    {
        return unRank;
    }
    
    public virtual String GetMobile()
    {
        return StringEx.FromUnicodeByte(caMobile);
    }
    
    public virtual String GetName()
    {
        return StringEx.FromUnicodeByte(caName);
    }
    
    public virtual uint GetScore()
    {
        return unScore;
    }
    
    /// <summary>
    /// Returns the live array, so changes a caller makes show up in this message.
    /// </summary>
    public virtual RankInfo[] GetRanking()
    {
        return kaRanking;
    }
}
