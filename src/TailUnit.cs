/*
 * Drives a set of drift trail marks, one Tail for each child transform of the craft's skid-mark
 * node. Callers raise begin and end flags through SetDriftState, and the next Update acts on them.
 * Nothing happens until SetShowDrift(true) is called, and it has to be called before Initialize,
 * or SetupTails builds no tails at all.
 */
using UnityEngine;
using System;

[Serializable]
public class TailUnit
{
    public Tail mLeftTailMark;
    public Tail mRightTailMark;
	public Tail[] mTailMark;
	protected CraftBase mCraftBase;
	bool mShowDrift = false;
	bool mJustBeginDrift = false;
	bool mJustEndDrift = false;
	
	/// <summary>
	/// While drift display is off the flags are not touched, so requests made then are dropped
	/// rather than queued.
	/// </summary>
	public virtual void SetDriftState(bool justBegin,bool justEnd)
	{
		if(!mShowDrift)
		{
			return ;
		}
		
		mJustBeginDrift = justBegin;
		mJustEndDrift = justEnd;
	}
	
	public virtual void SetShowDrift(bool show)
	{
		mShowDrift = show;
	}
	
	public virtual void Terminate()
	{
		if( null == mTailMark )
		{
			return ;
		}

        for( int idx = 0; idx < mTailMark.Length; ++idx )
        {
            mTailMark[idx].Terminate();
        }
	}
	
	public virtual void Initialize(string markPath,CraftBase craftBase)
	{
		if(null == craftBase)
		{
			DebugLog.Error("Missing Car!!!!");
			return ;
		}
		mCraftBase = craftBase;
		SetupTails(markPath,mCraftBase.GetSkidMark(),craftBase);
	}
	
	/// <summary>
	/// On any early return mTailMark stays null, and every loop below checks for that. The closing
	/// EndSpawnDriftTail makes freshly built tails start with spawning disabled.
	/// </summary>
	public virtual void SetupTails(string markPath,Transform skidNode,CraftBase craftBase)
	{
		if(!mShowDrift)
		{
			return ;
		}
		
		if( !skidNode || skidNode.childCount == 0 )
        {
            return ;
        }
        mTailMark = new TailMark[skidNode.childCount];
        int idx = 0;
        foreach( Transform tf in skidNode )
        {
            mTailMark[idx] = new TailMark(markPath,tf,craftBase);
            ++idx;
        }
		EndSpawnDriftTail();
	}
	
	/// <summary>
	/// The begin flag is handled first, and SpawnDriftTail clears both flags. So if begin and end
	/// arrive in the same frame, the end check then sees false and spawning stays enabled.
	/// </summary>
	public virtual void Update(float deltaTime)
	{
		if(!mShowDrift || null == mCraftBase)
		{
			return ;
		}	
		
		if(mJustBeginDrift)
        {
            SpawnDriftTail();
        }
        if(mJustEndDrift)
        {
            EndSpawnDriftTail();
        }
        UpdateDriftTail(deltaTime);
	}
	
	void UpdateDriftTail(float deltaTime)
    {
        if( mTailMark == null )
            return;

        for( int idx = 0; idx < mTailMark.Length; ++idx )
            mTailMark[idx].UpdateMesh(deltaTime);
    }

    void SpawnDriftTail()
    {
        if( mTailMark == null )
            return;

        for( int idx = 0; idx < mTailMark.Length; ++idx )
        {
            mTailMark[idx].SetSpeedControl(mCraftBase);
            mTailMark[idx].EnableSpawn();
        }
        // Clearing both flags makes each begin or end request take effect once rather than every
        // frame.
        SetDriftState( false,false );
    }

    void EndSpawnDriftTail()
    {
        if( mTailMark == null )
            return;

        for( int idx = 0; idx < mTailMark.Length; ++idx )
            mTailMark[idx].DisableSpawn();

        SetDriftState( false,false );
    }
}
