/*
 * Decides when to offer a test drive of the single car named in a CSV config, together with a
 * career range. CheckRemindTestDrive counts qualifying checks, and BeginDetect moves that count
 * into mLoseTimes. GetTestCarId then hands out the car and marks it pending, and ResetTestDrive
 * saves the car id so that CanTestDrive rejects it afterwards. Listeners are notified with
 * unregistering deferred during the loop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class TestDriveManager {
	
	[Serializable]
	private class TestDriveData
	{
		public int mFromCareerLevel;
		public int mFromCareerChild;
		public int mToCareerLevel;
		public int mToCareerChild;
		public int mTestCarId;
	}

	[NonSerialized]
	private static TestDriveManager mInstance;
	
	//路径
	private readonly string CONFIG_PATH =  "config/testDriveConfig/testDriveConfig.csv";
	//存储标签
	private readonly string SAVE_KEY = "testDriveCar";
	//输时次数
	private readonly int TOTAL_LOSE_TIME = 1;
	
	//已试驾过的车ID
	private int mTestDriverLock;
	//是否下次试驾
	private bool mIsNextTestDrive;
	//数据
	private TestDriveData mDriveData;

	//输的次数
	private int mLoseTimes;
	
	//是否开始检测
	private bool mStartDetect;

	//是否希望下一次试驾（触发提示）
	private bool mIWantTestDrive;

	//触发检测间隔
	private int mCheckLoseTimes;

	//通知列表
	protected List<ITestDrive> mNotifyList;
	//等待注销的列表
	protected List<ITestDrive> mPendingDelList;
	protected bool mLockNotify;

	public TestDriveManager()
	{
		mNotifyList = new List<ITestDrive> ();
		mPendingDelList = new List<ITestDrive>();
		mDriveData = new TestDriveData ();

		// The last test-driven car id, 0 when none is saved; it survives restarts and blocks that
		// car from being offered again.
		mTestDriverLock = PlayerSettingsManager.Instance ().GetInt (SAVE_KEY, 0);

		// If the CSV cannot be read, every range value and the car id stay 0.
		LoadConfig ();
	}
	public static TestDriveManager Instance()
	{
		if( null == mInstance )
			mInstance = new TestDriveManager();
		return mInstance;
	}

	# region 注册通知
	
	//注册通知
	public virtual void RegisterNotify(ITestDrive notify)
	{
		if (!mNotifyList.Contains(notify))
			mNotifyList.Add(notify);        
	}
	//注销通知
	public virtual void UnRegisterNotify(ITestDrive notify)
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

	# endregion
	
	//开始
	void BeginNotify()
	{
		mLockNotify = true;
	}
	//结束
	void EndNotify()
	{
		mLockNotify = false;
		if( mPendingDelList.Count > 0 )
		{
			for (int i = 0; i < mPendingDelList.Count; i++ )
			{
				if (mNotifyList.Contains(mPendingDelList[i]))
					mNotifyList.Remove(mPendingDelList[i]);
			}
			mPendingDelList.Clear();
		}
	}

	# region 业务方法

	//开始试驾
	public virtual void BeginTestDrive()
	{
		BeginNotify ();
		for (int i = 0; i < mNotifyList.Count; i++)
			mNotifyList [i].AcceptTestDrive ();
		EndNotify ();
	}

	//开始检测
	public virtual void BeginDetect(CareerChildData childData)
	{
			// Moves the counter from CheckRemindTestDrive into mLoseTimes and restarts the count.
			mLoseTimes = mCheckLoseTimes;
			mCheckLoseTimes = 0;
	}

	//是否可试驾
	public virtual bool CanTestDrive(CareerChildData childData)
	{
		// Eligible only when the car is not owned, not already test-driven, and the career
		// position lies in the range. At the boundary levels the child id is compared with the
		// configured child minus 1. With from (2,3) and to (4,1), level 2 child 1 fails, level 2
		// child 2 passes, level 4 child 0 passes and level 4 child 1 fails.
		if( mDriveData != null &&childData != null && !GarageManager.Instance().IsBuyCar(mDriveData.mTestCarId) && mDriveData.mTestCarId != mTestDriverLock)
		if( childData.mCareerLevel >= mDriveData.mFromCareerLevel && childData.mCareerLevel <= mDriveData.mToCareerLevel )
		if(!( childData.mCareerLevel == mDriveData.mFromCareerLevel && childData.mChildId < mDriveData.mFromCareerChild - 1 ))
		if(!( childData.mCareerLevel == mDriveData.mToCareerLevel && childData.mChildId > mDriveData.mToCareerChild - 1 ))
		return true;

		return false;
	}

	//获取车ID
	public virtual int GetTestCarId(CareerChildData childData)
	{
		// Eligibility uses CareerManager's last career child data and needs at least one counted
		// loss passed on by BeginDetect; a returned id marks the drive as pending for
		// ResetTestDrive.
		if( mDriveData != null && CanTestDrive(CareerManager.Instance().GetLastCareerChildData()) && mLoseTimes >= TOTAL_LOSE_TIME && mDriveData.mTestCarId != mTestDriverLock )
		{
			mIsNextTestDrive = true;
			return mDriveData.mTestCarId;
		}
		else
		{
			mStartDetect = false;
			return 0;
		}
	}

	//当前是否可以试驾
	public virtual bool GetCurrentCanTestDrive()
	{
		if(mIsNextTestDrive)
		if (CanTestDrive (CareerManager.Instance ().GetLastCareerChildData ()))
			return true;
		
		return false;
	}

	//重置数据
	public virtual bool ResetTestDrive()
	{
		// Only a pending, still-eligible drive is used up. Its car id is then saved as the lock
		// and both counters are reset.
		if(GetCurrentCanTestDrive ())
		{
			mIsNextTestDrive = false;
			if( mDriveData != null )
			{
				mTestDriverLock = mDriveData.mTestCarId;
				mLoseTimes = 0;
				mCheckLoseTimes = 0;
				PlayerSettingsManager.Instance().SetInt(SAVE_KEY, mTestDriverLock);
				//主页提示
				if( !GarageManager.Instance().IsBuyCar(mTestDriverLock) && PlayerInfoManager.Instance().IsShowHighCarBag() )
					PlayerInfoManager.Instance().RemindCar();
				
				return true;
			}
		}
		return false;
	}

	//检查提示弹框
	public virtual bool CheckRemindTestDrive(CareerChildData childData)
	{
		 mStartDetect = CanTestDrive(childData);

		// Counts only while no drive is pending and the car is eligible; with TOTAL_LOSE_TIME at
		// 1, the first counted call already returns true.
		if(!mIsNextTestDrive && mStartDetect && mDriveData.mTestCarId != mTestDriverLock) mCheckLoseTimes++;
		else return false;
			
		return mCheckLoseTimes >= TOTAL_LOSE_TIME;
	}

	#endregion
	
	#region 分支方法

	public virtual void SetWantTestDrive(bool want)
	{
		mIWantTestDrive = want;
	}

	#endregion
	
	#region 后继方法
	private void LoadConfig()
	{
		Csv cfgCsv = new Csv(CONFIG_PATH);
		if (!cfgCsv.CanRead())
			return;
		mDriveData.mFromCareerLevel = cfgCsv.ReadInt();
		mDriveData.mFromCareerChild = cfgCsv.ReadInt();
		mDriveData.mToCareerLevel = cfgCsv.ReadInt();
		mDriveData.mToCareerChild = cfgCsv.ReadInt();
		mDriveData.mTestCarId = cfgCsv.ReadInt();
		cfgCsv.Close();
		cfgCsv = null;
	}
	#endregion
}
