/*
 * Tracks race standings: players who have finished are kept in arrival order, and the others stay
 * in a live list that is re-sorted by remaining distance whenever a rank or ranked list is asked
 * for. The live list is empty until ReadyNewRace takes the roster from PlayerManager, after which
 * AddFinishPlayer moves players into the finished list and RemovePlayer drops them. A rank is the
 * finished-list position, or the finished count plus the live-list position, and it is pushed to
 * the UipInRace page when that page exists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class PlayerRankManager : Singleton<PlayerRankManager>
{
    private bool mActivity;
    /// <summary>
    /// Arrival order; index plus one is the finishing rank.
    /// </summary>
    private List<Player> mFinishPlayer;
    /// <summary>
    /// Players still racing, reordered in place by SortPlayerRank_Insert.
    /// </summary>
    private List<Player> mCurPlayerList;
    
	public PlayerRankManager()
	{
		mFinishPlayer = new List<Player>();
		mCurPlayerList = new List<Player>();
		mActivity = true;
	}
	
	public virtual void SetActivity(bool active)
	{
		mActivity = active;
		UpdateUIShow();
	}
	
	public virtual bool IsActivity()
	{
		return mActivity;
	}
	
	public virtual void ReadyNewRace()
	{
		mCurPlayerList = Singleton<PlayerManager>.Instance().GetAllPlayerList();
		mFinishPlayer.Clear();
		UpdateUIShow();
	}
	
	public virtual void Update(float deltaTime)
	{
		
	}
	
	public virtual bool IsPlayerFinish(int id)
	{
		for( int i = 0; i < mFinishPlayer.Count; i++ )
		{
			if( mFinishPlayer[i].GetPlayerId() == id )
			{
				return true;
			}
		}
		return false;
	}

	public virtual void AddFinishPlayer(Player player)
	{
		// Only a player still in the live list is moved, so a repeated call cannot add a second
		// finish entry.
		if( mCurPlayerList.Contains(player) )
 		{
			mCurPlayerList.Remove(player);
			mFinishPlayer.Add(player);
		}
	}
	
	public virtual void RemovePlayer(Player player)
	{
		if( mCurPlayerList.Contains(player) )
		{
			mCurPlayerList.Remove(player);
		}
	}
 
	public virtual int GetHostPlayerRank()
	{
		Player hostPlayer = Singleton<PlayerManager>.Instance().GetHostPlayer();
		if( hostPlayer != null )
		{
			if( hostPlayer.GetRaceInfo().IsFinish() )
			{
				for( int i = 0; i < mFinishPlayer.Count; i++ )
				{
					if( mFinishPlayer[i] == hostPlayer )
					{
						return ( i + 1 );
					}
				}
			}
			else
			{
				// Example: with 2 players finished and the host third after sorting, the rank is 3
				// + 2 = 5.
				SortPlayerRank_Insert(mCurPlayerList);
				for( int i = 0; i < mCurPlayerList.Count; i++ )
				{
					if( hostPlayer == mCurPlayerList[i] )
					{
						return ( i + 1 + mFinishPlayer.Count );
					}
				}
			}
		}
		
		// Also reached when the host is not in the list that was searched.
		return 1;
	}
	
	public virtual int GetPlayerRank(int id)
	{
		Player player = Singleton<PlayerManager>.Instance().GetPlayer(id);
		if( player != null )
		{
			if( player.GetRaceInfo().IsFinish() )
			{
				for( int i = 0; i < mFinishPlayer.Count; i++ )
				{
					if( mFinishPlayer[i] == player )
					{
						return ( i + 1 );
					}
				}
			}
			else
			{
			    SortPlayerRank_Insert(mCurPlayerList);
				for( int i = 0; i < mCurPlayerList.Count; i++ )
				{
					if( player == mCurPlayerList[i] )
					{
						return ( i + 1 + mFinishPlayer.Count );
					}
				}
			}
		}
		
		return 1;
	}
	
	/// <summary>
	/// Insertion sort ascending by remaining distance, so the leader comes first; only strictly
	/// smaller distances shift, so ties keep their order. Example: [30, 10, 20] becomes [10, 20,
	/// 30].
	/// </summary>
	private void SortPlayerRank_Insert(List<Player> playerList)
	{
		int listLength = playerList.Count;
		int i = 0, j = 0;
		Player temp = null;
		for( i = 0; i < listLength; i++ )
		{
			temp = playerList[i];
			for( j = i; j > 0 && ( temp.GetRaceInfo().GetRestDistance() < playerList[j - 1].GetRaceInfo().GetRestDistance() ); j-- )
			{
				playerList[j] = playerList[j - 1];
			}
			playerList[j] = temp;
		}
	}
 
	public virtual void UpdateUIShow()
	{
		UipInRace uipOfInRace = Singleton<UiManager>.Instance().GetUiPage( typeof(UipInRace) ) as UipInRace;
		if( uipOfInRace )
		{
			int playerCount = GetRankEnablePlayerList().Count;
			// Passes the player count as both the rank and the total, and ignores mActivity.
			uipOfInRace.UpdateRank( playerCount, playerCount );
		}
	}

	public virtual void UpdateRankUI()
	{
		// Unlike UpdateUIShow, the host rank is not shown while inactive.
		if( !mActivity )
		{
			return;
		}

		UipInRace uipOfInRace = Singleton<UiManager>.Instance().GetUiPage( typeof(UipInRace) ) as UipInRace;
		if( uipOfInRace )
		{
			int player_rank = GetHostPlayerRank();
			uipOfInRace.UpdateRank( player_rank, GetRankEnablePlayerList().Count );
		}
	}
	
	public virtual bool IsAllPlayerFinish()
	{
		// Also true before ReadyNewRace, since the list starts empty.
		return ( mCurPlayerList.Count == 0 );
	}
	
	public virtual Player[] GetFinishPlayer()
	{
		return mFinishPlayer.ToArray();
	}
	
	public virtual Player[] GetNotFinishPlayer()
	{
		return mCurPlayerList.ToArray();
	}
	
	public virtual int GetPlayerCount()
	{
		return mCurPlayerList.Count;
	}
	
	public virtual List<Player> GetRankPlayerList()
	{
		List<Player> rankPlayerList = new List<Player>();
		if( mFinishPlayer.Count > 0 )
		{
			rankPlayerList.AddRange( mFinishPlayer );
		}
		if( mCurPlayerList.Count > 0 )
		{
			// Sorts mCurPlayerList itself, not a copy.
			SortPlayerRank_Insert(mCurPlayerList);
			rankPlayerList.AddRange( mCurPlayerList );
		}
		return rankPlayerList;
	}
	
	public virtual List<Player> GetRankEnablePlayerList()
	{
		List<Player> rankPlayerList = new List<Player>();
		if( mFinishPlayer.Count > 0 )
		{
			rankPlayerList.AddRange( mFinishPlayer );
		}
		if( mCurPlayerList.Count > 0 )
		{
			SortPlayerRank_Insert(mCurPlayerList);
			rankPlayerList.AddRange( mCurPlayerList );
		}
		return rankPlayerList;
	}
}
