/*
 * Plain serializable holders for a top-list reply with a float, and one user's score entry.
 */
using UnityEngine;

[System.Serializable]
public class RankResult
{
    public G2C_TopList list;
    public float getTime;
}

[System.Serializable]
public class UserUnit
{
    public uint mBestScore;
    public string mCharName;
    public string mMobileNum;
}
