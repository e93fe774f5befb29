/*
 * Keeps the player's running achievement counters in one AchievementData and forwards changes to
 * AchievementManager. InitAchieveData sets a value silently, SyncAchieveData stores a value and
 * notifies the manager, and IncAndSyncAchieveData reads the current value through
 * GetAchieveDataByType and syncs the sum. One shared instance is created on the first Instance
 * call, and DisableCollector can switch off syncing while InitAchieveData still writes. Each
 * method maps the same ten EAchvDataType values to fields, and any other type is ignored or reads
 * as 0.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
public class AchievementCollector
{
/// <summary>
/// Created lazily by Instance and then shared by every caller.
/// </summary>
[NonSerialized]
private static AchievementCollector mInstance = null;

protected AchievementData mPlayerAchivData = null;

/// <summary>
/// While true, SyncAchieveData, and so IncAndSyncAchieveData, stores nothing and notifies no one;
/// InitAchieveData does not check it.
/// </summary>
protected bool mDisableCollector = false;

public @AchievementCollector()
{
	// Counters start at zero in a fresh AchievementData created here.
	mPlayerAchivData = new AchievementData();
}
public static new AchievementCollector Instance()
{
	// Creates the instance on the first call and returns that same object on every later call.
	if(mInstance == null)
	{
		mInstance = new AchievementCollector();
	}
	return mInstance;
}
public virtual  void  Initialize (){
	
}
public virtual  void  DisableCollector ( bool  disable  ){
	mDisableCollector = disable;	
}
public virtual  void  IncAndSyncAchieveData ( EAchvDataType  type , uint  incData  ){	
	// Adds to the stored value rather than replacing it: with mCoinPick at 10,
	// IncAndSyncAchieveData(DT_CoinPick, 5) syncs 15. For a type the switches do not handle, the
	// read gives 0 and the sync then does nothing.
	SyncAchieveData(type , GetAchieveDataByType(type) + incData);	
	
}
public virtual  void  SyncAchieveData ( EAchvDataType  type , uint  data  ){	
	// The value is stored first and the stored field is then passed to AchievementManager, so the
	// manager sees the value now held here.
	if(mDisableCollector == true){
		return;	
	}
	EAchvDataType eAchvDataType = type;
	switch(eAchvDataType)
	{
	case EAchvDataType.DT_Victor:
		{
			mPlayerAchivData.mVictorCnt = data;
			AchievementManager.Instance().OnSyncAchiveData(type , mPlayerAchivData.mVictorCnt);
			break;
		}
	case EAchvDataType.DT_CoinPick:
		{
			mPlayerAchivData.mCoinPick = data;
			AchievementManager.Instance().OnSyncAchiveData(type , mPlayerAchivData.mCoinPick);	
			break;
		}
	case EAchvDataType.DT_CoinPay:
		{
			mPlayerAchivData.mCoinPay = data;
			AchievementManager.Instance().OnSyncAchiveData(type , mPlayerAchivData.mCoinPay);	
			break;
		}
	case EAchvDataType.DT_UnlockCarCnt:
		{
			mPlayerAchivData.mUnlockCarCnt = data;
			AchievementManager.Instance().OnSyncAchiveData(type , mPlayerAchivData.mUnlockCarCnt);
			break;
		}
	case EAchvDataType.DT_ChestPick:
		{						
			mPlayerAchivData.mChestPick = data;
			AchievementManager.Instance().OnSyncAchiveData(type , mPlayerAchivData.mChestPick);
			break;
		}
	case EAchvDataType.DT_N2OPick:
		{
			mPlayerAchivData.mN2OPick = data;
			AchievementManager.Instance().OnSyncAchiveData(type , mPlayerAchivData.mN2OPick);
			break;
		}
	case EAchvDataType.DT_UseShadowCnt:
		{
			mPlayerAchivData.mUseShadowCnt = data;
			AchievementManager.Instance().OnSyncAchiveData(type , mPlayerAchivData.mUseShadowCnt);
			break;
	    }
	case EAchvDataType.DT_UseMissileCnt:
		{
			mPlayerAchivData.mUseMissileCnt = data;
			AchievementManager.Instance().OnSyncAchiveData(type , mPlayerAchivData.mUseMissileCnt);
			break;
		}
	case EAchvDataType.DT_UnlockRoleCnt:
		{
			mPlayerAchivData.mUnlockRoleCnt = data;
			AchievementManager.Instance().OnSyncAchiveData(type , mPlayerAchivData.mUnlockRoleCnt);
			break;
		}
	case EAchvDataType.DT_DiamondPay:
		{
			mPlayerAchivData.mDiamondPay = data;
			AchievementManager.Instance().OnSyncAchiveData(type , mPlayerAchivData.mDiamondPay);
			break;
		}
	// Unhandled types are neither stored nor reported.
	default:
		{
			break;
		}
	}			
}

/// <summary>
/// Sets a counter without notifying AchievementManager and without checking mDisableCollector.
/// </summary>
public virtual  void  InitAchieveData ( EAchvDataType  type , uint  data  ){
	EAchvDataType eAchvDataType = type;
	switch(eAchvDataType)
	{
	case EAchvDataType.DT_Victor:
		{
			mPlayerAchivData.mVictorCnt = data;	
			break;
		}
	case EAchvDataType.DT_CoinPick :
		{
			mPlayerAchivData.mCoinPick = data;
			break;
		}
	case EAchvDataType.DT_CoinPay :
		{
			mPlayerAchivData.mCoinPay = data;
			break;
		}
	case EAchvDataType.DT_UnlockCarCnt:
		{
			mPlayerAchivData.mUnlockCarCnt = data;
			break;
		}
	case EAchvDataType.DT_ChestPick:
		{						
			mPlayerAchivData.mChestPick = data;
			break;
		}
	case EAchvDataType.DT_N2OPick:
		{
			mPlayerAchivData.mN2OPick = data;
			break;
		}
	case EAchvDataType.DT_UseShadowCnt:
		{
			mPlayerAchivData.mUseShadowCnt = data;
			break;
	    }
	case EAchvDataType.DT_UseMissileCnt:
		{
			mPlayerAchivData.mUseMissileCnt = data;
			break;
		}
	case EAchvDataType.DT_UnlockRoleCnt:
		{
			mPlayerAchivData.mUnlockRoleCnt = data;
			break;
		}
	case EAchvDataType.DT_DiamondPay:
		{
			mPlayerAchivData.mDiamondPay = data;
			break;
		}
	default:
		{
			break;
		}
	}	
}


/// <summary>
/// Returns the field matching the type, or 0 for any unhandled type.
/// </summary>
public virtual  uint  GetAchieveDataByType ( EAchvDataType  type  ){		
	EAchvDataType eAchvDataType = type;
	switch(eAchvDataType)
	{
	case EAchvDataType.DT_Victor:
		{
			return mPlayerAchivData.mVictorCnt;				
		}
	case EAchvDataType.DT_CoinPick :
		{
			return mPlayerAchivData.mCoinPick;				
		}
	case EAchvDataType.DT_CoinPay :
		{
			return mPlayerAchivData.mCoinPay;				
		}
	case EAchvDataType.DT_UnlockCarCnt:
		{
			return mPlayerAchivData.mUnlockCarCnt;				
		}
	case EAchvDataType.DT_ChestPick:
		{						
			return mPlayerAchivData.mChestPick;								
		}
	case EAchvDataType.DT_N2OPick:
		{
			return mPlayerAchivData.mN2OPick;				
		}
	case EAchvDataType.DT_UseShadowCnt:
		{
			return mPlayerAchivData.mUseShadowCnt;				
	    }
	case EAchvDataType.DT_UseMissileCnt:
		{
			return mPlayerAchivData.mUseMissileCnt;				
		}
	case EAchvDataType.DT_UnlockRoleCnt:
		{
			return mPlayerAchivData.mUnlockRoleCnt;				
		}
	case EAchvDataType.DT_DiamondPay:
		{
			return mPlayerAchivData.mDiamondPay;				
		}
	default:
		{
			return 0;
		}
	}
}

/// <summary>
/// Returns the live object, not a copy; changes made through it skip the manager notification.
/// </summary>
public virtual  AchievementData  GetAchieveData (){
	return mPlayerAchivData;	
}

public virtual  void  SaveAchieveData (){
	
}
}
