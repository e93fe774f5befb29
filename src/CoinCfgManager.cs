/*
 * Loads purchasable coin packs from XML into a dictionary keyed by IAP code, then returns the
 * unlocked packs or picks a pack that covers a shortfall. Initialize must run the load before the
 * queries return anything.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CoinCfg
{
    public uint mIAPCode;
    public EGemState mState;
    public int mDescribe;
    public string mPriceDesc;
    public string mDecountDesc;
    public string mDecountCntDesc;
    public string mCoinBgPath;
    public string mPayBgPath;

    /// <summary>
    /// Packs start locked, with empty texts and paths. mDescribe stays 0 unless a Describe node is
    /// present.
    /// </summary>
    public CoinCfg()
    {
        mState = EGemState.State_Lock;
        mPriceDesc = string.Empty;
        mDecountDesc = string.Empty;
        mDecountCntDesc = string.Empty;
        mCoinBgPath = string.Empty;
        mPayBgPath = string.Empty;
    }
}

[System.Serializable]
public class CoinCfgManager
{
    private readonly string COIN_CFG_PATH;
    [System.NonSerialized]
    private static CoinCfgManager mInstance;

    protected Dictionary<uint, CoinCfg> mCoinCfgDic;

    public CoinCfgManager()
    {
        COIN_CFG_PATH = "config/CoinCfg/CoinCfg";

        mCoinCfgDic = new Dictionary<uint, CoinCfg>();
    }

    public static CoinCfgManager Instance()
    {
        if (mInstance == null)
        {
            mInstance = new CoinCfgManager();
        }

        return mInstance;
    }

    public virtual void  Initialize()
    {
        LoadCoinCfg();
    }

    /// <summary>
    /// Builds a new list on each call that holds only packs in State_Unlock; null entries are
    /// skipped.
    /// </summary>
    public virtual List<CoinCfg> GetValidCfgList()
    {
        List<CoinCfg> result = new List<CoinCfg>();
        foreach (CoinCfg data in mCoinCfgDic.Values)
        {
            if (null == data || data.mState != EGemState.State_Unlock)
            {
                continue;
            }

            result.Add(data);
        }

        return result;
    }

    /// <summary>
    /// Returns the live dictionary, so changes made by callers affect later queries.
    /// </summary>
    public virtual Dictionary<uint, CoinCfg> GetCoinCfgDic()
    {
        return mCoinCfgDic;
    }

    /// <summary>
    /// Walks the packs in the dictionary's enumeration order and returns the first whose mDescribe
    /// times 10000 covers deltaGem; for example, mDescribe 5 covers up to 50000. If no pack covers
    /// it, the last code visited is returned, or 0 when there are no packs.
    /// </summary>
    public virtual int GetTheFitableMeal(int deltaGem)
    {
        int result = 0;
        foreach (CoinCfg data in mCoinCfgDic.Values)
        {
            if (deltaGem <= data.mDescribe * 10000)
            {
                return (int)data.mIAPCode;
            }
            result = (int)data.mIAPCode;
        }

        return result; //大于所有的档位，那么选择最后一个档位
    }

    void  LoadCoinCfg()
    {
        ConfigXml xml = new ConfigXml(COIN_CFG_PATH);
        if ( !xml.IsValid())
		{
			return;
		}
		if( !xml.FindNode("COINCFG") )
		{
            return;
		}		
		if( !xml.IntoNode() )
		{
			return;
		}

	    while(xml.FindNode("ELEM"))
	    {
	        uint iap_Id = xml.GetAttrib_UInt("iap");
            uint state = xml.GetAttrib_UInt("state");
            // The IAP code and state are read before IntoNode, which moves the cursor inside the
            // element; an IAP of 0 skips the entry without entering it.
            if(0 == iap_Id || !xml.IntoNode())
				continue;
            CoinCfg cfg = new CoinCfg();
            //获取iap编码
            cfg.mIAPCode = iap_Id;
            //这个编码是否可以购买，解锁状态
            cfg.mState = (EGemState)state;
            
            // Each child node is optional, and a missing one keeps the constructor default.
            if (xml.FindNode("Describe"))
                cfg.mDescribe = xml.GetData_Int();
            if (xml.FindNode("PriceDesc"))
                //真实花费
                cfg.mPriceDesc = xml.GetData();
            if (xml.FindNode("DecountDesc"))
                //折扣文字
                cfg.mDecountDesc = xml.GetData();
            if (xml.FindNode("DecountCnt"))
                //折扣文字2
                cfg.mDecountCntDesc = xml.GetData();
            if (xml.FindNode("PayTexture"))
                //支付方式框框的底
                cfg.mPayBgPath = xml.GetData();
            if (xml.FindNode("BGTexture"))
                //底上的钻石的图片
                cfg.mCoinBgPath = xml.GetData();

            // Dictionary.Add throws on a repeated IAP code, which ends the load at that point.
            mCoinCfgDic.Add(cfg.mIAPCode, cfg);
            xml.OutNode();
	    }
    }
}
