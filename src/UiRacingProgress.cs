/*
 * Shows racers as head icons along a progress bar. RegisterPlayer gives each player a hidden head
 * from mPlayerHead and shows it, and UnregisterPlayer hides it again, returning it to the pool.
 * Tick places each head by the share of the race covered, read from the player's remaining
 * distance. SetRaceLength must give a nonzero length before heads can be placed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class UiRacingProgress : UiControl
{
    public UiBox mBarBg;
    // One head a racer (four at most), hidden until a racer takes it, as the art had them.
    public List<UiBox> mPlayerHead = new List<UiBox> { new UiBox { mIsVisible = false }, new UiBox { mIsVisible = false }, new UiBox { mIsVisible = false }, new UiBox { mIsVisible = false } };

    /// <summary>
    /// Bar start and length in pixels along x.
    /// </summary>
    public int mProgressStartX = 2;
    public int mProgressLength = 100; 
    
    protected float mRaceLength = 0;
    /// <summary>
    /// Which head belongs to which player; hidden heads are the free ones.
    /// </summary>
    protected Dictionary<Player, UiBox> mRacerDic = new Dictionary<Player, UiBox>();
    
	public UiRacingProgress()
		: base()
	{

	}

    public UiRacingProgress(UiRacingProgress other)
        : base(other)
    {
        // Copies the bar, each head and the bar geometry into new controls.
        mBarBg = new UiBox(other.mBarBg);
        mPlayerHead = new List<UiBox>();
        for (int i = 0; i < other.mPlayerHead.Count; ++i)
            mPlayerHead.Add(new UiBox(other.mPlayerHead[i]));
        mProgressStartX = other.mProgressStartX;
        mProgressLength = other.mProgressLength;
    }
	
	public override void CreateChild()
	{
        AddChild(mBarBg);        
        for (int i = 0; i < mPlayerHead.Count; ++i)
        {            
            AddChild(mPlayerHead[i]);            
        }
	}

    public virtual void SetRaceLength(float raceLength)
    {
        mRaceLength = raceLength;
    }
    
    public virtual void RegisterPlayer(Player player)
    {
        // Registration fails once every head is taken, and an error is logged.
        if (mRacerDic.Count >= mPlayerHead.Count)
        {
            Debug.LogError("Too Much Players In List");
            return;        
        }
        else
        {
            if (mRacerDic.ContainsKey(player))
            {
                return;    
            }

            // Searches from the last head backward, so the first player gets the last free head;
            // if none is hidden the index ends at -1 and the check below skips it.
            int restIndex = 0;
            for (restIndex = mPlayerHead.Count - 1; restIndex >= 0; --restIndex)
            {
                if (!mPlayerHead[restIndex].IsVisible())
                {
                    break;
                }
            }
            
            if (restIndex >= 0 && restIndex < mPlayerHead.Count)
            {
                mRacerDic.Add(player, mPlayerHead[restIndex]);
                mPlayerHead[restIndex].SetVisible(true);
            }
        }
    }
    
    public virtual void UnregisterPlayer(Player player)
    {
        if (mRacerDic.ContainsKey(player))
        {
            mRacerDic[player].SetVisible(false);
            mRacerDic.Remove(player);
        }
    }

    public override void Tick(float deltaTime)
    {
        foreach (Player player in mRacerDic.Keys)
        {
            if (player == null || !mRacerDic.ContainsKey(player))
            {
                continue;
            }
            RaceInfo raceInfo = player.GetRaceInfo();                                    
            // With start 2, length 100, race 1000 and 250 left, x = 2 + 100 * (1 - 0.25) = 77.
            mRacerDic[player].SetX(mProgressStartX + mProgressLength * (1 - raceInfo.GetRestDistance() / mRaceLength));        
        }
    }
}
