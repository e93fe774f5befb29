/*
 * Holds one career tier's lock state, progress and its array of event entries, and looks up an
 * event by map id.
 */
using UnityEngine;
using System;

[System.Serializable]
public class CareerData
{
    public int	mLevel;			// 等级
    public int	mChildCount;	// 关卡数量
    public int	mCurProcess;	// 完成进度
    public CareerChildData[] mChildData;	// 子关卡数据
    public bool	mIsLock = true;			// 是否锁定

    public virtual CareerChildData GetCareerChildData(int mapId)
    {
        if (null != mChildData && mChildData.Length > 0)
        {
            int count = mChildData.Length;
            for (int i = 0; i < count; ++i)
            {
                // Returns the first entry whose map matches, so later entries sharing that map id
                // are never reached; null means no match or no entries.
                if (mChildData[i].mMapId == mapId)
                    return mChildData[i];
            }
        }
        return null;
    }
}
