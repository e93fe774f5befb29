/// <summary>
/// A lazily created single instance that, once StartRace is called, counts elapsed time and wraps
/// the counter back to zero every UPLOAD_INV seconds. DeleteInstance drops the instance, so the
/// next Instance call builds a fresh one with the counter stopped.
/// </summary>
[System.Serializable]
public class RaceInfoManager
{
    public RaceInfoManager()
    {
        UPLOAD_INV = 1f;
        mStart = false;
        mEscapedTime = 0;
    }

    static RaceInfoManager()
    {
    }

    public static RaceInfoManager Instance()
    {
        if((mInstance_ == null))
        {
            mInstance_ = new RaceInfoManager();
        }
        return mInstance_;
    }

    public static void DeleteInstance()
    {
        if((mInstance_ != null))
        {
            mInstance_ = null;
        }
    }

    public static bool IsLoadInstance()
    {
        return (mInstance_ != null);
    }

    public virtual bool IsStart()
    {
        return mStart;
    }

    public virtual void StartRace()
    {
        mStart = true;
        mEscapedTime = 0;
    }

    public virtual void EndRace()
    {
        mStart = false;
    }
    
    public virtual void Update(float deltaTime)
    {
        if(!this.IsStart())
        { 
            return;
        }

        mEscapedTime += deltaTime;
        if (mEscapedTime >= UPLOAD_INV)
        {
            // The excess is discarded, so 0.98 + 0.05 resets to 0, not 0.03.
            mEscapedTime = 0;
        }
    }
    
    private readonly float UPLOAD_INV;

    private bool mStart;
    
    private float mEscapedTime;

    [System.NonSerialized]
    private static RaceInfoManager mInstance_;
}
