/*
 * Holds one player's race progress: lap counter and times, current checkpoint, finish data,
 * reverse timer, remaining distance, and three checkpoint collections that RaceHandlerManager
 * maintains. The watched-status dictionary and the per-tick crossing list are cleared and refilled
 * every tick. The lap's passed set persists until a lap completes or a reset clears it. Getters
 * hand out the live collections, so callers change this object's state through them.
 */
using System.Collections.Generic;

[System.Serializable]
public class RaceInfo
{
    public RaceInfo()
    {
        // These large starting values for finish time and rest distance stand until real values
        // are written.
        mTotalFinishTime = 10000000f;
        mRestDistance = 99999f;
        mTickPossibleCPStatus = new Dictionary<int, CheckPointStatus>();
        mTickPassCP = new List<int>();
        mLapPassedCP = new HashSet<int>();
    }

    public virtual float GetBestLapTime()
    {
        return mBestLapTime;
    }
    
    public virtual int GetCurLap()
    {
        return mCurLap;
    }

    public virtual bool IsBeginLap()
    {
        return mIsBeginLap;
    }
    
    public virtual void SetBeginLap(bool beginLap)
    {
        mIsBeginLap = beginLap;
    }

    public virtual bool IsNewLap()
    {
        return mIsNewLap;
    }
    
    public virtual void SetNewLap(bool newLap)
    {
        mIsNewLap = newLap;
    }
    
    public virtual bool IsFinish()
    {
        return mIsFinish;
    }
    
    public virtual void SetFinish(bool finish)
    {
        mIsFinish = finish;
    }
    
    public virtual void SetTotalFinishTime(float time)
    {
        mTotalFinishTime = time;
    }
    
    public virtual float GetTotalFinishTime()
    {
        return mTotalFinishTime;
    }
    
    public virtual void SetReverseEscapedTime(float time)
    {
        mReverseEscapedTime = time;
    }
    
    public virtual float GetReverseEscapedTime()
    {
        return mReverseEscapedTime;
    }

    public virtual int GetCurCheckPointID()
    {
        return mCurCheckPointID;
    }
    
    public virtual void SetCurCheckPointID(int id)
    {
        mCurCheckPointID = id;
    }

    public virtual CheckPointStatus GetPossibleCPStatus(int id)
    {
        // The same lookup as GetTickPossibleCPStatus; it returns null for an id that is not being
        // watched.
        return mTickPossibleCPStatus.ContainsKey(id) ? mTickPossibleCPStatus[id] : null;
    }

    public virtual int GetLastPassCPId()
    {
        // Returns the most recently added crossing, or -1 when none was recorded this tick;
        // callers test for -1.
        return ((mTickPassCP.Count <= 0) ? -1 : mTickPassCP[(mTickPassCP.Count - 1)]);
    }

    public virtual void ClearTickPossibleCPStatus()
    {
        mTickPossibleCPStatus.Clear();
    }

    public virtual void AddTickPossibleCPStatus(int id, CheckPointStatus status)
    {
        // Uses indexer assignment, so an id already present has its status replaced instead of
        // throwing.
        mTickPossibleCPStatus[id] = status;
    }
    
    public virtual CheckPointStatus GetTickPossibleCPStatus(int id)
    {
        return mTickPossibleCPStatus.ContainsKey(id) ? mTickPossibleCPStatus[id] : null;
    }
    
    public virtual Dictionary<int, CheckPointStatus> GetTickPossibleCPStatusList()
    {
        return mTickPossibleCPStatus;
    }

    public virtual void ClearTickPassCP()
    {
        mTickPassCP.Clear();
    }
    
    public virtual void AddTickPassCP(int id)
    {
        mTickPassCP.Add(id);
    }
    
    public virtual List<int> GetTickPassCPList()
    {
        return mTickPassCP;
    }
    
    public virtual int GetTickPassCPCount()
    {
        return mTickPassCP.Count;
    }

    public virtual void AddLapPassedCP(int cpId)
    {
        // HashSet ignores duplicates, so crossing a checkpoint forward again leaves a single
        // entry.
        mLapPassedCP.Add(cpId);
    }

    public virtual void RemoveLapPassedCP(int cpId)
    {
        // Removing an id that is not present has no effect.
        if((mLapPassedCP.Contains(cpId) == true))
        {
            mLapPassedCP.Remove(cpId);
        }
    }
    
    public virtual bool IsLapPassedCP(int cpId)
    {
        return mLapPassedCP.Contains(cpId);
    }
    
    public virtual void ClearLapPassedCP()
    {
        mLapPassedCP.Clear();
    }
    
    public virtual HashSet<int> GetLapPassedCPList()
    {
        return mLapPassedCP;
    }

    public virtual void SetRestDistance(float dist)
    {
        mRestDistance = dist;
    }
    
    public virtual float GetRestDistance()
    {
        return mRestDistance;
    }

    /// <summary>
    /// RaceHandlerManager reads these public fields directly alongside the accessors.
    /// </summary>
    public int mCurLap;
    
    public float mCurLapTime;
    
    public float mBestLapTime;
    
    public int mCurCheckPointID;
    
    public bool mIsFinish;
    
    public int mFinishRank;
    
    public float mTotalFinishTime;
    
    public float mReverseEscapedTime;

    public float mRestDistance;

    private Dictionary<int, CheckPointStatus> mTickPossibleCPStatus;
    
    private List<int> mTickPassCP;
    
    private HashSet<int> mLapPassedCP;

    private bool mIsNewLap;

    private bool mIsBeginLap;
}
