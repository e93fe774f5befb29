/*
 * Builds timing samples that pace AI cars along the current level. CalculateSelftStartSample gives
 * one car a straight-line offset from a start point to an end point. CalculateRaceSample checks
 * that a level, AI points and a race exist, then CalculateLapTrace walks the AI checkpoint graph
 * from the Start point to the final point. It turns cumulative distance into timestamps at
 * AIBase.mBalanceSpeed and loads them into AISampleList.
 */
using UnityEngine;
using CarPhy;
using System;
using System.Collections.Generic;

[System.Serializable]
public class RaceSampleManager : Singleton<RaceSampleManager>
{
    public virtual void ClearSampleList()
    {
        AISampleList.Instance().Clear();
    }

    public virtual void CalculateSelftStartSample(AIBase carAi, StartPoint startPoint, CheckPoint endPoint)
    {
        // All three arguments are required; otherwise an error is logged and the car's offset is
        // left unchanged.
        if (carAi == null || startPoint == null || endPoint == null)
        {
            DebugLog.Error("Error! Missing CalculateData!");
            return;
        }

        AIOffset offSet = new AIOffset();

        float passTime = 0;

        offSet.mStartPos = startPoint.GetPoint();
        offSet.mStartRotation = startPoint.GetRotation();

        float distance = (endPoint.GetPoint() - startPoint.GetPoint()).magnitude;

        // Travel time is straight-line distance over balance speed, so 50 units at speed 10 gives
        // 5.
        float time = distance / AIBase.mBalanceSpeed;

        // passTime is 0 here, so the offset time equals the travel time.
        float overallTime = passTime + time;

        offSet.mTimeOffset = overallTime;
        offSet.mToPos = endPoint.GetPoint();
        offSet.mToRotation = endPoint.GetRotation();

        carAi.AIOFFSET = offSet;
    }

    public virtual void CalculateRaceSample()
    {
        Level level = Singleton<LevelManager>.Instance().GetCurrentLevel();
        if (level == null)
            return;

        CheckPoint[] cpData = level.GetAIPointList();

        if (cpData == null || cpData.Length <= 0)
            return;

        Race race = Singleton<RaceManager>.Instance().GetRace();
        if (race == null)
            return;

        float startTime = 0;

        // Samples start at time 0 at the Start AI point and run to the final AI point.
        CalculateLapTrace(level, startTime, level.GetAICpData((int)EAIPointType.EAIPt_Start), level.GetAICpData(level.GetFinalAIPointId()));
    }

    [System.Serializable]
    class SamplePoint
    {
        public Vector3 position;
        public Quaternion rotation;
        public SamplePoint()
        {
            position = Vector3.zero;
            rotation = Quaternion.identity;
        }
    }

    /// <summary>
    /// Follows RandomNextPointId from start, so branching paths can give a different trace on each
    /// call; the walk stops on a missing point or on reaching end's id.
    /// </summary>
    float CalculateLapTrace(Level lv, float startTime, CheckPoint start, CheckPoint end)
    {
        List<SamplePoint> list = new List<SamplePoint>();
        CheckPoint cp = start;

        SamplePoint nsp = new SamplePoint();
        nsp.position = cp.GetPoint();
        nsp.rotation = cp.GetRotation();

        list.Add(nsp);

        int i = 0;

        CheckPoint last = cp;
        while (true)
        {
            cp = lv.GetAICpData(cp.RandomNextPointId());
            if (cp == null)
            {
                break;
            }

            SamplePoint sp = new SamplePoint();
            sp.position = cp.GetPoint();
            sp.rotation = cp.GetRotation();

            list.Add(sp);

            if (cp.mID == end.mID)
            {
                break;
            }

            last = cp;

            i++;
        }

        float distance = 0;

        for (i = 0; i < list.Count - 1; i++)
            distance += (list[i + 1].position - list[i].position).magnitude;

        // Total lap time is the summed segment length over balance speed.
        float time = distance / AIBase.mBalanceSpeed;

        float overallTime = startTime;

        List<AISampleInfo> si = new List<AISampleInfo>();

        AISampleInfo sf = new AISampleInfo();

        sf.mTime = overallTime;
        sf.mPosition = list[0].position;
        sf.mRotation = list[0].rotation;
        si.Add(sf);

        for (i = 1; i < list.Count; i++)
        {
            float dis = (list[i].position - list[i - 1].position).magnitude;
            // Each step adds its segment's share of the total time, which equals cumulative
            // distance over speed: segments of 30 and 10 at speed 10 give times 0, 3 and 4.
            overallTime += dis / distance * time;

            AISampleInfo si2 = new AISampleInfo();
            si2.mTime = overallTime;
            si2.mPosition = list[i].position;
            si2.mRotation = list[i].rotation;

            si.Add(si2);
        }

        // Replaces the list contents through LoadSample with the full trace as an array.
        AISampleList.Instance().LoadSample(si.ToArray());

        return 0;
    }
}
