/*
 * Loads pairs of character id and model path from the CharacterInfo config once, when the
 * singleton is built, and answers lookups by id.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class CharacterData
{
    public int mId;
    public string mModelsPath;
}
[Serializable]
public class CharacterDataManager :Singleton<CharacterDataManager>
{
    [NonSerialized]
    private const string CONFIG_PATH = "config/Character/CharacterInfo";

    private List<CharacterData> mCharacterDataList;

    public CharacterDataManager()
    {
        mCharacterDataList = new List<CharacterData>();

        LoadTable();
    }

    /// <summary>
    /// Linear search: with duplicate ids the first loaded entry wins, and an unknown id gives null.
    /// </summary>
    public virtual CharacterData GetData(int id)
    {
        for (int i = 0; i < mCharacterDataList.Count; ++i)
        {
            if (mCharacterDataList[i].mId == id)
                return mCharacterDataList[i];
        }
        return null;
    }

    private void LoadTable()
    {
        ConfigXml configXml = new ConfigXml(CONFIG_PATH);

        // Each Info child node yields one entry from its characterId and characterPath attributes.
        while (configXml.FindChildNode("Info"))
        {
            int tmpId = configXml.GetChildAttrib_Int("characterId");
            String tmpPath = configXml.GetChildAttrib("characterPath");

            CharacterData tmpCharacterData = new CharacterData();
            tmpCharacterData.mId = tmpId;
            tmpCharacterData.mModelsPath = tmpPath;
            mCharacterDataList.Add(tmpCharacterData);
        }
        configXml.Close();
    }
}
