/// <summary>
/// A one-shot countdown: after Begin, Update accumulates frame time and calls the notifier with the
/// stored user data once the wait time is reached. End cancels the wait without notifying.
/// </summary>
[System.Serializable]
public class RaceWaitTimer
{
    public RaceWaitTimer(INotifyRaceWaitTimer notify)
    {
        mIsBegin = false;
        mTickTime = 0;
        mWaitTime = 0;
        mNotify = notify;
        mNotifyData = 0;
    }
    
    public virtual void Update(float deltaTime)
    {
        if((mIsBegin == false))
        {
            return;
        }
        mTickTime += deltaTime;
        if((mWaitTime <= mTickTime))
        {
            this.EndAndNotify();
        }
    }
    
    public virtual bool IsBegin()
    {
        return mIsBegin;
    }
    
    public virtual bool Begin(float time)
    {
        return this.Begin(time, 0);
    }
    
    /// <summary>
    /// Returns false while a wait is already running, and the first wait's time and data are kept.
    /// A time of 0 or less fires on the next Update.
    /// </summary>
    public virtual bool Begin(float time, int userData)
    {
        if((mIsBegin == true))
        {
            return false;
        }
        mIsBegin = true;
        mTickTime = 0;
        mWaitTime = time;
        mNotifyData = userData;
        return true;
    }
    
    public virtual void EndAndNotify()
    {
        // Cleared before the callback, so the notifier can start a new wait from inside it.
        mIsBegin = false;
        if((mNotify != null))
        {
            mNotify.OnRaceWaitTimer(mNotifyData);
        }
    }
    
    public virtual void End()
    {
        mIsBegin = false;
    }
    
    private bool mIsBegin;
    
    private float mTickTime;
    
    private float mWaitTime;
    
    private INotifyRaceWaitTimer mNotify;
    
    private int mNotifyData;
}
