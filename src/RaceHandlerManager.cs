/*
 * Tracks each local player's progress around a checkpoint graph during a race: current checkpoint,
 * lap count and times, distance still to go, and wrong-way driving. ReadyNewRace arms it,
 * BeginRace starts it, and Update then runs every frame, passing each player through checkpoint
 * detection, lap counting, remaining-distance estimation and reverse detection in that order.
 * Crossings are found from side-of-checkpoint snapshots: at the end of each tick the current
 * checkpoint and its neighbours record which side the craft is on, and the next tick compares
 * against them. All per-player state lives in the player's RaceInfo, and events go out through the
 * notifier given to ReadyNewRace.
 */
using System.Collections.Generic;

[System.Serializable]
public class RaceHandlerManager : Singleton<RaceHandlerManager>
{
    /// <summary>
    /// Compared against GetCurShowSpeed; backward driving is timed only above this speed, and at or
    /// below it the reverse timer is cleared instead.
    /// </summary>
    [System.NonSerialized]
    public const float REVERSE_LIMIT_SPEED = 70.0f;

    /// <summary>
    /// Seconds of fast backward driving before the wrong-way tip is shown; the automatic reset
    /// follows mReverseTimeLimit seconds later.
    /// </summary>
    [System.NonSerialized]
    public const float REVERSE_ESCAPED_TIME = 1.7f;

    [System.NonSerialized]
    public const float MAX_REST_DISTANCE = 99999f;

    public RaceHandlerManager()
    {
        // A depth of 1 means only checkpoints directly linked to the current one are watched for
        // crossings each tick.
        mMaxSearchDeep = 1;
        // Together with REVERSE_ESCAPED_TIME of 1.7, this puts the automatic reset at 3.0 seconds
        // of sustained fast reversing.
        mReverseTimeLimit = 1.3f;
        mViewMirrorDetectionDuration = 0.5f;
        mViewMirrorShowDistance = 8.0f;
    }
    
    /// <summary>
    /// Must come before BeginRace: it stores the notifier used by every later callback and leaves
    /// tracking paused until BeginRace is called.
    /// </summary>
    public virtual void ReadyNewRace(INotifyRaceHander notify)
    {
        mIsBeginRace = false;
        mNotify = notify;
        Singleton<PropBoxManager>.Instance().BeginCreatePropBox();
    }
    
    public virtual void BeginRace()
    {
        mIsBeginRace = true;
    }
    
    public virtual void EndRace()
    {
        mIsBeginRace = false;
        Singleton<PropBoxManager>.Instance().End();
    }

    /// <summary>
    /// InitPlayerRace does nothing while no level or race exists, so this only has an effect after
    /// RaceManager.ReadyNewRace.
    /// </summary>
    public virtual void InitAllPlayerRace()
    {
        Player[] playerArr = Singleton<PlayerManager>.Instance().GetAllPlayerArray();
        if(playerArr != null)
        {
            for(int i = 0; (i < playerArr.Length); i++)
            {
                InitPlayerRace(playerArr[i]);
            }
        }
    }
    
    /// <summary>
    /// Does nothing before BeginRace or after EndRace, and skips the whole tick when no level or
    /// race is loaded.
    /// </summary>
    public virtual void Update(float deltaTime)
    {
        if((!mIsBeginRace))
        {
            return;
        }
        Level level = Singleton<LevelManager>.Instance().GetCurrentLevel();
        if((level == null))
        {
            return;
        }
        Race race = Singleton<RaceManager>.Instance().GetRace();
        if((race == null))
        {
            return;
        }
        Player[] playerArr = Singleton<PlayerManager>.Instance().GetAllPlayerArray();
        if((playerArr != null))
        {
            for(int i = 0; (i < playerArr.Length); i++)
            {
                UpdatePlayerRaceInfo(playerArr[i], level, race, deltaTime);
            }
        }
        // Once the timer reaches mViewMirrorDetectionDuration it drops back to zero and discards
        // the overshoot, so 0.48 + 0.05 becomes 0, not 0.03.
        mViewMirrorDetectionTime += deltaTime;
        if((!(mViewMirrorDetectionTime < mViewMirrorDetectionDuration)))
        {
            mViewMirrorDetectionTime = 0;
        }
    }
    
    public virtual void InitPlayerRace(Player player)
    {
        if(((player == null)
            || player.IsShadow()))
        {
            return;
        }
        Level level = Singleton<LevelManager>.Instance().GetCurrentLevel();
        if((level == null))
        {
            return;
        }
        Race race = Singleton<RaceManager>.Instance().GetRace();
        if((race == null))
        {
            return;
        }
        player.SetRaceCurrentLap(0);
        player.SetRaceCurrentLapTime(0f);
        // 5999.99 is a high starting value, so the first completed lap always beats it in
        // UpdateLap.
        player.SetRaceBestLapTime(5999.99f);
        player.SetRaceIsFinished(false, 5999.99f);
        player.SetRaceCurrentCheckPoint(0);
        // The full race length before any progress, e.g. 3 laps of a 1200-unit lap gives 3600.
        player.GetRaceInfo().SetRestDistance((race.GetTotalLap() * level.GetRaceLapLength()));
        // Seeds the side snapshots; without this, nothing would be there to compare against and no
        // crossing could be detected on the first tick.
        this.AssumePossibleCheckPoints(player, level);
    }
    
    /// <summary>
    /// Only local, unfinished, non-shadow players are simulated. The order matters:
    /// UpdateCheckPoint may set the new-lap flag that UpdateLap consumes in the same tick, and rest
    /// distance and reverse detection both use the checkpoint it has just moved.
    /// </summary>
    public virtual void UpdatePlayerRaceInfo(Player player, Level level, Race race, float deltaTime)
    {
        if(((player == null)
            || (player.GetRaceIsFinished()
            || (player.IsShadow() || player.IsRemote()))))
        {
            return;
        }
        if((level == null))
        {
            return;
        }
        if((race == null))
        {
            return;
        }
        this.UpdateCheckPoint(deltaTime, player, level);
        this.UpdateLap(deltaTime, player, race);
        this.UpdateRestDistance(deltaTime, player, level, race);
        this.CheckReverseMotion(deltaTime, player, level, race);
    }
    
    /// <summary>
    /// Respawns at the deepest checkpoint passed this lap. The reverse timer is zeroed even when
    /// ResetToCheckPoint returned early because a checkpoint or the craft was missing.
    /// </summary>
    public virtual void ResetPlayer(Player player)
    {
        Level level = Singleton<LevelManager>.Instance().GetCurrentLevel();
        if((level == null))
        {
            return;
        }
        if((mNotify != null))
        {
            mNotify.OnRaceHideReverseTip(player);
        }
        ResetToCheckPoint(player, level);
        player.GetRaceInfo().SetReverseEscapedTime(0f);
    }
    
    public virtual void ResetPlayer(Player player, UnityEngine.Vector3 pos, int cpId)
    {
        Level level = Singleton<LevelManager>.Instance().GetCurrentLevel();
        if((level == null))
        {
            return;
        }
        if((mNotify != null))
        {
            mNotify.OnRaceHideReverseTip(player);
        }
        ResetToCheckPoint(player, level, pos, cpId);
        player.GetRaceInfo().SetReverseEscapedTime(0f);
    }

    /// <summary>
    /// The order is required: crossings are computed from last tick's snapshots and then used to
    /// move the current checkpoint and the laps. Only after that are fresh snapshots taken around
    /// the new current checkpoint for the next tick.
    /// </summary>
    private void UpdateCheckPoint(float deltaTime, Player player, Level level)
    {
        this.UpdatePossibleCPStatus(player, level);
        this.VerifyPassedCheckPoints(player, level);
        this.CheckBeginLap(player, level);
        this.CheckNewLap(player, level);
        this.AssumePossibleCheckPoints(player, level);
    }

    /// <summary>
    /// Rebuilds the watched set from scratch: the current checkpoint plus those up to
    /// mMaxSearchDeep links ahead and behind, each recording in mPrevFront which side the craft is
    /// on now. A checkpoint reached twice is stored once, and the later write wins. If the current
    /// id is unknown, the set stays empty and no crossing is detected until a reset.
    /// </summary>
    private void AssumePossibleCheckPoints(Player player, Level level)
    {
        player.GetRaceInfo().ClearTickPossibleCPStatus();
        int id = player.GetRaceInfo().GetCurCheckPointID();
        CheckPoint cpData = level.GetCpData(id);
        if((cpData == null))
        {
            return;
        }
        CheckPointStatus status = new()
        {
            mPrevFront = cpData.IsInFrontSide(player.GetPlayerCraftPosition())
        };
        player.GetRaceInfo().AddTickPossibleCPStatus(id, status);
        for (int i = 0; (i < cpData.GetNextCount()); i++)
        {
            this._RecursiveAssumeNext(player, level, cpData.GetNextPointId(i), 1);
        }
        for (int i = 0; (i < cpData.GetPrevCount()); i++)
        {
            this._RecursiveAssumePrev(player, level, cpData.GetPrevPointId(i), 1);
        }
    }
    
    /// <summary>
    /// Follows only next links. deep counts links from the current checkpoint, and the walk stops
    /// once deep exceeds mMaxSearchDeep, which with a value of 1 means direct successors only.
    /// </summary>
    private void _RecursiveAssumeNext(Player player, Level level, int thisCPId, int deep)
    {
        if((deep > mMaxSearchDeep))
        {
            return;
        }
        CheckPoint cpData = level.GetCpData(thisCPId);
        if((cpData == null))
        {
            return;
        }
        CheckPointStatus status = new()
        {
            mPrevFront = cpData.IsInFrontSide(player.GetPlayerCraftPosition())
        };
        player.GetRaceInfo().AddTickPossibleCPStatus(thisCPId, status);
        for (int i = 0; (i < cpData.GetNextCount()); i++)
        {
            this._RecursiveAssumeNext(player, level, cpData.GetNextPointId(i), (deep + 1));
        }
    }
    
    private void _RecursiveAssumePrev(Player player, Level level, int thisCPId, int deep)
    {
        if((deep > mMaxSearchDeep))
        {
            return;
        }
        CheckPoint cpData = level.GetCpData(thisCPId);
        if((cpData == null))
        {
            return;
        }
        CheckPointStatus status = new()
        {
            mPrevFront = cpData.IsInFrontSide(player.GetPlayerCraftPosition())
        };
        player.GetRaceInfo().AddTickPossibleCPStatus(thisCPId, status);
        for (int i = 0; (i < cpData.GetPrevCount()); i++)
        {
            this._RecursiveAssumePrev(player, level, cpData.GetPrevPointId(i), (deep + 1));
        }
    }
    
    /// <summary>
    /// Compares last tick's side with this tick's for each watched checkpoint: the same side gives
    /// NONE, back to front gives POSITIVE (crossed forward), and front to back gives NAGATIVE
    /// (crossed backward). Only fields of the status objects change, so the enumeration stays
    /// valid.
    /// </summary>
    private void UpdatePossibleCPStatus(Player player, Level level)
    {
        Dictionary<int, CheckPointStatus> cpStatusList = player.GetRaceInfo().GetTickPossibleCPStatusList();
        Dictionary<int, CheckPointStatus>.Enumerator e = cpStatusList.GetEnumerator();
        while(e.MoveNext())
        {
            CheckPoint cpData = level.GetCpData(e.Current.Key);
            if((cpData == null))
            {
                continue;
            }
            e.Current.Value.mCurFront = cpData.IsInFrontSide(player.GetPlayerCraftPosition());
            if((e.Current.Value.mPrevFront == e.Current.Value.mCurFront))
            {
                e.Current.Value.mPassStatus = ECpPassStatus.ECPS_NONE;
            }
            else
            {
                if(!e.Current.Value.mPrevFront)
                {
                    if(e.Current.Value.mCurFront)
                    {
                        e.Current.Value.mPassStatus = ECpPassStatus.ECPS_POSITIVE;
                        continue;
                    }
                }
                e.Current.Value.mPassStatus = ECpPassStatus.ECPS_NAGATIVE;
            }
        }
    }
    
    /// <summary>
    /// If the current checkpoint was crossed backward, it is collected along with predecessors also
    /// crossed backward, and the current checkpoint steps back to a predecessor of the last one
    /// collected. Otherwise, successors crossed forward are collected and the last becomes current.
    /// Example: current 5 with next 6; crossing 6 forward collects [6] and makes 6 current.
    /// </summary>
    private void VerifyPassedCheckPoints(Player player, Level level)
    {
        player.GetRaceInfo().ClearTickPassCP();
        int curCPId = player.GetRaceInfo().GetCurCheckPointID();
        CheckPoint curCPData = level.GetCpData(curCPId);
        if(curCPData == null)
        {
            return;
        }
        CheckPointStatus curCPStatus = player.GetRaceInfo().GetTickPossibleCPStatus(curCPId);
        if(curCPStatus != null)
        {
            int i = 0;
            int newestCPId = 0;
            if((curCPStatus.mPassStatus == ECpPassStatus.ECPS_NAGATIVE))
            {
                player.GetRaceInfo().AddTickPassCP(curCPId);
                for(i = 0; (i < curCPData.GetPrevCount()); i++)
                {
                    this._RecursiveVerifyPassedPrevCheckPoints(player, level, curCPData.GetPrevPointId(i), 1);
                }
                // This is never -1 here, because curCPId was added above; it is either curCPId or
                // the last predecessor found crossed backward.
                newestCPId = player.GetRaceInfo().GetLastPassCPId();
                if((newestCPId != -1))
                {
                    CheckPoint tempCPData = level.GetCpData(newestCPId);
                    if((((tempCPData != null) 
                                && (tempCPData.GetPrevCount() > 0)))) 
                    {
                        // Among several predecessors, one already counted as passed this lap is
                        // preferred; otherwise the first predecessor is used.
                        bool isSetNotHaveMirror = true;
                        for(i = 0; (i < tempCPData.GetPrevCount()); i++)
                        {
                            if(player.GetRaceInfo().IsLapPassedCP(tempCPData.GetPrevPointId(i)))
                            {
                                player.SetRaceCurrentCheckPoint(tempCPData.GetPrevPointId(i));
                                isSetNotHaveMirror = false;
                                break;
                            }
                        }
                        if(isSetNotHaveMirror)
                        {
                            player.SetRaceCurrentCheckPoint(tempCPData.GetPrevPointId(0));
                        }
                    }
                }
            }
            else
            {
                for(i = 0; (i < curCPData.GetNextCount()); i++)
                {
                    this._RecursiveVerifyPassedNextCheckPoints(player, level, curCPData.GetNextPointId(i), 1);
                }
                // -1 when no successor was crossed forward, which leaves the current checkpoint
                // unchanged.
                newestCPId = player.GetRaceInfo().GetLastPassCPId();
                if((newestCPId != -1))
                {
                    player.SetRaceCurrentCheckPoint(newestCPId);
                }
            }
        }
    }
    
    /// <summary>
    /// Descends only through successors that were themselves crossed forward this tick, so the list
    /// holds crossings in the order they were found.
    /// </summary>
    private void _RecursiveVerifyPassedNextCheckPoints(Player player, Level level, int thisCPId, int deep)
    {
        if((deep > mMaxSearchDeep))
        {
            return;
        }
        CheckPoint cpData = level.GetCpData(thisCPId);
        if((cpData == null))
        {
            return;
        }
        CheckPointStatus cpStatus = player.GetRaceInfo().GetTickPossibleCPStatus(thisCPId);
        if(((cpStatus != null) 
                    && (cpStatus.mPassStatus == ECpPassStatus.ECPS_POSITIVE)))
        {
            player.GetRaceInfo().AddTickPassCP(thisCPId);
            for(int i = 0; (i < cpData.GetNextCount()); i++)
            {
                this._RecursiveVerifyPassedNextCheckPoints(player, level, cpData.GetNextPointId(i), (deep + 1));
            }
        }
    }
    
    private void _RecursiveVerifyPassedPrevCheckPoints(Player player, Level level, int thisCPId, int deep)
    {
        if((deep > mMaxSearchDeep))
        {
            return;
        }
        CheckPoint cpData = level.GetCpData(thisCPId);
        if((cpData == null))
        {
            return;
        }
        CheckPointStatus cpStatus = player.GetRaceInfo().GetTickPossibleCPStatus(thisCPId);
        if(((cpStatus != null) 
                    && (cpStatus.mPassStatus == ECpPassStatus.ECPS_NAGATIVE)))
        {
            player.GetRaceInfo().AddTickPassCP(thisCPId);
            for(int i = 0; (i < cpData.GetPrevCount()); i++)
            {
                this._RecursiveVerifyPassedPrevCheckPoints(player, level, cpData.GetPrevPointId(i), (deep + 1));
            }
        }
    }
    
    /// <summary>
    /// Lap time grows every tick. When CheckNewLap has flagged a lap, the lap counter advances, or,
    /// if the player is already on the last lap, the player finishes with the race clock time; with
    /// 3 total laps, completing a lap while on lap 3 finishes. The flag is cleared at the end, so
    /// each lap is handled once.
    /// </summary>
    public virtual void UpdateLap(float deltaTime, Player player, Race race)
    {
        player.SetRaceCurrentLapTime((player.GetRaceInfo().mCurLapTime + deltaTime));
        if(player.GetRaceInfo().IsNewLap())
        {
            bool finish = false;
            if((player.GetRaceInfo().GetCurLap() < race.GetTotalLap()))
            {
                player.SetRaceCurrentLap((player.GetRaceInfo().mCurLap + 1));
            }
            else
            {
                player.SetRaceIsFinished(true, race.GetCurrentTime());
                finish = true;
            }
            if((player.GetRaceInfo().mCurLapTime < player.GetRaceInfo().mBestLapTime))
            {
                player.SetRaceBestLapTime(player.GetRaceInfo().mCurLapTime);
            }
            if((mNotify != null))
            {
                mNotify.OnRaceNewLap(player);
                // Scene item and hinder resets run only on the host, and only when a notifier is
                // set.
                if(player.IsHost())
                {
                    RandomSceneItemManager.Instance().ResetItems(1);
                    RandomSceneItemManager.Instance().ResetItems(3);
                    RandomSceneItemManager.Instance().ResetItems(4);

                    Singleton<SceneHinderManager>.Instance().OnNewLap();
                }
                if(finish)
                {
                    mNotify.OnRaceFinish(player);
                }
            }
            player.GetRaceInfo().SetNewLap(false);
        }
    }
    
    /// <summary>
    /// Handles the start line, checkpoint 0. Crossing it forward on lap 0 starts lap 1, and
    /// crossing it backward while still on lap 1 returns the player to lap 0. Any other lap number
    /// leaves this method without effect.
    /// </summary>
    public virtual void CheckBeginLap(Player player, Level level)
    {
        CheckPointStatus status = null;
        if((player.GetRaceInfo().IsBeginLap() == false))
        {
            if((player.GetRaceInfo().GetCurLap() != 0))
            {
                return;
            }
            status = player.GetRaceInfo().GetTickPossibleCPStatus(0);
            if(((status != null) 
                        && (status.mPassStatus == ECpPassStatus.ECPS_POSITIVE)))
            {
                player.SetRaceCurrentLap((player.GetRaceInfo().mCurLap + 1));
                player.GetRaceInfo().SetBeginLap(true);
                if((mNotify != null))
                {
                    mNotify.OnRaceNewLap(player);
                }
            }
        }
        else
        {
            if((player.GetRaceInfo().GetCurLap() != 1))
            {
                return;
            }
            status = player.GetRaceInfo().GetTickPossibleCPStatus(0);
            if(((status != null) 
                        && (status.mPassStatus == ECpPassStatus.ECPS_NAGATIVE)))
            {
                player.SetRaceCurrentLap(0);
                player.GetRaceInfo().SetBeginLap(false);
                if((mNotify != null))
                {
                    mNotify.OnRaceNewLap(player);
                }
            }
        }
    }
    
    /// <summary>
    /// Keeps the lap's passed set in step with this tick's crossings: forward crossings add and
    /// backward crossings remove. A lap completes only when checkpoint 0 is crossed forward and the
    /// level reports all lap checkpoints as passed; the set is then cleared for the next lap.
    /// </summary>
    public virtual void CheckNewLap(Player player, Level level)
    {
        int id = 0;
        CheckPointStatus status = null;
        List<int> cpList = player.GetRaceInfo().GetTickPassCPList();
        for(int i = 0; (i < cpList.Count); i++)
        {
            id = cpList[i];
            status = player.GetRaceInfo().GetTickPossibleCPStatus(id);
            if((status != null))
            {
                if((status.mPassStatus == ECpPassStatus.ECPS_POSITIVE))
                {
                    player.GetRaceInfo().AddLapPassedCP(id);
                }
                else
                {
                    if((status.mPassStatus == ECpPassStatus.ECPS_NAGATIVE))
                    {
                        player.GetRaceInfo().RemoveLapPassedCP(id);
                    }
                }
            }
        }
        status = player.GetRaceInfo().GetTickPossibleCPStatus(0);
        if((((status != null) 
                    && (status.mPassStatus == ECpPassStatus.ECPS_POSITIVE)) 
                    && level.IsLapCheckPointsAllPassed(player.GetRaceInfo().GetLapPassedCPList())))
        {
            player.GetRaceInfo().SetNewLap(true);
            player.GetRaceInfo().ClearLapPassedCP();
        }
    }
    
    /// <summary>
    /// Remaining distance is the distance to a next checkpoint, plus that checkpoint's own rest
    /// distance, plus the laps not yet started, keeping the largest value across branches. With 3
    /// laps of 1000 on lap 1, a next checkpoint 40 away with rest 600 gives 40 + 600 + 2 * 1000 =
    /// 2640. Lap 0 counts as lap 1. With no valid next checkpoint, the result is 0.
    /// </summary>
    private void UpdateRestDistance(float deltaTime, Player player, Level level, Race race)
    {
        CheckPoint cpData = level.GetCpData(player.GetRaceInfo().GetCurCheckPointID());
        if((cpData == null))
        {
            return;
        }
        float maxDist = 0;
        for(int i = 0; (i < cpData.GetNextCount()); i++)
        {
            CheckPoint nextCPData = level.GetCpData(cpData.GetNextPointId(i));
            if((nextCPData == null))
            {
                continue;
            }
            int needLap = (player.GetRaceInfo().GetCurLap() != 0) ? player.GetRaceInfo().GetCurLap() : 1;
            float tempDist = (nextCPData.GetDistance(player.GetPlayerCraftPosition()) 
                        + (nextCPData.GetRestDistance() 
                        + ((race.GetTotalLap() - needLap) * level.GetRaceLapLength())));
            maxDist = ((tempDist <= maxDist) ? maxDist : tempDist);
        }
        player.GetRaceInfo().SetRestDistance(maxDist);
    }
    
    /// <summary>
    /// The player counts as reversing only when both the movement and the facing point against the
    /// current checkpoint's direction. Above REVERSE_LIMIT_SPEED a timer then runs: the tip shows
    /// from 1.7 s, and at 3.0 s the player is reset to a checkpoint. The other cases clear the
    /// timer and hide the tip.
    /// </summary>
    private void CheckReverseMotion(float deltaTime, Player player, Level level, Race race)
    {
        CheckPoint cpData = level.GetCpData(player.GetRaceInfo().GetCurCheckPointID());
        if((cpData == null))
        {
            return;
        }
        UnityEngine.Vector3 motionDir = player.GetVelocity();
        // Unity's Normalize turns a near-zero velocity into the zero vector, whose dot product is
        // 0, so a stationary craft counts as moving forward.
        motionDir.Normalize();
        UnityEngine.Vector3 playerDir = player.GetDirection();
        UnityEngine.Vector3 cpDir = cpData.GetDirection();
        if((UnityEngine.Vector3.Dot(motionDir, cpDir) >= 0))
        {
            player.GetRaceInfo().SetReverseEscapedTime(0f);
            if((mNotify != null))
            {
                mNotify.OnRaceHideReverseTip(player);
            }
        }
        else
        {
            if((UnityEngine.Vector3.Dot(playerDir, cpDir) >= 0))
            {
                player.GetRaceInfo().SetReverseEscapedTime(0f);
                if((mNotify != null))
                {
                    mNotify.OnRaceHideReverseTip(player);
                }
            }
            else
            {
                float speed = player.GetCurShowSpeed();
                if((speed <= REVERSE_LIMIT_SPEED))
                {
                    if((player.GetRaceInfo().GetReverseEscapedTime() > 0))
                    {
                        player.GetRaceInfo().SetReverseEscapedTime(0f);
                        if((mNotify != null))
                        {
                            mNotify.OnRaceHideReverseTip(player);
                        }
                    }
                }
                else
                {
                    // This is checked before deltaTime is added, so the tip first appears on the
                    // tick after the timer reaches 1.7 and is sent again every tick after that.
                    if(((player.GetRaceInfo().GetReverseEscapedTime() >= REVERSE_ESCAPED_TIME) && (mNotify != null)))
                    {
                        mNotify.OnRaceShowReverseTip(player);
                    }
                    player.GetRaceInfo().SetReverseEscapedTime((player.GetRaceInfo().GetReverseEscapedTime() + deltaTime));
                    if((player.GetRaceInfo().GetReverseEscapedTime() >= (mReverseTimeLimit + REVERSE_ESCAPED_TIME)))
                    {
                        ResetToCheckPoint(player, level);
                        player.GetRaceInfo().SetReverseEscapedTime(0f);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// The respawn checkpoint is the one passed this lap with the highest deep degree; ties keep
    /// whichever the set yields first, and if none is above 0, checkpoint 0 is used. The craft goes
    /// 0.5 along the terrain normal and 0.1 forward along the reset rotation. The watched set is
    /// rebuilt, so snapshots from the old position cannot register as crossings, and the lap's
    /// passed set is kept.
    /// </summary>
    private void ResetToCheckPoint(Player player, Level level)
    {
        if((player == null))
        {
            return;
        }
        if((level == null))
        {
            return;
        }
        int lastPassCPId = 0;
        int maxDegree = 0;
        HashSet<int> lapPassedCP = player.GetRaceInfo().GetLapPassedCPList();
        HashSet<int>.Enumerator e = lapPassedCP.GetEnumerator();
        while(e.MoveNext())
        {
            CheckPoint cp = level.GetCpData(e.Current);
            if((cp == null))
            {
                continue;
            }
            if((cp.GetDeepDegree() > maxDegree))
            {
                maxDegree = cp.GetDeepDegree();
                lastPassCPId = e.Current;
            }
        }
        CheckPoint lastPassCP = level.GetCpData(lastPassCPId);
        if((lastPassCP == null))
        {
            return;
        }
        CraftBase pCraft = player.GetPlayerCraft();
        if((pCraft == null))
        {
            return;
        }
        float restDist = player.GetRaceInfo().GetRestDistance();
        float rollBase = player.GetRollTobase();
        UnityEngine.Vector3 playerPos = player.GetPosition();
        UnityEngine.Vector3 motionVel = player.GetVelocity();
        UnityEngine.Quaternion playerRot = player.GetRotation();
        UnityEngine.Vector3 motionRot = player.GetRotVelocity();
        UnityEngine.Quaternion resetRot = lastPassCP.GetResetRotation();
        UnityEngine.Vector3 resetPos = (lastPassCP.GetPoint() 
                    + ((lastPassCP.GetTerrainNormal() * 0.5f) 
                    + ((lastPassCP.GetResetRotation() * UnityEngine.Vector3.forward) * 0.1f)));
        pCraft.ResetDirection(resetRot);
        pCraft.SetPosition(resetPos);
        if(((CameraManager.Instance() != null) 
                    && (CameraManager.Instance().GetPlayerCamera() != null)))
        {
            CameraManager.Instance().GetPlayerCamera().ResetToTarget();
        }
        player.SetRaceCurrentCheckPoint(lastPassCPId);
        player.GetRaceInfo().ClearTickPassCP();
        this.AssumePossibleCheckPoints(player, level);
        if((mNotify != null))
        {
            mNotify.OnRaceResetCheckpoint(player);
        }
    }

    /// <summary>
    /// Does nothing unless cpId exists and has a next checkpoint. The craft is placed 0.5 units
    /// above pos along world up. Clearing the lap's passed set means its checkpoints must be passed
    /// again before checkpoint 0 can complete a lap.
    /// </summary>
    private void ResetToCheckPoint(Player player, Level level, UnityEngine.Vector3 pos, int cpId)
    {
        if((player == null))
        {
            return;
        }
        if((level == null))
        {
            return;
        }
        CheckPoint cp = level.GetCpData(cpId);
        if((cp == null))
        {
            return;
        }
        CheckPoint nextCP = level.GetCpData(cp.GetNextPointId(0));
        if((nextCP == null))
        {
            return;
        }
        UnityEngine.Vector3 dir = (nextCP.GetPoint() - cp.GetPoint());
        dir.Normalize();
        player.GetPlayerCraft().SetPosition((pos + (UnityEngine.Vector3.up * 0.5f)));
        player.GetPlayerCraft().ResetDirection(dir);
        player.SetRaceCurrentCheckPoint(cpId);
        player.GetRaceInfo().ClearTickPassCP();
        player.GetRaceInfo().ClearLapPassedCP();
        this.AssumePossibleCheckPoints(player, level);
        if((mNotify != null))
        {
            mNotify.OnRaceResetCheckpoint(player);
        }
    }

    /// <summary>
    /// Number of links searched ahead of and behind the current checkpoint for crossings; a larger
    /// value watches more checkpoints per tick.
    /// </summary>
    private int mMaxSearchDeep;
    
    private float mReverseTimeLimit;
    
    /// <summary>
    /// True only between BeginRace and the next EndRace or ReadyNewRace.
    /// </summary>
    private bool mIsBeginRace;
    
    private INotifyRaceHander mNotify;

    private float mViewMirrorDetectionDuration;
    
    private float mViewMirrorDetectionTime;
    
    private float mViewMirrorShowDistance;
}
