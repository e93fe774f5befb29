/*
 * Loads fleet rows from a CSV into FleetDataParam records the first time Instance is called, and
 * looks them up by fleet ID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class FleetDataParam
{
    public int mFleetID;
    public string mFleetName;
    public string mFleetDesc;
    public string mPassAward;
    public int mPassReward;
    public int mPassRewardFragment;

    /// <summary>
    /// The string fields start empty rather than null.
    /// </summary>
    public FleetDataParam()
    {
        this.mFleetName = string.Empty;
        this.mFleetDesc = string.Empty;
        this.mPassAward = string.Empty;
    }
}

[Serializable]
public class StroyManager
{
    [NonSerialized]
    private const string CONFIG_FILE_PATH = "config/Stroy/fleet.csv";
    [NonSerialized]
    private static StroyManager mInstance = null;
    private List<FleetDataParam> mDataList;

    public StroyManager()
    {
        this.mDataList = new List<FleetDataParam>();
        this.LoadData();
    }

    public static StroyManager Instance()
    {
        if (mInstance == null)
        {
            mInstance = new StroyManager();
        }
        return mInstance;
    }

    /// <summary>
    /// Linear search: with duplicate IDs the earlier row wins, and an unknown ID returns null.
    /// </summary>
    public virtual FleetDataParam GetFleetDataParam(int id)
    {
        for (int i = 0; i < this.mDataList.Count; i++)
        {
            if (id == this.mDataList[i].mFleetID)
            {
                return this.mDataList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Each line holds, in order: ID, name, description, award text, reward and reward fragment.
    /// Returns false and leaves the list empty when the file cannot be read. The constructor
    /// ignores this result, so a missing file just makes every lookup return null.
    /// </summary>
    private bool LoadData()
    {
        Csv csv = new Csv("config/Stroy/fleet.csv");
        if (!csv.CanRead())
        {
            return false;
        }
        FleetDataParam item = null;
        while (csv.CanRead())
        {
            item = new FleetDataParam();
            item.mFleetID = csv.ReadInt();
            item.mFleetName = csv.ReadString();
            item.mFleetDesc = csv.ReadString();
            item.mPassAward = csv.ReadString();
            item.mPassReward = csv.ReadInt();
            item.mPassRewardFragment = csv.ReadInt();
            this.mDataList.Add(item);
            csv.NextLine();
        }
        csv.Close();
        csv = null;
        return true;
    }
}
