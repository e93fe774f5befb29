/*
 * Builds in-memory template records for pickup props. The constructor fills the static
 * spawn-probability ranges and registers one CDArray under mKeyStr. Each CreatePropN method then
 * appends a CDTable holding an ID, name, icon path and behaviour fields, with enum fields written
 * as floats through the EnumToFloat overloads. GetPropID maps a random number onto the ranges to
 * pick a prop id. Because those ranges are filled only in the constructor, a PropFactory must be
 * constructed before GetPropID is used.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class PropFactory 
{
    public Dictionary<string, CDFloat> mCDFloats;
    public Dictionary<string, CDString> mCDStrings;
    public Dictionary<string, CDArray> mCDArrays;
    public Dictionary<string, CDTable> mCDTables;
    [NonSerialized]
    public static string                 mKeyStr = "PropTemplates";

    public string mTextureRootStr;
    [Serializable]
    public enum PropType
    {
        N2O = 1, //氮气
        DaoDan ,//导弹
        HuDun, //护盾
        YingZi, //影子
		AIDaoDan,//追踪导弹·
    }
    [NonSerialized]
    public static int PROP_NUM = 4;
    [NonSerialized]
    public static int RANK_NUM = 1;
    [NonSerialized]
    public static int TYPE_NUM = 1;
    [NonSerialized]
    public static Vector2[,,] PROP_SPAWN_MAP = new Vector2[TYPE_NUM, RANK_NUM, PROP_NUM];
    [NonSerialized]
    public static int[,] PROP_RANK_MAP = new int[RANK_NUM, RANK_NUM];

    public PropFactory()
    {
        mCDFloats = new Dictionary<string, CDFloat>();
        mCDStrings = new Dictionary<string, CDString>();
        mCDArrays = new Dictionary<string, CDArray>();
        mCDTables = new Dictionary<string, CDTable>();
        mTextureRootStr = "UiTexture/Prop/";
        // The four ranges are contiguous and cover 0..1, so their widths give the odds: 0.25,
        // 0.22, 0.25 and 0.28 for ids 1 to 4.
        PROP_SPAWN_MAP[0, 0, 0] = new Vector2(0.0f, 0.25f);
        PROP_SPAWN_MAP[0, 0, 1] = new Vector2(0.25f, 0.47f);
        PROP_SPAWN_MAP[0, 0, 2] = new Vector2(0.47f, 0.72f);
        PROP_SPAWN_MAP[0, 0, 3] = new Vector2(0.72f, 1.0f);
        CDArray cdArray = new CDArray();
        // The array must be registered before the CreateProp calls, because AddTable looks it up
        // by mKeyStr.
        mCDArrays.Add(mKeyStr, cdArray);
        // Call order, not declaration order, decides the order of the AddTable calls.
        CreateProp1();
        CreateProp2();
        CreateProp3();
        CreateProp4();
		CreateProp5();
    }

    protected virtual CDTable AddTable()
    {
        return mCDArrays[mKeyStr].AddTable();
    }

    protected virtual float EnumToFloat(PropMutexType e)
    {
        return (int)e;
    }
    protected virtual float EnumToFloat(PropMutexPriority e)
    {
        return (int)e;
    }
    protected virtual float EnumToFloat(PropForbidTriggerCondition e)
    {
        return (int)e;
    }
    protected virtual float EnumToFloat(PropForceStopCondition e)
    {
        return (int)e;
    }
    protected virtual float EnumToFloat(PropPipelineType e)
    {
        return (int)e;
    }
    protected virtual float EnumToFloat(PlayerPropertyType e)
    {
        return (int)e;
    }
    public static int GetPropID(Player player)
    {
        // A null player yields -1. Otherwise a uniform draw in 0..1 goes through the spawn ranges.
        return player == null ? -1 : GetPropID(UnityEngine.Random.Range(0.0f, 1.0f));
    }
    //按照概率出道具
    public static int GetPropID( float percent )
    {
        // Returns the 1-based id of the first range that holds percent. For example, 0.5 misses
        // [0,0.25) and [0.25,0.47), then matches [0.47,0.72) at i = 2 and returns 3. A value
        // outside every range, such as 1.0 or a negative number, returns 0.
        for(int i = 0;i < PROP_NUM;++i)//有序
        {
            if( percent >= PROP_SPAWN_MAP[0,0,i].x && percent < PROP_SPAWN_MAP[0,0,i].y)
            {
                return i+1;
            }
        }
        return 0;
    }
    protected virtual void CreateProp1()
    {
        int id = 1;
        CDTable table = AddTable();
        // When AddTable returns null, this prop's record is skipped without notice.
        if (table != null)
        {
            table.AddFloat("ID", id);
            table.AddString("Name", "氮气");
            table.AddString("Icon", mTextureRootStr + "NO2");
            table.AddFloat("MutexType", EnumToFloat(PropMutexType.PMT_CompatibleSelfType));
            table.AddFloat("MutexPriority", EnumToFloat(PropMutexPriority.PMP_Compatible));
            table.AddFloat("ForbidTriggerCondition", EnumToFloat(PropForbidTriggerCondition.PFTC_None));
            table.AddFloat("ForceStopCondition", EnumToFloat(PropForceStopCondition.PFSC_None));
            table.AddFloat("PipelineType", EnumToFloat(PropPipelineType.PPT_Process));

            // Effect ids are offsets from EffectFactory.PROP_START_ID: prop 1 uses 3, prop 2 uses
            // 1, prop 3 uses 2, prop 4 uses 4 and prop 5 uses 16.
            table.AddFloat("ProcessEffectID", EffectFactory.PROP_START_ID + 3);
        }
    }

    protected virtual void CreateProp2()
    {
        int id = 2;
        CDTable table = AddTable();
        if (table != null)
        {
            table.AddFloat("ID", id);
            table.AddString("Name", "飞弹");
            table.AddString("Icon", mTextureRootStr + "FeiDan");
            table.AddFloat("MutexType", EnumToFloat(PropMutexType.PMT_None));
            table.AddFloat("MutexPriority", EnumToFloat(PropMutexPriority.PMP_Compatible));
            table.AddFloat("ForbidTriggerCondition", EnumToFloat(PropForbidTriggerCondition.PFTC_None));
            table.AddFloat("ForceStopCondition", EnumToFloat(PropForceStopCondition.PFSC_None));
            table.AddFloat("PipelineType", EnumToFloat(PropPipelineType.PPT_Process));

            table.AddFloat("ProcessEffectID", EffectFactory.PROP_START_ID + 1);
        }
    }
    protected virtual void CreateProp5()
    {
		// Same fields as prop 2 apart from the id and the effect offset.
		int id = 5;
        CDTable table = AddTable();
        if (table != null)
        {
            table.AddFloat("ID", id);
            table.AddString("Name", "飞弹");
            table.AddString("Icon", mTextureRootStr + "FeiDan");
            table.AddFloat("MutexType", EnumToFloat(PropMutexType.PMT_None));
            table.AddFloat("MutexPriority", EnumToFloat(PropMutexPriority.PMP_Compatible));
            table.AddFloat("ForbidTriggerCondition", EnumToFloat(PropForbidTriggerCondition.PFTC_None));
            table.AddFloat("ForceStopCondition", EnumToFloat(PropForceStopCondition.PFSC_None));
            table.AddFloat("PipelineType", EnumToFloat(PropPipelineType.PPT_Process));

            table.AddFloat("ProcessEffectID", EffectFactory.PROP_START_ID + 16);
        }
    }
    protected virtual void CreateProp3()
    {
        int id = 3;
        CDTable table = AddTable();
        if (table != null)
        {
            table.AddFloat("ID", id);
            table.AddString("Name", "盾牌");
            table.AddString("Icon", mTextureRootStr + "HuDun/HuDun");
            table.AddFloat("MutexType", EnumToFloat(PropMutexType.PMT_CompatibleSelfType));
            table.AddFloat("MutexPriority", EnumToFloat(PropMutexPriority.PMP_Compatible));
            table.AddFloat("ForbidTriggerCondition", EnumToFloat(PropForbidTriggerCondition.PFTC_None));
            table.AddFloat("ForceStopCondition", EnumToFloat(PropForceStopCondition.PFSC_None));
            table.AddFloat("PipelineType", EnumToFloat(PropPipelineType.PPT_Process));

            table.AddFloat("ProcessEffectID", EffectFactory.PROP_START_ID + 2);
            // Prop 3 adds two effect parameters: a PlayerPropertyType stored as its integer value,
            // and a float of 1 that the inline comment marks as a duration.
            table.AddFloat("EffectParamInt0", EnumToFloat(PlayerPropertyType.PPT_MakeInvincible));
            table.AddFloat("EffectParamFloat0", 1); // duration
        }
    }

    protected virtual void CreateProp4()
    {
        int id = 4;
        CDTable table = AddTable();
        if (table != null)
        {
            table.AddFloat("ID", id);
            table.AddString("Name", "影子");
            table.AddString("Icon", mTextureRootStr + "YingZi");
            table.AddFloat("MutexType", EnumToFloat(PropMutexType.PMT_CompatibleSelfType));
            table.AddFloat("MutexPriority", EnumToFloat(PropMutexPriority.PMP_Compatible));
            table.AddFloat("ForbidTriggerCondition", EnumToFloat(PropForbidTriggerCondition.PFTC_None));
            table.AddFloat("ForceStopCondition", EnumToFloat(PropForceStopCondition.PFSC_None));
            table.AddFloat("PipelineType", EnumToFloat(PropPipelineType.PPT_Process));

            table.AddFloat("ProcessEffectID", EffectFactory.PROP_START_ID + 4);
            // Same parameter pair as prop 3, with a different icon and effect offset.
            table.AddFloat("EffectParamInt0", EnumToFloat(PlayerPropertyType.PPT_MakeInvincible));
            table.AddFloat("EffectParamFloat0", 1); // duration
        }
    }


}
