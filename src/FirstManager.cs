/*
 * Runs the start-up work as a singleton: the first-run gift, fetching goods, loading the identity
 * code, SDK setup and the check-in reward, in that order.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FirstManager
{
    [System.Serializable]
    class DeadLine
    {
        public int mYear;
        public int mMonth;
        public int mDay;
    }

    private readonly string CONFIG_PATH;
    [NonSerialized]
    private static FirstManager mInstance;
    private DeadLine mDeadLine;

    /// <summary>
    /// The constructor runs LoadConfig, so the package name is fetched as soon as the singleton is
    /// first requested.
    /// </summary>
    public FirstManager()
    {
        CONFIG_PATH = "config/GameParamConfig.csv";

        LoadConfig();
    }

    public static FirstManager Instance()
    {
        if (mInstance == null)
        {
            mInstance = new FirstManager();
        }

        return mInstance;
    }

    /// <summary>
    /// Order: the starting grant on the very first start, server goods, then the IMSI load, then
    /// SDK init and callbacks, then the check-in reward of this entry.
    /// </summary>
    public virtual  void FirstLoadToDo()
    {
        // The gift is granted only while IsPresentInitGift is false, so later starts skip it.
        if (!PlayerInfoManager.Instance().IsPresentInitGift())
            PlayerInfoManager.Instance().PresentInitGift();
        ConnectToServer();
        GetIMSI();
        InitSDK();
        GetRecheckInReward();
    }

    void InitSDK()
    {
        SystemCaller.Instance().InitSDK();
        SystemCaller.Instance().SetupCallbackInfo();
    }

    void LoadConfig()
    {
       // The package name is fetched and the return value is discarded.
       SystemCaller.Instance().GetPackageName(); //取包名
    }

    void  GetIMSI()
    {
        PlayerRankerManager.Instance().LoadIMSICode();
    }

    public virtual void  GetRecheckInReward()
    {
        // This entry's time is recorded before the reward check runs.
        Singleton<CheckInManager>.Instance().UpdateEnterTime();
        Singleton<CheckInManager>.Instance().CheckEnterReward();
    }

    void  CheckVersion()
    {
        if (null != mDeadLine)
        {
            if (TimeHelper.CompareNowToTime(mDeadLine.mYear, mDeadLine.mMonth, mDeadLine.mDay))
            {
                LoginManager.Instance().ShutDown();
            }
        }
        else
        {
            LoginManager.Instance().ShutDown();
        }
    }

    public virtual  void  ConnectToServer()
    {
        CheatManager.Instance().GetGoods();
    }
}
