/*
 * Runtime progress record for one task; new instances start with no data type and locked.
 */
using UnityEngine;
using System;

[Serializable]
public class Task
{
	public uint mID;
	public ETaskDataType mType;
	public uint mKey;
	public ETaskState mState;
	public uint mFinishCnt;
	public uint mTotalCnt;
	
	public Task()
	{
		mType = ETaskDataType.DT_None;
		mState = ETaskState.State_Lock;
	}
}
