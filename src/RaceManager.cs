/// <summary>
/// Owns the current Race and forwards per-frame updates to it only between BeginRace and EndRace.
/// </summary>
[System.Serializable]
public class RaceManager : Singleton<RaceManager>
{
    public virtual Race GetRace()
    {
        return mCurRace;
    }
    
    public virtual bool GetIsBeginRace()
    {
        return mBeginRace;
    }
    
    /// <summary>
    /// Replaces any previous race. GetRace returns null until this has been called once, and
    /// RaceHandlerManager checks for that.
    /// </summary>
    public virtual void ReadyNewRace(int totalRace)
    {
        mCurRace = new Race();
        mCurRace.SetTotalLap(totalRace);
        mBeginRace = false;
    }
    
    public virtual void BeginRace()
    {
        mBeginRace = true;
    }
    
    public virtual void EndRace()
    {
        mBeginRace = false;
    }
    
    public virtual void Update(float deltaTime)
    {
        if((mBeginRace == false))
        {
            return;
        }
        if((mCurRace != null))
        {
            mCurRace.Update(deltaTime);
        }
    }
    
    private bool mBeginRace;
    
    private Race mCurRace;
}
