/*
 * Owns every player in a race: one host player, a list of AI players and a map of remote players
 * keyed by id. Lookups, arrays, lists and iteration visit them in that order: host first, then AI
 * players in creation order, then remotes in map order. Only the host and AI players are updated
 * per frame and can be disabled. Remote players are instead terminated and removed, after which
 * the host rebuilds its per-remote trigger table. DeleteAllPlayer terminates everyone and restarts
 * AI id numbering.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;

/// <summary>
/// Player manager. Holds the host player, the AI players and the
/// remote players, creates and deletes them and updates the host
/// and AI players per frame.
/// </summary>
[Serializable]
public class PlayerManager : Singleton<PlayerManager>
{
    public const int HOST_PLAYER_ID = 1;
    public const int AI_PLAYER_BEGIN_ID = 500;

    private HostPlayer mHostPlayer;
    /// <summary>
    /// Next id to hand out to an AI player, starting at AI_PLAYER_BEGIN_ID; DeleteAllPlayer resets
    /// it.
    /// </summary>
    private int mAiPlayerID;
    private List<AiPlayer> mAiPlayerList;
    private Dictionary<int, RemotePlayer> mRemotePlayerMap;

    /// ###################################
    public PlayerManager()
    {
        mAiPlayerID = AI_PLAYER_BEGIN_ID;
        mAiPlayerList = new List<AiPlayer>();
        mRemotePlayerMap = new Dictionary<int, RemotePlayer>();
    }

    // How many cars on the screen not just on the Host client
    public virtual int GetPlayerNum()
    {
        // Always adds 1 for the host slot, even when no host player has been created.
        return mRemotePlayerMap.Count + mAiPlayerList.Count + 1;
    }

    // get host player
    public virtual HostPlayer GetHostPlayer()
    {
        return mHostPlayer;
    }

    // Get player or remote player
    public virtual Player GetPlayer(int id)
    {
        // Searches the host, then AI players, then remotes and returns the first match, so a
        // remote sharing an id with the host or an AI player is never returned.
        if (mHostPlayer != null && mHostPlayer.GetPlayerId() == id)
            return mHostPlayer;

        for (int i = 0; i < mAiPlayerList.Count; i++)
        {
            if (mAiPlayerList[i].GetPlayerId() == id)
                return mAiPlayerList[i];
        }

        if (mRemotePlayerMap.ContainsKey(id))
            return mRemotePlayerMap[id];

        return null;
    }

    // Get Remote player
    public virtual Player GetRemotePlayer(int id)
    {
        // Also returns the host when the id matches it, but never an AI player.
        if (mHostPlayer != null && mHostPlayer.GetPlayerId() == id)
            return mHostPlayer;

        else if (mRemotePlayerMap.ContainsKey(id))
            return mRemotePlayerMap[id];

        else
            return null;
    }

    //#############################################
    // the out put is one array made up of host,ai,remote
    public virtual Player[] GetAllPlayerArray()
    {
        int num = 0;
        if (mHostPlayer != null)
            num++;

        num += mAiPlayerList.Count;
        num += mRemotePlayerMap.Count;

        // Returns null rather than an empty array when there are no players, so callers must
        // check; the list versions return an empty list instead.
        if (num <= 0)
            return null;

        int tIdx = 0;
        Player[] playerS = new Player[num];

        if (mHostPlayer != null)
        {
            playerS[tIdx] = mHostPlayer;
            ++tIdx;
        }

        for (int i = 0; i < mAiPlayerList.Count; i++)
        {
            playerS[tIdx] = mAiPlayerList[i];
            ++tIdx;
        }

        var iter = mRemotePlayerMap.GetEnumerator();
        while (iter.MoveNext())
        {
            playerS[tIdx] = iter.Current.Value;
            ++tIdx;
        }

        return playerS;
    }

    // the out put is one list made up of host,ai,remote
    public virtual List<Player> GetAllPlayerList()
    {
        List<Player> playerS = new List<Player>();

        if (mHostPlayer != null)
            playerS.Add(mHostPlayer);

        for (int i = 0; i < mAiPlayerList.Count; i++)
        {
            playerS.Add(mAiPlayerList[i]);
        }

        var iter = mRemotePlayerMap.GetEnumerator();
        while (iter.MoveNext())
        {
            playerS.Add(iter.Current.Value);
        }

        return playerS;
    }

    // the out put is un host
    public virtual List<Player> GetAllNonHostPlayerList()
    {
        // Same order as GetAllPlayerList, without the host.
        List<Player> playerS = new List<Player>();

        for (int i = 0; i < mAiPlayerList.Count; i++)
        {
            playerS.Add(mAiPlayerList[i]);
        }

        var iter = mRemotePlayerMap.GetEnumerator();
        while (iter.MoveNext())
        {
            playerS.Add(iter.Current.Value);
        }

        return playerS;
    }

    // The out put is the remote players' ids
    public virtual List<int> GetRemotePlayersID()
    {
        List<int> playerId = new List<int>();
        // Ids come from each player's own GetPlayerId, which matches the map key because
        // CreateRemotePlayer uses one id for both.
        var iter = mRemotePlayerMap.GetEnumerator();
        while (iter.MoveNext())
        {
            playerId.Add(iter.Current.Value.GetPlayerId());
        }
        return playerId;
    }

    public virtual Player CreateHostPlayer()
    {
        // Replaces any existing host without terminating it.
        mHostPlayer = new HostPlayer(HOST_PLAYER_ID);
        return mHostPlayer;
    }

    public virtual Player CreateHostPlayer(int id)
    {
        mHostPlayer = new HostPlayer(id);
        return mHostPlayer;
    }

    public virtual RemotePlayer CreateRemotePlayer(int id)
    {
        // Repeated calls with the same id return the player already in the map instead of creating
        // a second one.
        if (mRemotePlayerMap.ContainsKey(id))
            return mRemotePlayerMap[id];

        RemotePlayer remotePlayer = new RemotePlayer(id);

        mRemotePlayerMap.Add(id, remotePlayer);


        return remotePlayer;
    }

    // Create an AI player
    public virtual AiPlayer CreateAiPlayer()
    {
        // AI players get ids 500, 501, 502 and so on in creation order.
        AiPlayer ai = new AiPlayer(mAiPlayerID);
        mAiPlayerID++;
        mAiPlayerList.Add(ai);

        return ai;
    }

    // Create an Rep player
    public virtual RepPlayer CreateRepPlayer()
    {
        // Uses the current next AI id without advancing it and stores the player in no collection,
        // so the lookups and per-frame updates here never see it.
        RepPlayer ai = new RepPlayer(mAiPlayerID);
        return ai;
    }

    // Destory all the player besides this.
    public virtual void DeleteAllPlayer()
    {
        // host
        if (mHostPlayer != null)
        {
            // Each player is terminated before its reference or collection is cleared.
            mHostPlayer.Terminate();
            mHostPlayer = null;
        }

        // ai
        for (int i = 0; i < mAiPlayerList.Count; i++)
        {
            mAiPlayerList[i].Terminate();
        }
        mAiPlayerList.Clear();

        // remote
        var iter = mRemotePlayerMap.GetEnumerator();
        while (iter.MoveNext())
        {
            iter.Current.Value.Terminate();
        }
        mRemotePlayerMap.Clear();

        // Resetting the counter makes the next AI player created get id 500 again.
        mAiPlayerID = AI_PLAYER_BEGIN_ID;
    }

    /* get enabled host and ai player. e.g. for raceinfo*/
    public virtual Player[] GetEnablePlayerList()
    {
        // Remote players are never included, and disabled host or AI players are left out.
        List<Player> playerS = new List<Player>();

        // host
        if (mHostPlayer != null && mHostPlayer.IsEnable())
            playerS.Add(mHostPlayer);

        // ai
        for (int i = 0; i < mAiPlayerList.Count; i++)
        {
            if (mAiPlayerList[i].IsEnable())
                playerS.Add(mAiPlayerList[i]);
        }

        return playerS.ToArray();
    }

    // Disable the host or ai player
    public virtual void DeletePlayer(int id)
    {
        // Checks the host player first, then the AI players.
        if (mHostPlayer != null && mHostPlayer.GetPlayerId() == id)
        {
            // Only disables the player, which stays in its collection, so lookups still find it.
            // Ids that match neither the host nor any AI player, remote ids included, are ignored.
            mHostPlayer.SetEnable(false);
        }
        else
        {
            for (int i = 0; i < mAiPlayerList.Count; i++)
            {
                if (mAiPlayerList[i].GetPlayerId() == id)
                {
                    mAiPlayerList[i].SetEnable(false);
                    break;
                }
            }
        }
    }

    public virtual void DeleteRemotePlayer(int id)
    {
        if (mRemotePlayerMap.ContainsKey(id))
        {
            mRemotePlayerMap[id].Terminate();
            mRemotePlayerMap.Remove(id);
            // After removal, the host rebuilds its remote trigger table so the departed id is
            // dropped.
            Player player = GetHostPlayer();
            if (player != null)
                player.NRS_UpdatePlayerList();
        }
    }

    // traverse player iteration
    public virtual bool ForeachPlayerDo(Func<Player, bool> fun)
    {
        // Stops at the first callback that returns false and returns false. Returns true when
        // every callback returns true or when there are no players. A false from the host skips
        // all other players.
        bool result = true;
        if (mHostPlayer != null)
            result = fun(mHostPlayer);

        if (result)
        {
            for (int i = 0; i < mAiPlayerList.Count; i++)
            {
                result = fun(mAiPlayerList[i]);
                if (!result)
                    break;
            }
        }

        if (result)
        {
            var iter = mRemotePlayerMap.GetEnumerator();
            while (iter.MoveNext())
            {
                result = fun(iter.Current.Value);
                if (!result)
                    break;
            }
        }

        return result;
    }

    public virtual void ReadyNewRace()
    {
    }

    /// ###################################
    public virtual void Update(float deltaTime)
    {
        // Remote players are not updated here.
        if (mHostPlayer != null)
            mHostPlayer.Update(deltaTime);

        if (mAiPlayerList != null && mAiPlayerList.Count > 0)
        {
            for (int i = 0; i < mAiPlayerList.Count; i++)
                mAiPlayerList[i].Update(deltaTime);
        }
    }

    public virtual void PauseGame()
    {
        // Players without a craft are skipped.
        List<Player> playerS = GetAllPlayerList();
        for (int i = 0; i < playerS.Count; i++)
        {
            CraftBase playerCraft = playerS[i].GetPlayerCraft();
            if (playerCraft != null)
                playerCraft.PauseSound();
        }
    }

    public virtual void ResumeGame()
    {
        List<Player> playerS = GetAllPlayerList();
        for (int i = 0; i < playerS.Count; i++)
        {
            CraftBase playerCraft = playerS[i].GetPlayerCraft();
            if (playerCraft != null)
                playerCraft.ResumeSound();
        }
    }

    public virtual void ChangeAimState(int id, byte state)
    {
        // Unknown ids are ignored.
        Player player = GetPlayer(id);
        if (player != null)
            player.ChangeAimState(state);
    }
}
