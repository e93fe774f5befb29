/*
 * Keeps the player's car-fragment count, saves it in player settings and tells listeners each time
 * it changes. It also exchanges fragments for cars listed in an XML table. Initialize loads the
 * table and the saved count; until it runs, the count is 0 and no car qualifies. Every count
 * change goes through SetCurFragmentCnt, which saves first and then broadcasts under a lock that
 * holds back unregistering.
 */
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class FragmentCfg
{
    /// <summary>
    /// Holds the car id and the number of fragments it costs. FragmentManager fills mFragmentCnt
    /// from the car's price.
    /// </summary>
    public uint mCarID;
    public uint mFragmentCnt;
	public FragmentCfg()
    {
        
    }
	
    public virtual void Fragment()
    {
    }
}

[System.Serializable]
public class FragmentManager
{
	[System.NonSerialized]
    private static FragmentManager mInstance;
   
    private readonly string FragmentCfg;
    private 	List<IFragment> 				mNotifyList;
    private 	List<IFragment> 				mPendingDelList;
    
    private bool 								mLockNotify;

    [System.NonSerialized]
    private const string 						FRAGMENT_CUR_CNT = "FragmentCurCnt";
    /// <summary>
    /// Keyed by car id; a car counts as a fragment car only when its id is a key here.
    /// </summary>
    protected 	Dictionary<uint, FragmentCfg> 	mFragmentCfgDic;

    //当前碎片数量
    private uint 								mCurFragmentCnt;

    public FragmentManager()
    {
        FragmentCfg = "config/FragmentCfg/FragmentCfg";
      
        mNotifyList = new List<IFragment>();
        mPendingDelList = new List<IFragment>();

        mFragmentCfgDic = new Dictionary<uint, FragmentCfg>();
			
    }

    public static		FragmentManager 		Instance()
    {
        if (null == mInstance)
        {
            mInstance = new FragmentManager();
        }

        return mInstance;
    }

    public virtual  void Initialize()
    {
        LoadFragmentCfg();

        //载入数据
        mCurFragmentCnt = PlayerSettingsManager.Instance().GetUInt(FRAGMENT_CUR_CNT);
    }


    #region 回调

    public virtual void RegisterNotify(IFragment notify)
    {
        if(!mNotifyList.Contains(notify))
        {
            mNotifyList.Add(notify);
        }
    }

    /// <summary>
    /// A removal during a broadcast is queued and applied in EndNotify, so the index loop in
    /// SetCurFragmentCnt does not skip a listener.
    /// </summary>
    public virtual void UnRegisterNotify(IFragment notify)
    {
        if(!mLockNotify)
        { 
            if(mNotifyList.Contains(notify))
            {
                mNotifyList.Remove(notify);
            }
        }
        else
        {
            if(!mPendingDelList.Contains(notify))
            {
                mPendingDelList.Add(notify);
            }
        }
    }

    void BeginNotify()
    {
        mLockNotify = true;
    }

    /// <summary>
    /// The lock is cleared before the queued removals run, and the queue is emptied afterwards.
    /// </summary>
    void EndNotify()
    {
        mLockNotify = false;

        if(mPendingDelList.Count > 0)
        {
            for(int i = 0;i < mPendingDelList.Count; i++)
            {
                if (mNotifyList.Contains(mPendingDelList[i]))
                {
                    mNotifyList.Remove(mPendingDelList[i]);
                }
            }

            mPendingDelList.Clear();
        }
    }
    #endregion
    

    /// <summary>
    /// 获得当前碎片数
    /// </summary>
    /// <returns></returns>
    public virtual  uint GetCurFragmentCnt()
    {
        return mCurFragmentCnt;
    }

    /// <summary>
    /// 保存碎片数
    /// </summary>
    public virtual  void SaveFragmentCnt()
    {
        PlayerSettingsManager.Instance().SetUInt(FRAGMENT_CUR_CNT, mCurFragmentCnt);
    }

    /// <summary>
    /// 设置当前碎片数目
    /// </summary>
    /// <param name="cnt"></param>
    public virtual void  SetCurFragmentCnt(uint cnt)
    {
        // The count is saved before listeners are notified, so any listener that reads settings
        // sees the new count.
        mCurFragmentCnt = cnt;

        SaveFragmentCnt();

        BeginNotify();

        for(int i = 0; i < mNotifyList.Count; i++)
        {
            mNotifyList[i].OnChangeFragment((int)mCurFragmentCnt);
        }

        EndNotify();
    }

    public virtual void  AddFragmentCnt(int cnt)
    {
        // A decrease larger than the current stock is rejected so the uint never wraps. With 5
        // fragments, -7 logs an error and changes nothing, while -3 leaves 2.
        if (cnt < 0 && -cnt > (int)mCurFragmentCnt)
        {
            Debug.LogError("AddFragmentCnt error!~");
            return;
        }

        SetCurFragmentCnt((uint)((int)mCurFragmentCnt + cnt));
    }

    public virtual int GetTotalFragmentCarID()
    {
        return  12008;
    }

    /// <summary>
    /// A car that is not in the table, or a stock that is too small, returns false with no changes.
    /// </summary>
    public virtual bool  DoExchangeCar(uint carID)
    {
        //判断马车是否支持碎片兑换
        if(!FragmentManager.Instance().IsFragmentCar(carID))
        {
            return false;
        }

        //获取本地碎片和碎片数量
        uint curCnt = FragmentManager.Instance().GetCurFragmentCnt();
        uint needCnt = FragmentManager.Instance().GetCarFragmentCnt(carID);

        if (curCnt < needCnt)
        {
            return false;
        }

        // Fragments are deducted before the car is added. If GarageManager refuses the car, the
        // old count is restored, so listeners see two changes and the count ends where it began.
        SetCurFragmentCnt(curCnt-needCnt);
        if (GarageManager.Instance().AddBuyCar((int) carID))
        {
            return true;
        }
            
        SetCurFragmentCnt(curCnt);
        return false;
    }

    public virtual bool  IsFragmentCar(uint carID)
    {
        return mFragmentCfgDic.ContainsKey(carID);
    }

    public virtual uint GetCarFragmentCnt(uint carID)
    {
        // A car that is not a fragment car logs an error and returns 0.
        if (IsFragmentCar(carID))
        {
            return mFragmentCfgDic[carID].mFragmentCnt;
        }

        Debug.LogError("GetCarFragmentCnt Error!~This Car is not Fragment Car!");
        return  0;
    }

    // 装载配置
    void  LoadFragmentCfg()
    {
        // Clearing first means a repeated load replaces the table instead of adding to it.
        mFragmentCfgDic.Clear();
        
        var xml = new ConfigXml(FragmentCfg);
        if (!xml.IsValid())
        {
          return;  
        }

        if (!xml.FindNode("FragmentCfg"))
        {
            return;
        }

        if (!xml.IntoNode())
        {
            return;   
        }

        while (xml.FindNode("ELEM"))
        {
            FragmentCfg data = new FragmentCfg();
            data.mCarID = xml.GetAttrib_UInt("CarID");
            var carData = Singleton<CraftDataManager>.Instance().GetData((int) data.mCarID);
            // The fragment cost is the car's mCarPrice from the craft data. When no car data
            // exists, the entry is still added with a cost of 0, and a repeated CarID makes
            // Dictionary.Add throw.
            if (carData != null)
                data.mFragmentCnt = (uint)carData.mCarPrice;
            else
            {
                Debug.LogError("missing fragment car prize!~");
            }
            mFragmentCfgDic.Add(data.mCarID, data);
        }
    }
}
