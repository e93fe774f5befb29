/*
 * Builds in-memory template records for scene objects. The constructor registers one CDArray under
 * mKeyStr, and each Create method appends a CDTable holding an ID, a SceneObjectType, a name, a
 * resource path and trigger settings. IDs are grouped in blocks of 100 by kind: prop givers from
 * 100, prop effectors from 200, task effectors from 300 and zone effectors from 400. Each record
 * names a trigger effect as an offset from EffectFactory.SO_START_ID, and several records share
 * one effect.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class SceneObjectFactory
{
    public Dictionary<string, CDFloat> mCDFloats;
    public Dictionary<string, CDString> mCDStrings;
    public Dictionary<string, CDArray> mCDArrays;
    public Dictionary<string, CDTable> mCDTables;
    [NonSerialized]
    public static string mPathStr = "SceneObject/";
    [NonSerialized]
    public static string mKeyStr = "SOTemplates";

    /// <summary>
    /// Block starts for each kind of scene object. An object's ID is its block start plus a small
    /// index, and its effect ID is derived from these numbers.
    /// </summary>
    [NonSerialized]
    public static int PROPGIVER_START_ID = 100;
    [NonSerialized]
    public static int PROPEFFECTOR_START_ID = 200;
    [NonSerialized]
    public static int TASKEFFECTOR_START_ID = 300;
    [NonSerialized]
    public static int ZONEEFFECTOR_START_ID = 400;

	
    public SceneObjectFactory()
    {
        mCDFloats = new Dictionary<string, CDFloat>();
        mCDStrings = new Dictionary<string, CDString>();
        mCDArrays = new Dictionary<string, CDArray>();
        mCDTables = new Dictionary<string, CDTable>();

        CDArray cdArray = new CDArray();
        // Must be registered before the Create calls, since AddTable indexes mCDArrays by mKeyStr
        // and the Dictionary indexer throws KeyNotFoundException for a missing key.
        mCDArrays.Add(mKeyStr, cdArray);
        // Records are appended in this call order: eight prop givers (100 to 107), two prop
        // effectors (201, 202), one task effector (301) and four zone effectors (401 to 404).
        CreatePropGiver0();
        CreatePropGiver1();
        CreatePropGiver2();
        CreatePropGiver3();
        CreatePropGiver4();
        CreatePropGiver5();
        CreatePropGiver6();
        CreatePropGiver7();
        CreatePropEffector1();
        CreatePropEffector2();
        CreateTaskEffector1();
        CreateZoneEffector1();
        CreateZoneEffector2();
        CreateZoneEffector3();
        CreateZoneEffector4();
    }

    protected virtual CDTable AddTable()
    {
        // Shared by every Create method. A null return makes the calling method skip its record.
        return mCDArrays[mKeyStr].AddTable();
    }

    /// <summary>
    /// Enum fields are written as their integer value through AddFloat. The overloads are virtual,
    /// so a subclass can change the mapping.
    /// </summary>
    protected virtual float EnumToFloat(SceneRunTimeObjectType e)
    {
        return (int)e;
    }
    protected virtual float EnumToFloat(SceneObjectType e)
    {
        return (int)e;
    }
    protected virtual void CreatePropGiver0()
    {
        // Box 0 is the only giver whose effect ID comes from its own id. With id 100 that is
        // SO_START_ID + 100, the same effect the other givers name directly.
        int id = PROPGIVER_START_ID;
        CDTable table = AddTable();
        if (table != null)
        {
            table.AddFloat("ID", id);
            table.AddFloat("Type", EnumToFloat(SceneObjectType.SOT_PropGiver));
            table.AddString("Name", "道具盒");
            table.AddString("Source", EffectFactory.mPropSourceStr + "DaoJuHe");
            // All givers share Duration -1, TriggerTimes 1 and a player trigger. Only the ID,
            // EffectParam and, for box 107, the name differ between them.
            table.AddFloat("Duration", -1);
            table.AddFloat("TriggerTimes", 1);
            table.AddFloat("TriggerType", EnumToFloat(SceneRunTimeObjectType.SRTOT_Player));
            table.AddFloat("TriggerEffectID", EffectFactory.SO_START_ID+id);
            // EffectParam is the per-box value: -1 here, 1 to 6 for boxes 101 to 106, and -2 for
            // box 107.
            table.AddFloat("EffectParam", -1);
        }
    }
    protected virtual void CreatePropGiver1()
    {
        int id = PROPGIVER_START_ID+1;
        CDTable table = AddTable();
        if (table != null)
        {
            table.AddFloat("ID", id);
            table.AddFloat("Type", EnumToFloat(SceneObjectType.SOT_PropGiver));
            table.AddString("Name", "道具盒");
            table.AddString("Source", EffectFactory.mPropSourceStr + "DaoJuHe");
            table.AddFloat("Duration", -1);
            table.AddFloat("TriggerTimes", 1);
            table.AddFloat("TriggerType", EnumToFloat(SceneRunTimeObjectType.SRTOT_Player));
            // Names the shared giver effect SO_START_ID + 100 rather than SO_START_ID + 101.
            table.AddFloat("TriggerEffectID", EffectFactory.SO_START_ID+PROPGIVER_START_ID);
            table.AddFloat("EffectParam", 1);
        }
    }
    protected virtual void CreatePropGiver2()
    {
        int id = PROPGIVER_START_ID+2;
        CDTable table = AddTable();
        if (table != null)
        {
            table.AddFloat("ID", id);
            table.AddFloat("Type", EnumToFloat(SceneObjectType.SOT_PropGiver));
            table.AddString("Name", "道具盒");
            table.AddString("Source", EffectFactory.mPropSourceStr + "DaoJuHe");
            table.AddFloat("Duration", -1);
            table.AddFloat("TriggerTimes", 1);
            table.AddFloat("TriggerType", EnumToFloat(SceneRunTimeObjectType.SRTOT_Player));
            table.AddFloat("TriggerEffectID", EffectFactory.SO_START_ID+PROPGIVER_START_ID);
            // Differs from box 101 only in ID and in EffectParam 2.
            table.AddFloat("EffectParam", 2);
        }
    }
    protected virtual void CreatePropGiver3()
    {
        int id = PROPGIVER_START_ID+3;
        CDTable table = AddTable();
        if (table != null)
        {
            table.AddFloat("ID", id);
            table.AddFloat("Type", EnumToFloat(SceneObjectType.SOT_PropGiver));
            table.AddString("Name", "道具盒");
            table.AddString("Source", EffectFactory.mPropSourceStr + "DaoJuHe");
            table.AddFloat("Duration", -1);
            table.AddFloat("TriggerTimes", 1);
            table.AddFloat("TriggerType", EnumToFloat(SceneRunTimeObjectType.SRTOT_Player));
            table.AddFloat("TriggerEffectID", EffectFactory.SO_START_ID+PROPGIVER_START_ID);
            // Differs from box 101 only in ID and in EffectParam 3.
            table.AddFloat("EffectParam", 3);
        }
    }
    protected virtual void CreatePropGiver4()
    {
        int id = PROPGIVER_START_ID+4;
        CDTable table = AddTable();
        if (table != null)
        {
            table.AddFloat("ID", id);
            table.AddFloat("Type", EnumToFloat(SceneObjectType.SOT_PropGiver));
            table.AddString("Name", "道具盒");
            table.AddString("Source", EffectFactory.mPropSourceStr + "DaoJuHe");
            table.AddFloat("Duration", -1);
            table.AddFloat("TriggerTimes", 1);
            table.AddFloat("TriggerType", EnumToFloat(SceneRunTimeObjectType.SRTOT_Player));
            table.AddFloat("TriggerEffectID", EffectFactory.SO_START_ID+PROPGIVER_START_ID);
            // Differs from box 101 only in ID and in EffectParam 4.
            table.AddFloat("EffectParam", 4);
        }
    }
    protected virtual void CreatePropGiver5()
    {
        int id = PROPGIVER_START_ID+5;
        CDTable table = AddTable();
        if (table != null)
        {
            table.AddFloat("ID", id);
            table.AddFloat("Type", EnumToFloat(SceneObjectType.SOT_PropGiver));
            table.AddString("Name", "道具盒");
            table.AddString("Source", EffectFactory.mPropSourceStr + "DaoJuHe");
            table.AddFloat("Duration", -1);
            table.AddFloat("TriggerTimes", 1);
            table.AddFloat("TriggerType", EnumToFloat(SceneRunTimeObjectType.SRTOT_Player));
            table.AddFloat("TriggerEffectID", EffectFactory.SO_START_ID+PROPGIVER_START_ID);
            // Differs from box 101 only in ID and in EffectParam 5.
            table.AddFloat("EffectParam", 5);
        }
    }
    protected virtual void CreatePropGiver6()
    {
        int id = PROPGIVER_START_ID+6;
        CDTable table = AddTable();
        if (table != null)
        {
            table.AddFloat("ID", id);
            table.AddFloat("Type", EnumToFloat(SceneObjectType.SOT_PropGiver));
            table.AddString("Name", "道具盒");
            table.AddString("Source", EffectFactory.mPropSourceStr + "DaoJuHe");
            table.AddFloat("Duration", -1);
            table.AddFloat("TriggerTimes", 1);
            table.AddFloat("TriggerType", EnumToFloat(SceneRunTimeObjectType.SRTOT_Player));
            table.AddFloat("TriggerEffectID", EffectFactory.SO_START_ID+PROPGIVER_START_ID);
            // Differs from box 101 only in ID and in EffectParam 6.
            table.AddFloat("EffectParam", 6);
        }
    }
    protected virtual void CreatePropGiver7()
    {
        int id = PROPGIVER_START_ID + 7;
        CDTable table = AddTable();
        if (table != null)
        {
            table.AddFloat("ID", id);
            table.AddFloat("Type", EnumToFloat(SceneObjectType.SOT_PropGiver));
            table.AddString("Name", "任务5道具盒");
            table.AddString("Source", EffectFactory.mPropSourceStr + "DaoJuHe");
            table.AddFloat("Duration", -1);
            table.AddFloat("TriggerTimes", 1);
            table.AddFloat("TriggerType", EnumToFloat(SceneRunTimeObjectType.SRTOT_Player));
            table.AddFloat("TriggerEffectID", EffectFactory.SO_START_ID + PROPGIVER_START_ID);
            // The value -2 sets this box apart from boxes 100 to 106, whose EffectParam is -1 or 1
            // to 6.
            table.AddFloat("EffectParam", -2);
        }
    }
    /************************************/
    //PropEffector
    /************************************/
    protected virtual void CreatePropEffector1()
    {
        // Prop effectors derive the effect from their own ID, which gives SO_START_ID + 201 here
        // and SO_START_ID + 202 for the next record.
        int id = PROPEFFECTOR_START_ID+1;
        CDTable table = AddTable();
        if (table != null)
        {
            table.AddFloat("ID", id);
            table.AddFloat("Type", EnumToFloat(SceneObjectType.SOT_PropEffector));
            table.AddString("Name", "食人花");
            table.AddString("Source", EffectFactory.mPropSourceStr + "Guang");
            table.AddFloat("Duration", -1);
            table.AddFloat("TriggerTimes", 1);
            table.AddFloat("TriggerType", EnumToFloat(SceneRunTimeObjectType.SRTOT_Player));
            table.AddFloat("TriggerEffectID", EffectFactory.SO_START_ID + id);
            // NeedRemoteAsyn appears only on the two prop effector records, and both set it to 1.
            table.AddFloat("NeedRemoteAsyn", 1);
        }
    }
    protected virtual void CreatePropEffector2()
    {
        int id = PROPEFFECTOR_START_ID+2;
        CDTable table = AddTable();
        if (table != null)
        {
            table.AddFloat("ID", id);
            table.AddFloat("Type", EnumToFloat(SceneObjectType.SOT_PropEffector));
            table.AddString("Name", "大旋风");
            table.AddString("Source", EffectFactory.mPropSourceStr + "DaXuanFeng");
            // Differs from effector 201 in having Duration 4 and TriggerTimes 0 instead of -1 and
            // 1.
            table.AddFloat("Duration", 4f);
            table.AddFloat("TriggerTimes", 0);
            table.AddFloat("TriggerType", EnumToFloat(SceneRunTimeObjectType.SRTOT_Player));
            table.AddFloat("TriggerEffectID", EffectFactory.SO_START_ID + id);
            table.AddFloat("NeedRemoteAsyn", 1);
        }
    }
    /************************************/
    //TaskEffector
    /************************************/
    protected virtual void CreateTaskEffector1()
    {
        int id = TASKEFFECTOR_START_ID+1;
        CDTable table = AddTable();
        if (table != null)
        {
            table.AddFloat("ID", id);
            table.AddFloat("Type", EnumToFloat(SceneObjectType.SOT_TaskEffector));
            table.AddString("Name", "标靶");

            table.AddString("Source", EffectFactory.mTaskSourceStr + "BiaoBa");
            table.AddFloat("Duration", -1);
            table.AddFloat("TriggerTimes", 0);
            // The task effector is the only record here triggered by SRTOT_SceneObject; every
            // other record uses SRTOT_Player.
            table.AddFloat("TriggerType", EnumToFloat(SceneRunTimeObjectType.SRTOT_SceneObject));
            table.AddFloat("TriggerEffectID", EffectFactory.SO_START_ID + id);
            // IsAimable appears only on this record.
            table.AddFloat("IsAimable", 1);
        }
    }
    
    /************************************/
    //ZoneEffector
    /************************************/
    protected virtual void CreateZoneEffector1()
    {
        int id = ZONEEFFECTOR_START_ID+1;
        CDTable table = AddTable();
        if (table != null)
        {
            table.AddFloat("ID", id);
            table.AddFloat("Type", EnumToFloat(SceneObjectType.SOT_ZoneEffector));
            table.AddString("Name", "AFD瀑布水面");
            table.AddString("Source", EffectFactory.mZoneSourceStr + "AFD_ShuiMian1");

            table.AddFloat("Duration", -1);
            table.AddFloat("TriggerTimes", 0);
            // Zone effectors add TriggerTimesPerTarget, which is -1 on all four.
            table.AddFloat("TriggerTimesPerTarget", -1);
            table.AddFloat("TriggerType", EnumToFloat(SceneRunTimeObjectType.SRTOT_Player));
            // Gives effect SO_START_ID + 401.
            table.AddFloat("TriggerEffectID", EffectFactory.SO_START_ID + id);
            table.AddFloat("DestroyEffectWhenUnTrigger", 1);
        }
    }
    protected virtual void CreateZoneEffector2()
    {
        int id = ZONEEFFECTOR_START_ID +2;
        CDTable table = AddTable();
        if (table != null)
        {
            table.AddFloat("ID", id);
            table.AddFloat("Type", EnumToFloat(SceneObjectType.SOT_ZoneEffector));
            table.AddString("Name", "AFD室内水面2");
            table.AddString("Source", EffectFactory.mZoneSourceStr + "AFD_ShuiMian2");

            table.AddFloat("Duration", -1);
            table.AddFloat("TriggerTimes", 0);
            table.AddFloat("TriggerTimesPerTarget", -1);
            table.AddFloat("TriggerType", EnumToFloat(SceneRunTimeObjectType.SRTOT_Player));
            // With id 402, id - 1 makes this zone reuse effect SO_START_ID + 401, the same as zone
            // 401.
            table.AddFloat("TriggerEffectID", EffectFactory.SO_START_ID + id - 1);
            table.AddFloat("DestroyEffectWhenUnTrigger", 1);
        }
    }
    protected virtual void CreateZoneEffector3()
    {
        int id = ZONEEFFECTOR_START_ID +3;
        CDTable table = AddTable();
        if (table != null)
        {
            table.AddFloat("ID", id);
            table.AddFloat("Type", EnumToFloat(SceneObjectType.SOT_ZoneEffector));
            table.AddString("Name", "山谷水面");
            table.AddString("Source", EffectFactory.mZoneSourceStr + "SG_ShuiMian");

            table.AddFloat("Duration", -1);
            table.AddFloat("TriggerTimes", 0);
            table.AddFloat("TriggerTimesPerTarget", -1);
            table.AddFloat("TriggerType", EnumToFloat(SceneRunTimeObjectType.SRTOT_Player));
            // With id 403, 403 - 2 = 401, so this zone also uses effect SO_START_ID + 401.
            table.AddFloat("TriggerEffectID", EffectFactory.SO_START_ID + id - 2);
            table.AddFloat("DestroyEffectWhenUnTrigger", 1);
        }
    }
    protected virtual void CreateZoneEffector4()
    {
        int id = ZONEEFFECTOR_START_ID + 4;
        CDTable table = AddTable();
        if (table != null)
        {
            table.AddFloat("ID", id);
            table.AddFloat("Type", EnumToFloat(SceneObjectType.SOT_ZoneEffector));
            table.AddString("Name", "sky加速");
            table.AddString("Source", EffectFactory.mZoneSourceStr + "SKY_JiaSu");
            table.AddFloat("Duration", -1);
            table.AddFloat("TriggerTimes", 0);
            table.AddFloat("TriggerTimesPerTarget", -1);
            table.AddFloat("TriggerType", EnumToFloat(SceneRunTimeObjectType.SRTOT_Player));
            // With id 404, 404 - 2 = 402 gives effect SO_START_ID + 402, which no other record
            // here names.
            table.AddFloat("TriggerEffectID", EffectFactory.SO_START_ID + id - 2);
            // This is the only zone with DestroyEffectWhenUnTrigger 0; the other three set it to
            // 1.
            table.AddFloat("DestroyEffectWhenUnTrigger", 0);
        }
	}


}
