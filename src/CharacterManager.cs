/*
 * Holds the character and skill catalog loaded from two XML configs, plus each character's unlock
 * state, level and the current selection, all persisted through PlayerSettingsManager. Initialize
 * must run first. Skills load before characters so each character's SkillList can resolve skill
 * IDs. Characters load before saved data because saved entries only update characters already in
 * the catalog. The selection loads last so its fallback can see owned states. Index and byte-list
 * queries walk CharacterList.Values, so their positions share that enumeration order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

[Serializable]
public class CharacterManager
{
   
    [NonSerialized]
    private static CharacterManager mInstance;
    readonly string CHARACTER_CFG_PATH = "config/CharacterSys/Characters";
    readonly string CHARACTER_SKILL_CFG_PATH = "config/CharacterSys/CharacterSkills";
    /// <summary>
    /// Settings keys: the first stores the text-encoded id/state/level list, the second the
    /// selected character's ID.
    /// </summary>
    readonly string CHARACTER_DATA_KEY = "CharacterData";
    readonly string CUR_SELECT_CHARACTER_DATA_KEY = "CurSelectCharacter";
    readonly int TUTORIAL_CHARACTER_ID = 5;

    /// <summary>
    /// Keyed by character ID; the enumeration order of Values defines the indices used by
    /// GetCharacterByIndex, GetCharacterIndex and the byte lists.
    /// </summary>
    private Dictionary<int, Character> CharacterList = new Dictionary<int, Character>();
    /// <summary>
    /// Keyed by skill ID; filled before the characters so LoadCharacterCfg can attach skills by ID.
    /// </summary>
    private Dictionary<int, SkillInfo> CharacterSkillList = new Dictionary<int, SkillInfo>();

    /// <summary>
    /// Stays null until LoadSelectCharacter or InitDefaultCharacter finds a character.
    /// </summary>
    private Character mCurCharacter;
    public CharacterManager() { }
    static CharacterManager() { }
    /// <summary>
    /// Creates the shared instance on first call; the public constructor still allows separate
    /// instances.
    /// </summary>
    public static CharacterManager Instance()
    {
        if (mInstance == null)
        {
            mInstance = new CharacterManager();
        }
        return mInstance;
    }

    public virtual void Initialize()
    {
        LoadCharacterSkillCfg();
        LoadCharacterCfg();
        LoadCharacterData();
        LoadSelectCharacter();
        // Seeds the unlock-count achievement with the state just restored from save data.
        AchievementCollector.Instance().SyncAchieveData(EAchvDataType.DT_UnlockRoleCnt, (uint)GetUnlockCharacterCount());
    }

    public virtual Character GetCharacter(int characterID)
    {
        if (!CharacterList.ContainsKey(characterID))
            return null;

        return CharacterList[characterID];
    }

    /// <summary>
    /// Returns a fixed 50-byte array where slot i holds the level of the i-th character in
    /// enumeration order; slots beyond the character count stay 0. Levels are truncated to a byte,
    /// so a level of 300 reads as 44.
    /// </summary>
    public virtual byte[] GetCharacterLevelList()
    {
        int i = 0;
        byte[] ret = new byte[50];
        foreach (Character test in CharacterList.Values)
        {
            ret[i] = (byte)test.GetCurLevel();
            i++;
        }
        return ret;
    }

    /// <summary>
    /// Counts index down while walking the values, so index 2 with three characters returns the
    /// third; a negative index, or one at or past the count, returns null.
    /// </summary>
    public virtual Character GetCharacterByIndex(int index)
    {
        foreach (Character cur in CharacterList.Values)
        {
            if (index == 0)
                return cur;
            index--;
        }

        return null;
    }

    /// <summary>
    /// Compares by reference; a character not in the list also yields 0, the same as the first
    /// character's index.
    /// </summary>
    public virtual int GetCharacterIndex(Character selCharacter)
    {
        int i = 0;
        foreach (Character cur in CharacterList.Values)
        {
            if (cur == selCharacter)
                return i;
            i++;
        }

        return 0;
    }

    public virtual SkillInfo GetCharacterSkill(int skillID)
    {
        if (!CharacterSkillList.ContainsKey(skillID))
            return null;

        return CharacterSkillList[skillID];
    }

    /// <summary>
    /// An unknown ID gives an empty string rather than null.
    /// </summary>
    public virtual string GetCharacterName(int characterID)
    {
        Character character = GetCharacter(characterID);
        return character == null ? String.Empty : character.GetCharacterName();
    }

    public virtual int GetCharacterCount() { return CharacterList.Count; }

    /// <summary>
    /// Uses the same 50-slot layout as GetCharacterLevelList: 1 marks an unlocked character, and 0
    /// marks any other state or an unused slot.
    /// </summary>
    public virtual byte[] GetCharacterStatusList()
    {
        int i = 0;
        byte[] ret = new byte[50];
        foreach (Character test in CharacterList.Values)
        {
            if (test.GetCharacterState() == ECharacterState.CS_Unlock)
                ret[i] = 1;
            i++;
        }
        return ret;
    }

    public virtual int GetCanPurchaseCharacterCount()
    {
        int ret = 0;
        foreach (Character cur in CharacterList.Values)
        {
            if (cur.CanPurchase())
                ret++;
        }

        return ret;
    }

    public virtual int GetUnlockCharacterCount()
    {
        int ret = 0;
        foreach (Character cur in CharacterList.Values)
        {
            if (cur.GetCharacterState() == ECharacterState.CS_Unlock)
                ret++;
        }

        return ret;
    }

    public virtual Character GetTutorialCharacter()
    {
        return GetCharacter(TUTORIAL_CHARACTER_ID);
    }

    /// <summary>
    /// Both overloads treat an unknown ID or a null character as not owned.
    /// </summary>
    public virtual bool IsOwnedCharacter(int characterID)
    {
        Character character = GetCharacter(characterID);
        return IsOwnedCharacter(character);
    }

    public virtual bool IsOwnedCharacter(Character character)
    {
        return character != null ? character.GetCharacterState() == ECharacterState.CS_Unlock : false;
    }

    public virtual void UnlockCharacter(int characterID)
    {
        Character character = GetCharacter(characterID);
        UnlockCharacter(character);
    }

    /// <summary>
    /// Null, as from an unknown ID, is ignored. Otherwise the whole table is saved at once, then
    /// the achievement count and unlock activities are refreshed so they see the new state.
    /// </summary>
    public virtual void UnlockCharacter(Character character)
    {
        if (character == null)
            return;

        character.SetCharacterState(ECharacterState.CS_Unlock);
        SaveCharacterData();
        AchievementCollector.Instance().SyncAchieveData(EAchvDataType.DT_UnlockRoleCnt, (uint)GetUnlockCharacterCount());
        ActivityManager.Instance().RefreshStateByType(EActivityType.UnlockCharacter);
    }

    /// <summary>
    /// Saves the selection immediately. Passing null clears the in-memory choice, but
    /// SaveSelectCharacter then writes nothing, so the stored ID stays.
    /// </summary>
    public virtual void SetCurCharacter(Character character)
    {
        mCurCharacter = character;
        SaveSelectCharacter();
    }

    public virtual Character GetCurCharacter() { return mCurCharacter; }

    /// <summary>
    /// Yields 0 when no character is selected.
    /// </summary>
    public virtual float GetCurCharacterSkillRatio(ESkillType skillType)
    {
        return mCurCharacter != null ? mCurCharacter.GetCurSkillRatio(skillType) : 0;
    }

    /// <summary>
    /// Writes every character as id,state,level with entries joined by '|'. For example, ids 3 and
    /// 5 give "3,1,2|5,0,1". The state is written as the enum's numeric value.
    /// </summary>
    public virtual void SaveCharacterData()
    {
        string saveText = string.Empty;
        foreach (Character test in CharacterList.Values)
        {
            if (test == null) continue;
            uint state = (uint)test.GetCharacterState();
            saveText += test.GetCharacterID() + ",";
            saveText += state + ",";
            saveText += test.GetCurLevel() + "|";
        }
        // Drops the trailing '|' after the last entry.
        saveText = saveText.Remove(saveText.Length - 1);
        PlayerSettingsManager.Instance().SetByteArray(CHARACTER_DATA_KEY, System.Text.Encoding.Default.GetBytes(saveText));
    }

    /// <summary>
    /// Reverses SaveCharacterData's format. No stored bytes leaves the config defaults in place.
    /// Entries with fewer than three fields are skipped, and IDs missing from the catalog are
    /// ignored. A non-numeric field makes Convert.ToUInt32 throw.
    /// </summary>
    public virtual void LoadCharacterData()
    {
        byte[] temp = PlayerSettingsManager.Instance().GetByteArray(CHARACTER_DATA_KEY);
        if (temp == null)
            return;
        string result = System.Text.Encoding.Default.GetString(temp);
        string[] cSplit = result.Split('|');
        foreach (string sCharacter in cSplit)
        {
            string[] value = sCharacter.Split(',');
            if (value.Length < 3)
                continue;
            uint characterID = Convert.ToUInt32(value[0]);
            uint state = Convert.ToUInt32(value[1]);
            uint curLevel = Convert.ToUInt32(value[2]);
            Character character = GetCharacter((int)characterID);
            if (character != null)
            {
                character.SetCharacterState((ECharacterState)state);
                character.SetCurLevel((int)curLevel);
            }
        }
    }

    public virtual void SaveSelectCharacter()
    {
        if (mCurCharacter != null)
            PlayerSettingsManager.Instance().SetUInt(CUR_SELECT_CHARACTER_DATA_KEY, mCurCharacter.GetCharacterID());
    }

    /// <summary>
    /// A stored ID whose int value is not positive, such as 0, falls back to the first owned
    /// character. Otherwise the ID is looked up, and an unknown ID leaves a null selection.
    /// </summary>
    public virtual void LoadSelectCharacter()
    {
        uint chaID = PlayerSettingsManager.Instance().GetUInt(CUR_SELECT_CHARACTER_DATA_KEY);
        if ((int)chaID <= 0)
            InitDefaultCharacter();
        else
            SetCurCharacter(GetCharacter((int)chaID));
    }

    /// <summary>
    /// Reads each SKILLS/ELEM. The id, type and percentRatio come from the element's attributes;
    /// the cursor then steps into the element for its child nodes, and an element it cannot enter
    /// is skipped. Missing children keep SkillInfo's defaults. OutNode returns to the ELEM level
    /// before the next FindNode, and a duplicate skill id makes Dictionary.Add throw.
    /// </summary>
    private void LoadCharacterSkillCfg()
    {
        CharacterSkillList.Clear();
        ConfigXml xmlCfg = new ConfigXml(CHARACTER_SKILL_CFG_PATH);
        if (!xmlCfg.IsValid())
            return;
        if (!xmlCfg.FindNode("SKILLS"))
            return;
        if (!xmlCfg.IntoNode())
            return;
        while (xmlCfg.FindNode("ELEM"))
        {
            uint id = xmlCfg.GetAttrib_UInt("id", 0);
            uint type = xmlCfg.GetAttrib_UInt("type", 0);
            int percentRatio = (int)xmlCfg.GetAttrib_UInt("percentRatio", 0);
            if (!xmlCfg.IntoNode())
                continue;
            SkillInfo skill = new SkillInfo();
            skill.SetSkillID(id);
            skill.SetSkillType((ESkillType)type);
            // Any nonzero percentRatio attribute counts as true.
            skill.SetIsPercentRatio(percentRatio != 0);
            if (xmlCfg.FindNode("CurLevel"))
                skill.SetCurLevel(xmlCfg.GetData_Int());
            if (xmlCfg.FindNode("MaxLevel"))
                skill.SetMaxLevel(xmlCfg.GetData_Int());
            if (xmlCfg.FindNode("SkillBarWidth"))
                skill.SetSkillBarWidth(xmlCfg.GetData_Int());
            if (xmlCfg.FindNode("SkillDesc"))
                skill.SetSkillDesc(xmlCfg.GetData());
            if (xmlCfg.FindNode("SkillNextDesc"))
                skill.SetNextSkillDesc(xmlCfg.GetData());
            if (xmlCfg.FindNode("SkillMaxDesc"))
                skill.SetMaxSkillDesc(xmlCfg.GetData());
            if (xmlCfg.FindNode("AdditionRatioList"))
                skill.SetRatioList(FendaVexConvert.Convert2FloatList(xmlCfg.GetData(), ","));
            CharacterSkillList.Add((int)skill.GetSkillID(), skill);
            xmlCfg.OutNode();
        }
    }

    /// <summary>
    /// Uses the same traversal as LoadCharacterSkillCfg over CHARACTERS/ELEM. Only id comes from an
    /// attribute and everything else from child nodes. A duplicate character id makes
    /// Dictionary.Add throw.
    /// </summary>
    private void LoadCharacterCfg()
    {
        CharacterList.Clear();
        ConfigXml xmlCfg = new ConfigXml(CHARACTER_CFG_PATH);
        if (!xmlCfg.IsValid())
            return;
        if (!xmlCfg.FindNode("CHARACTERS"))
            return;
        if (!xmlCfg.IntoNode())
            return;
        while (xmlCfg.FindNode("ELEM"))
        {
            uint id = xmlCfg.GetAttrib_UInt("id", 0);
            if (!xmlCfg.IntoNode())
                continue;
            Character chara = new Character();
            chara.SetCharacterID(id);
            if (xmlCfg.FindNode("Name"))
                chara.SetCharacterName(xmlCfg.GetData());
            if (xmlCfg.FindNode("State"))
                chara.SetCharacterState((ECharacterState)xmlCfg.GetData_Int());
            if (xmlCfg.FindNode("PrefabPath"))
                chara.SetPrefabPath(xmlCfg.GetData());
            if (xmlCfg.FindNode("TexturePath"))
                chara.SetTexturePath(xmlCfg.GetData());
            if (xmlCfg.FindNode("HeadPicPath"))
                chara.SetHeadPicPath(xmlCfg.GetData());
            if (xmlCfg.FindNode("Describe"))
                chara.SetCharacterDescribe(xmlCfg.GetData());
            if (xmlCfg.FindNode("GoldPrice"))
                chara.SetGoldPrice(xmlCfg.GetData_Int());
            if (xmlCfg.FindNode("GemPrice"))
                chara.SetGemPrice(xmlCfg.GetData_Int());
            if (xmlCfg.FindNode("CurLevel"))
                chara.SetCurLevel(xmlCfg.GetData_Int());
            if (xmlCfg.FindNode("MaxLevel"))
                chara.SetMaxLevel(xmlCfg.GetData_Int());
            if (xmlCfg.FindNode("UpgradeGoldPriceList"))
                chara.SetUpgradeGoldPriceList(FendaVexConvert.Convert2IntList(xmlCfg.GetData(), ","));
            if (xmlCfg.FindNode("UpgradeGemPriceList"))
                chara.SetUpgradeGemPriceList(FendaVexConvert.Convert2IntList(xmlCfg.GetData(), ","));
            // Skill IDs not present in the skill table are dropped without error.
            if (xmlCfg.FindNode("SkillList"))
            {
                List<int> skillList = FendaVexConvert.Convert2IntList(xmlCfg.GetData(), ",");
                foreach (int skillID in skillList)
                {
                    if (CharacterSkillList.ContainsKey(skillID))
                        chara.AddSkill(CharacterSkillList[skillID]);
                }
            }
            if (xmlCfg.FindNode("SoundID"))
                chara.SetSoundID(xmlCfg.GetData_Int());
            if (xmlCfg.FindNode("PropHitSoundID"))
                chara.SetPropHitSound((ESndGameSound)xmlCfg.GetData_Int());
            if (xmlCfg.FindNode("CanPurchase"))
                chara.SetCanPurchase(xmlCfg.GetData_Int() != 0);

            CharacterList.Add((int)chara.GetCharacterID(), chara);
            xmlCfg.OutNode();
        }
    }
    /// <summary>
    /// Selects the first unlocked character in enumeration order; if none is unlocked, the
    /// selection stays as it was.
    /// </summary>
    private void InitDefaultCharacter()
    {
        foreach (Character checkCharacter in CharacterList.Values)
        {
            if (IsOwnedCharacter(checkCharacter))
            {
                SetCurCharacter(checkCharacter);
                break;
            }
        }
    }
}
