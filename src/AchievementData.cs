/*
 * Plain serializable set of ten unsigned counters, one per tracked achievement data type, each
 * starting at zero.
 */
using UnityEngine; 
using System;

[System.Serializable]
public class @AchievementData
{
	public uint mVictorCnt = 0;
	public uint mCoinPick = 0;
	public uint mCoinPay = 0;
	public uint mUnlockCarCnt = 0;
	public uint mChestPick = 0;
	public uint mN2OPick = 0;
	public uint mUseShadowCnt = 0;	
	public uint mUseMissileCnt = 0;
	public uint mUnlockRoleCnt = 0;
	public uint mDiamondPay = 0;
	
	/// <summary>
	/// Resets every counter to zero and sends no notification of the change.
	/// </summary>
	public virtual  void  Clear (){		
		mVictorCnt = 0;
		mCoinPick = 0;
		mCoinPay =0 ;
		mUnlockCarCnt =0 ;
		mChestPick =0 ;
		mN2OPick =0 ;
		mUseShadowCnt =0;
		mUseMissileCnt = 0;
		mUnlockRoleCnt = 0;
		mDiamondPay = 0;		
	}
}
