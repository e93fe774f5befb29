/*
 * Builds the score upload and defines the rank entries and empty requests around it. A
 * C2G_UploadScore snapshots race details from the ranker, garage and scene managers when it is
 * constructed. SetData then adds the name, mobile and score. Encode must run last because it
 * hashes those values into caVerify.
 */
using System;
using Boo.Lang;

[System.Serializable]
public class C2G_UploadScore : NetData
{
    public byte[]   caName;
    public byte[]   caMobile;
    public uint     unScore;
    
    //新增分数验证
    public uint     unMapId;
    public byte     uchLap;
    public uint     unCarId;
    public byte     uchCarLevel;
    public uint     unCarScore;
    public ushort   ushTotalMoney;
    public ushort   ushGetMoneyCount;
    public ushort   ushUseItemCount;
    public ushort   ushHitHinderCount;
    public uint     unRaceTime; 
    public byte[]  caVerify; //-- 用于服务器验证包体完整性的md5字符串

    [System.NonSerialized]
    public static readonly int caName_SIZE   = 34;
    [System.NonSerialized]
    public static readonly int caMobile_SIZE = 30;
    [System.NonSerialized]
    public static readonly int caVerify_SIZE = 16;


    public C2G_UploadScore()
    {
        caName     = new byte[caName_SIZE];
        caMobile   = new byte[caMobile_SIZE];
        caVerify   = new byte[caVerify_SIZE];
        
        PlayerActionRecorder recorder = PlayerRankerManager.Instance().GetRecorder();
        // Without a recorder every race field below keeps its default of 0, so only the name,
        // mobile and score carry data.
        if(null != recorder)
        {
            unMapId = PlayerRankerManager.Instance().GetMapId();
            uchLap = (byte)PlayerRankerManager.Instance().GetLaps();
            
            int CarId = GarageManager.Instance().GetSelectedCarId();
            unCarId = (uint)CarId;
            uchCarLevel = Convert.ToByte(GarageManager.Instance().GetCurrCarLevel(CarId));
            unCarScore = (uint)recorder.GetCarBaseScore();
            // Total gold is gold per lap times laps: 120 per lap over 3 laps gives 360. The ushort
            // cast keeps only the low 16 bits of a larger product.
            ushTotalMoney = (ushort)(RandomSceneItemManager.Instance().GetTotalGoldInLap() * PlayerRankerManager.Instance().GetLaps());
            ushGetMoneyCount = (ushort)recorder.GetMoneyCount();
            ushUseItemCount = (ushort)recorder.GetUseItemCount();
            ushHitHinderCount = (ushort)recorder.GetHitHinderCount();
            unRaceTime = PlayerRankerManager.Instance().GetRaceTime();
        }
    }
    
    public virtual void SetData(String name, string mobile, uint score)
    {
        StringEx.ToUnicodeByte(name, caName);
        // A null mobile and an empty one both become String.Empty before writing.
        if(String.IsNullOrEmpty(mobile))
            StringEx.ToUnicodeByte(String.Empty, caMobile);
        else
            StringEx.ToUnicodeByte(mobile, caMobile);
        
        unScore = score;
    }
    
    public virtual void Encode(string str)
    {
        // Appends each field's decimal text in this fixed order with no separators, then str, and
        // hashes the result into the 16-byte caVerify. With score 1500, map 2 and lap 3 the string
        // starts 150023, so reordering the appends or changing any field changes the digest.
        String  encodeStr = String.Empty;
        
        encodeStr += unScore;
        encodeStr += unMapId;
        encodeStr += uchLap;
        encodeStr += unCarId;
        encodeStr += uchCarLevel;
        encodeStr += unCarScore;
        encodeStr += ushTotalMoney;
        encodeStr += ushGetMoneyCount;
        encodeStr += ushUseItemCount;
        encodeStr += ushHitHinderCount;
        encodeStr += unRaceTime;
        encodeStr += str;
        
        Encrypt.ToMD5_16(encodeStr, caVerify);
    }
}

[System.Serializable]
public class G2C_UploadScore : NetData
{
    
}


[System.Serializable]
public class C2G_TopList : NetData
{

}


[System.Serializable]
public class RankInfo : NetData
{
    public byte[]   caName;
    public uint     unScore;
    //新增, 排行
    public uint     unRanking;
    
    [System.NonSerialized]
    public static readonly int caName_SIZE = 34;
    
    public RankInfo()
    {
        caName = new byte[caName_SIZE];
    }
    
    /// <summary>
    /// Fills only caName and unScore; unRanking keeps its current value.
    /// </summary>
    public virtual void SetData(String name, uint score)
    {
        StringEx.ToUnicodeByte(name, caName);
        
        unScore = score;
    }
    
    public virtual String GetName()
    {
        String name = StringEx.FromUnicodeByte(caName);
        return name;
    }

    public virtual UInt32 GetScore()
    {
        return unScore;
    }
    
    
    public virtual uint GetRank()
    {
        return unRanking;
    }
    
}
