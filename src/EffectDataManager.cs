/*
 * Loads effect table rows of id, name and prefab path from a CSV once, when the singleton is
 * constructed, sorts them by id and serves lookups by id through binary search or by name through
 * a linear scan.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class EffectData {
    public int      mID;
    public string   mName;
    public string   mPrefabPath;

    public EffectData (int id, string name, string path) {
        mID = id;
        mName = name;
        mPrefabPath = path;
    }
}

[System.Serializable]
public class EffectDataComparer : IComparer<EffectData> {
    public EffectDataComparer() {}
    /// <summary>
    /// Ascending by id; equal ids compare as 0, and their order after sorting is unspecified.
    /// </summary>
    public virtual int Compare(EffectData a, EffectData b) {
        if (a.mID == b.mID) {
            return 0;
        }
        return a.mID > b.mID ? 1 : -1;
    }
}

[System.Serializable]
public class EffectDataManager : Singleton<EffectDataManager> {
    EffectData[]    mEffectData;

    public EffectDataManager() {
        LoadTable();
    }

    /// <summary>
    /// Binary search that relies on LoadTable having sorted the array. For ids 3, 7, 9 and a search
    /// for 9: the midpoint index 1 holds 7, so bmin becomes 2, and index 2 matches. Returns null
    /// when the id is absent; with duplicate ids any one of them may be returned.
    /// </summary>
    public virtual EffectData GetData (int id) {
        int size = mEffectData.Length;
        int bmin = 0;
        int emax = size - 1;
        int index = 0;
        while (bmin <= emax) {
            index = bmin + ((emax - bmin) >> 1);
            if (mEffectData[index].mID == id) {
                return mEffectData[index];
            }
            if (mEffectData[index].mID > id) {
                emax = index - 1;
            } else {
                bmin = index + 1;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the first row in id order whose name matches exactly, or null.
    /// </summary>
    public virtual EffectData GetDataByName (string name) {
        for (int index = 0; index < mEffectData.Length; index++) {
            if (mEffectData[index].mName == name) {
                return mEffectData[index];
            }
        }
        return null;
    }

    void LoadTable () {
        List<EffectData> temp = new List<EffectData>();
        // Reads the columns in order of id, name and path; a file without rows leaves mEffectData
        // unassigned.
        for (Csv csv = new Csv("config/effect.csv"); csv.CanRead(); csv.NextLine()) {
            temp.Add(new EffectData (csv.ReadInt(), csv.ReadString(), csv.ReadString()));
        }
        if (temp.Count > 0) {
            if (temp.Count > 1) {
                temp.Sort (new EffectDataComparer());
            }
            mEffectData = temp.ToArray();
        }
    }
}
