/*
 * Maps UI page names to Resources paths read from a CSV when Instance first creates the manager,
 * and instantiates the page prefab on request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class UiPathManager
{
    private readonly string UI_CONFIG_PATH;
    [NonSerialized]
    private static UiPathManager mInstance = null;
    private Dictionary<string, string> mDictUiPath;

    public UiPathManager()
    {
        this.UI_CONFIG_PATH = "config/UiPath/uipath.csv";
        this.mDictUiPath = new Dictionary<string, string>();
        this.LoadTable();
    }

    public static UiPathManager Instance()
    {
        if (mInstance == null)
        {
            mInstance = new UiPathManager();
        }
        return mInstance;
    }

    /// <summary>
    /// Returns a new instance on each call, renamed to the prefab's name so it lacks Unity's
    /// "(Clone)" suffix. Returns null for an empty or unknown name. When the prefab does not load,
    /// it logs an error and returns null, and it also returns null when the cast to GameObject
    /// fails.
    /// </summary>
    public virtual GameObject GetUiObject(string pageName)
    {
        if (!string.IsNullOrEmpty(pageName) && this.mDictUiPath.ContainsKey(pageName))
        {
            UnityEngine.Object prefab = Resources.Load(this.mDictUiPath[pageName], typeof(GameObject));
            if (prefab == null)
            {
                DebugLog.Error("Missing page-" + pageName + " " + this.mDictUiPath[pageName]);
                return null;
            }
            GameObject instance = UnityEngine.Object.Instantiate(prefab) as GameObject;
            if (instance)
            {
                instance.name = prefab.name;
                return instance;
            }
        }
        return null;
    }

    /// <summary>
    /// Each row is a name followed by a path. For a duplicate name, the first path is kept and an
    /// error is logged.
    /// </summary>
    private void LoadTable()
    {
        Csv csv = new Csv("config/UiPath/uipath.csv");
        while (csv.CanRead())
        {
            string temp = csv.ReadString();
            if (!string.IsNullOrEmpty(temp))
            {
                if (this.mDictUiPath.ContainsKey(temp))
                {
                    Debug.LogError("Erro-Ui Object had Same Name-" + temp);
                    csv.NextLine();
                }
                else
                {
                    // The second ReadString takes the path from the same row before NextLine moves
                    // on.
                    this.mDictUiPath.Add(temp, csv.ReadString());
                    csv.NextLine();
                }
            }
            else
            {
                // A row without a name is skipped; reading on would never leave it.
                csv.NextLine();
            }
        }
        csv.Close();
        csv = null;
    }
}
