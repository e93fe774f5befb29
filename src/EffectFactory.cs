/*
 * Builds a set of effect definitions as nested config tables and registers each in mCDTables under
 * a key of the form "Effect_<id>". The constructor creates the four dictionaries, sets the two
 * scene-node path prefixes and then runs a fixed sequence of virtual Create methods. Each Create
 * method takes an ID from a category start ID plus its own index, asks AddTable for the table and
 * fills it with ID, Name, Duration, an Actors array and, in most cases, an Effects array. Elements
 * in the Effects array point back to actors through the numeric "ID" values those actors were
 * given. The root prefixes must be set before the Create calls, because the methods concatenate
 * them into anchor paths.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public partial class EffectFactory
    {
        /// <summary>
        /// Storage for the built configuration, allocated in the constructor. In the code here,
        /// mCDTables is the dictionary that receives every effect definition.
        /// </summary>
        public Dictionary<string, CDFloat> mCDFloats;
        public Dictionary<string, CDString> mCDStrings;
        public Dictionary<string, CDArray> mCDArrays;
        /// <summary>
        /// Maps keys such as "Effect_1001" to the top-level table for each effect, through
        /// AddTable.
        /// </summary>
        public Dictionary<string, CDTable> mCDTables;
        /// <summary>
        /// Asset path prefixes prepended to a source name, for example mRaceSourceStr + "0-9/0-9"
        /// gives "Effect/Race/0-9/0-9". They are public, static and not readonly, so a reassignment
        /// changes the Source strings of every factory built afterwards.
        /// </summary>
        [NonSerialized]
        public static string mCraftSourceStr = "Effect/Craft/";
        [NonSerialized]
        public static string mPropSourceStr = "Effect/Prop/";
        [NonSerialized]
        public static string mPetSourceStr = "Effect/PetAbility/";
        [NonSerialized]
        public static string mGemSourceStr = "Effect/Gem/";
        [NonSerialized]
        public static string mTaskSourceStr = "Effect/Task/";
        [NonSerialized]
        public static string mRaceSourceStr = "Effect/Race/";
        [NonSerialized]
        public static string mZoneSourceStr = "Effect/Zone/";
        [NonSerialized]
        public static string mPopupTipsSourceStr = "Effect/PopupTips/";

        /// <summary>
        /// Construction is the whole build. When it returns, every Create method in the sequence
        /// has run once against the fresh dictionaries. Subclasses can change any single definition
        /// by overriding its virtual Create method.
        /// </summary>
        public EffectFactory()
        {
            mCDFloats = new Dictionary<string, CDFloat>();
            mCDStrings = new Dictionary<string, CDString>();
            mCDArrays = new Dictionary<string, CDArray>();
            mCDTables = new Dictionary<string, CDTable>();

            // These prefixes must be assigned before the Create calls below. In C#, null +
            // "car_tail_1" is just "car_tail_1", so anchor paths built from unset prefixes would
            // silently lose their scene-root part. The deep prefix is the normal one without the
            // trailing "car/effect/", so it can reach nodes under other children of carbody.
            mEffectRootStr = "Scene Root/ROOT/carbone/MODE/carmode/carbody/car/effect/";
            mEffectRootStrDeep = "Scene Root/ROOT/carbone/MODE/carmode/carbody/";
            // Each call adds at most one "Effect_<id>" table. The order matters only when two
            // methods compute the same key, in which case the later one gets the
            // already-registered table back from AddTable.
            CreateEffectOP1();
            CreateEffectOP2();
            CreateEffectOP3();
            CreateEffectOP4();
            CreateEffectOP5();
            CreateEffectOP6();
            CreateEffectOP7();
            CreateEffectOP8();
            CreateEffectOP9();
            CreateEffectOP10();
            CreateEffectOP11();
            CreateEffectOP12();
            CreateEffectOP13();
            CreateEffectOP14();
            CreateEffectOP15();
            CreateEffectOP16();
            CreateEffectOP17();
            CreateEffectOP18();
            CreateEffectOP19();
            CreateEffectOP20();
            CreateEffectOP21();
            CreateEffectOP22();
            CreateEffectOP23();
            CreateEffectOP24();
            CreateEffectOP25();
            CreateEffectOP26();
            CreateEffectOP27();
            CreateEffectOP28();
            CreateEffectOP29();
            CreateEffectOP30();
            CreateEffectOP31();
            CreateEffectOP32();
            CreateEffectAim1();
            CreateEffectAim2();
            CreateEffectAim3();
            CreateEffectAim4();
            CreateEffectProp1();
            CreateEffectProp2();
            CreateEffectProp3();
            CreateEffectProp4();
            CreateEffectProp5();
            CreateEffectProp6();
            CreateEffectProp7();
            CreateEffectProp8();
            CreateEffectProp9();
            CreateEffectProp10();
            CreateEffectProp11();
            CreateEffectProp12();
            CreateEffectProp13();
            CreateEffectProp14();
            CreateEffectProp15();
            CreateEffectProp16();
            CreateEffectSO1();
            CreateEffectSO2();
            CreateEffectSO3();
            CreateEffectSO4();
            CreateEffectSO5();
            CreateEffectSO6();
            CreateEffectPopup1();
            CreateEffectZO1();
            CreateEffectZO2();
            CreateEffectZO3();
            CreateEffectZO4();
            CreateEffectZO5();
            CreateEffectZO6();
            CreateEffectZO7();
            CreateEffectZO8();
            CreateEffectZO9();
            CreateEffectZO10();
            CreateEffectZO11();
            CreateEffectZO12();
            CreateEffectZO13();
            CreateEffectZO14();
            CreateEffectZO15();
            CreateEffectZO16();
            CreateEffectZO17();
            CreateEffectZO18();
            CreateEffectZO19();
            CreateEffectTask1();
            CreateComboEffect();
        }
        /// <summary>
        /// Per-category base IDs. A Create method's table ID and key are base + index, for example
        /// OP_START_ID + 1 = 1001, giving "Effect_1001". The bases are 100 apart at the low end, so
        /// an OP index of 100 or more would give the same key as an AIM index 100 lower. The values
        /// are read at construction time, so changing them first shifts every key.
        /// </summary>
        [NonSerialized]
        public static int OP_START_ID = 1000;
        [NonSerialized]
        public static int AIM_START_ID = 1100;
        [NonSerialized]
        public static int PROP_START_ID = 2000;
        [NonSerialized]
        public static int SO_START_ID = 3000;
        [NonSerialized]
        public static int POPUP_START_ID = 4000;
        [NonSerialized]
        public static int ZO_START_ID = 5000;
        [NonSerialized]
        public static int TASK_START_ID = 6000;

        /// <summary>
        /// Prefix for anchor nodes directly under the car's effect node, assigned in the
        /// constructor.
        /// </summary>
        public string mEffectRootStr;

        /// <summary>
        /// Shorter prefix ending at carbody, used for nodes nested under wing branches.
        /// </summary>
        public string mEffectRootStrDeep;

        /// <summary>
        /// Returns a new empty table registered under k, or the table already stored under k. It
        /// returns null when the stored entry reports a type other than ConfigDataType.Table, and
        /// every caller here skips filling on null. Calling it twice with the same key does not
        /// replace the first table, so the second caller writes into the same table.
        /// </summary>
        protected virtual CDTable AddTable(string k)
        {
            // First registration of a key: the new table is both stored and returned, so callers
            // fill the dictionary's own instance.
            if (!mCDTables.ContainsKey(k))
            {
                CDTable v = new CDTable();
                mCDTables.Add(k, v);
                return v;
            }

            // Guards the cast below. Returning null lets callers skip the whole definition instead
            // of writing into an entry of another type.
            if (mCDTables[k].GetCDType() != ConfigDataType.Table)
                return null;

            return mCDTables[k] as CDTable;
        }

        /// <summary>
        /// The overloads convert each enum through int and then to float, because the config tables
        /// store numbers as floats. Float holds every integer up to 2^24 exactly, so ordinary enum
        /// values round-trip without loss. They are virtual so a subclass can remap the stored
        /// codes.
        /// </summary>
        protected virtual float EnumToFloat(EffecctActorType e)
        {
            int value = (int)e;
            return value;
        }

        protected virtual float EnumToFloat(EffectElementType e)
        {
            int value = (int)e;
            return value;
        }

        protected virtual float EnumToFloat(EffectCameraEffectType e)
        {
            int value = (int)e;
            return value;
        }

        protected virtual float EnumToFloat(EffectCoordinateType e)
        {
            int value = (int)e;
            return value;
        }

        protected virtual float EnumToFloat(EffectMoveTargetType e)
        {
            int value = (int)e;
            return value;
        }

        protected virtual float EnumToFloat(SceneRunTimeObjectType e)
        {
            int value = (int)e;
            return value;
        }

        protected virtual float EnumToFloat(ECraftAnim e)
        {
            int value = (int)e;
            return value;
        }

        protected virtual float EnumToFloat(EffectOffsetType e)
        {
            int value = (int)e;
            return value;
        }

        protected virtual float EnumToFloat(ZoneEffectAttachType e)
        {
            int value = (int)e;
            return value;
        }

        protected virtual float EnumToFloat(EffectConditionType e)
        {
            int value = (int)e;
            return value;
        }

        protected virtual float EnumToFloat(PropFactory.PropType e)
        {
            int value = (int)e;
            return value;
        }

        /// <summary>
        /// Effect 1001 attaches one scene effect to many anchor nodes on the player craft. Both the
        /// table and its single element use Duration -1.
        /// </summary>
        protected virtual void CreateEffectOP1()
        {
            int i = OP_START_ID + 1;
            // "Effect_" + 1001 gives the key "Effect_1001". The same i is stored as the table's
            // ID, so the key and the ID always agree.
            CDTable t = AddTable("Effect_" + i);
            if (t != null)
            {
                t.AddFloat("ID", i);
                t.AddString("Name", "普通加速喷射");
                t.AddFloat("Duration", -1);
                // Actors
                CDArray cdarray = t.AddArray("Actors");
                if (cdarray != null)
                {
                    // Actor1    
                    CDTable cd = cdarray.AddTable();
                    cd.AddFloat("ID", 1);
                    // Actor 1 is resolved from a run-time string, not a fixed object. Effects
                    // below refer to it by its ID value 1.
                    cd.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
                    cd.AddString("RunTimeID", "RTTI_EATargetID0");

                    // Actor2
                    CDTable cd2 = cdarray.AddTable();
                    cd2.AddFloat("ID", 2);
                    cd2.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
                    // The asset path becomes "Effect/Craft/" followed by the name, which is the
                    // same folder and file name repeated.
                    cd2.AddString("Source", mCraftSourceStr + "PuTongJiaSuPenShe/PuTongJiaSuPenShe");
                    // The actor is created with Hiden set to 1. No element in this definition
                    // changes its visibility.
                    cd2.AddFloat("Hiden", 1);
                }

                // Effects
                CDArray e1 = t.AddArray("Effects");
                if (e1 != null)
                {
                    CDTable e11 = e1.AddTable();
                    e11.AddFloat("ID", 1);
                    e11.AddFloat("StartTime", 0);
                    e11.AddFloat("Duration", -1);
                    // AttachMultiClone takes the actor named by ActorID (here 2, the scene effect)
                    // and attaches it to the actor named by AnchorActorID (1, the craft) at each
                    // path in AnchorNodes.
                    e11.AddFloat("Type", EnumToFloat(EffectElementType.ET_AttachMultiClone));
                    e11.AddFloat("ActorID", 2); ;
                    e11.AddFloat("AnchorActorID", 1);
                    // For example, the first entry expands to "Scene
                    // Root/ROOT/carbone/MODE/carmode/carbody/car/effect/car_tail_1". Entries are
                    // plain strings in insertion order, so several layouts of wing nodes can be
                    // listed side by side.
                    CDArray e111 = e11.AddArray("AnchorNodes");
                    if (e111 != null)
                    {
                        e111.AddString(mEffectRootStr + "car_tail_1");
                        e111.AddString(mEffectRootStr + "car_tail_2");
                        // These four paths use the deep prefix and pass through WingL01/WingL02 or
                        // WingR01/WingR02 before reaching the Effect nodes.
                        e111.AddString(mEffectRootStrDeep + "WingL01/WingL02/wingLF/Effect 3/car_tail_7");
                        e111.AddString(mEffectRootStrDeep + "WingR01/WingR02/wingRF/Effect 4/car_tail_8");
                        e111.AddString(mEffectRootStrDeep + "WingL01/WingL02/wingL/Effect 1/car_tail_5");
                        e111.AddString(mEffectRootStrDeep + "WingR01/WingR02/wingR/Effect 2/car_tail_6");
                        // blade
                        e111.AddString(mEffectRootStrDeep + "wingL/Effect 1/car_tail_5");
                        e111.AddString(mEffectRootStrDeep + "wingR/Effect 2/car_tail_6");
                        e111.AddString(mEffectRootStrDeep + "wingLF/Effect 3/car_tail_7");
                        e111.AddString(mEffectRootStrDeep + "wingRF/Effect 4/car_tail_8");
                    }
                }
            }
        }

        /// <summary>
        /// Effect 1002 runs five timed elements together from time 0. It attaches a clone set and a
        /// single attach, applies a relative force, sets a camera effect and plays a sound, then
        /// adds a condition element and a skeleton animation. Every element lasts 1.0 inside the
        /// table's 1.1.
        /// </summary>
        protected virtual void CreateEffectOP2()
        {
            int i = OP_START_ID + 2;
            CDTable t = AddTable("Effect_" + i);
            if (t != null)
            {
                t.AddFloat("ID", i);
                t.AddString("Name", "小喷");
                // The table lasts 1.1 while each element below lasts 1.0.
                t.AddFloat("Duration", 1.1f);
                // Actors
                CDArray cdarray = t.AddArray("Actors");
                if (cdarray != null)
                {
                    /// Actor1  
                    CDTable cd = cdarray.AddTable();
                    cd.AddFloat("ID", 1);
                    cd.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
                    cd.AddString("RunTimeID", "RTTI_EATargetID0");

                    // Actor2
                    CDTable cd2 = cdarray.AddTable();
                    cd2.AddFloat("ID", 2);
                    cd2.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
                    cd2.AddString("Source", mPropSourceStr + "DanQiPenSheRed/DanQiPenSheRed");
                    // Both scene-effect actors set PrePlay. Actor 2 is also created with Hiden and
                    // Frozen set to 1.
                    cd2.AddFloat("PrePlay", 1);
                    cd2.AddFloat("Hiden", 1);
                    cd2.AddFloat("Frozen", 1);

                    // Actor3
                    CDTable cd3 = cdarray.AddTable();
                    cd3.AddFloat("ID", 3);
                    cd3.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
                    cd3.AddString("Source", mPropSourceStr + "DanQiZhuangFeng/DanQiZhuangFeng");
                    cd3.AddFloat("PrePlay", 1);
                }

                // Effects
                CDArray e1 = t.AddArray("Effects");
                if (e1 != null)
                {
                    // Eff1
                    CDTable e11 = e1.AddTable();
                    e11.AddFloat("ID", 1);
                    e11.AddFloat("StartTime", 0);
                    e11.AddFloat("Duration", 1.0f);
                    // The same clone-attach pattern as effect 1001, with tailpipe nodes as
                    // anchors.
                    e11.AddFloat("Type", EnumToFloat(EffectElementType.ET_AttachMultiClone));
                    e11.AddFloat("ActorID", 2); ;
                    e11.AddFloat("AnchorActorID", 1);
                    CDArray e111 = e11.AddArray("AnchorNodes");
                    if (e111 != null)
                    {
                        // Paths under the plain prefix expand to
                        // ".../carbody/car/effect/tailpipe_1" and so on.
                        e111.AddString(mEffectRootStr + "tailpipe_1");
                        e111.AddString(mEffectRootStr + "tailpipe_2");
                        e111.AddString(mEffectRootStr + "tailpipe_3");
                        e111.AddString(mEffectRootStr + "tailpipe_4");
                        // blade
                        e111.AddString(mEffectRootStrDeep + "wingL/effect 1/tailpipe_1");
                        e111.AddString(mEffectRootStrDeep + "wingR/effect 2/tailpipe_2");
                        e111.AddString(mEffectRootStrDeep + "wingLF/effect 3/tailpipe_3");
                        e111.AddString(mEffectRootStrDeep + "wingRF/effect 4/tailpipe_4");
                        e111.AddString(mEffectRootStrDeep + "wingL/Effect 1/tailpipe_5");
                        e111.AddString(mEffectRootStrDeep + "wingR/Effect 2/tailpipe_6");
                        e111.AddString(mEffectRootStrDeep + "wingLF/Effect 3/tailpipe_7");
                        e111.AddString(mEffectRootStrDeep + "wingRF/Effect 4/tailpipe_8");
                        // bus
                        e111.AddString(mEffectRootStrDeep + "WingL01/WingL02/wingLF/Effect 3/tailpipe_7");
                        e111.AddString(mEffectRootStrDeep + "WingR01/WingR02/wingRF/Effect 4/tailpipe_8");
                        e111.AddString(mEffectRootStrDeep + "WingL01/WingL02/wingL/Effect 1/tailpipe_5");
                        e111.AddString(mEffectRootStrDeep + "WingR01/WingR02/wingR/Effect 2/tailpipe_6");
                    }

                    // Eff2
                    CDTable e12 = e1.AddTable();
                    e12.AddFloat("ID", 2);
                    e12.AddFloat("StartTime", 0);
                    e12.AddFloat("Duration", 1.0f);
                    // A single-anchor attach: actor 3 goes onto actor 1 at one absolute path given
                    // directly, not built from either prefix.
                    e12.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
                    e12.AddFloat("ActorID", 3);
                    e12.AddFloat("AnchorActorID", 1);
                    e12.AddString("AnchorNode", "Scene Root/ROOT/center");

                    // Eff3
                    CDTable e13 = e1.AddTable();
                    e13.AddFloat("ID", 3);
                    e13.AddFloat("StartTime", 0);
                    e13.AddFloat("Duration", 1.0f);
                    // RunTimeForce holds a string name, not a vector, so the force itself is not
                    // fixed in this table. Coordinate stores the relative coordinate type as a
                    // float code.
                    e13.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsForce));
                    e13.AddFloat("ActorID", 1);
                    e13.AddFloat("Coordinate", EnumToFloat(EffectCoordinateType.ECT_Relative));
                    e13.AddString("RunTimeForce", "RTTI_EEParamVector30");

                    // Eff4
                    CDTable e14 = e1.AddTable();
                    e14.AddFloat("ID", 4);
                    e14.AddFloat("StartTime", 0);
                    e14.AddFloat("Duration", 1.0f);
                    // Targets actor 1, the craft, with the speed-up camera type, over the same 0
                    // to 1.0 window as the force.
                    e14.AddFloat("Type", EnumToFloat(EffectElementType.ET_CameraEffect));
                    e14.AddFloat("ActorID", 1);
                    e14.AddFloat("CameraEffectType", EnumToFloat(EffectCameraEffectType.ECET_SpeedUp));

                    // Eff5
                    CDTable e15 = e1.AddTable();
                    e15.AddFloat("ID", 5);
                    e15.AddFloat("StartTime", 0);
                    e15.AddFloat("Duration", 1.0f);
                    // This sound names its actor through TargetEffectActorID, not ActorID.
                    e15.AddFloat("Type", EnumToFloat(EffectElementType.ET_PlaySound));
                    e15.AddFloat("TargetEffectActorID", 1);
                    e15.AddString("SoundName", "MiniN2o");

                    // Eff7
                    CDTable e17 = e1.AddTable();
                    e17.AddFloat("ID", 6);
                    e17.AddFloat("StartTime", 0);
                    e17.AddFloat("Duration", 1.0f);
                    // This element has no ActorID. It carries Condition 1 plus a condition type
                    // code for holding the up key.
                    e17.AddFloat("Type", EnumToFloat(EffectElementType.ET_Condition));
                    e17.AddFloat("Condition", 1);
                    e17.AddFloat("ConditionParam", EnumToFloat(EffectConditionType.ECT_HoldUpKey));

                    // Eff8
                    CDTable e18 = e1.AddTable();
                    e18.AddFloat("ID", 8);
                    e18.AddFloat("StartTime", 0);
                    e18.AddFloat("Duration", 1.0f);
                    // StopSmooth and StopSmoothTime are both set to 1 for this animation on actor
                    // 1.
                    e18.AddFloat("Type", EnumToFloat(EffectElementType.ET_SkeletonAnim));
                    e18.AddFloat("ActorID", 1);
                    e18.AddFloat("AnimID", EnumToFloat(ECraftAnim.FeiTingSpeedup));
                    e18.AddFloat("StopSmooth", 1f);
                    e18.AddFloat("StopSmoothTime", 1);
                }
            }
        }

        /// <summary>
        /// Effect 1003 has one actor, the run-time target, and one property element. The element's
        /// Duration of 1 is longer than the table's 0.5.
        /// </summary>
        protected virtual void CreateEffectOP3()
        {
            int i = OP_START_ID + 3;
            CDTable t = AddTable("Effect_" + i);
            if (t != null)
            {
                t.AddFloat("ID", i);
                t.AddString("Name", "改目标属性");
                t.AddFloat("Duration", 0.5f);
                // Actors
                CDArray cdarray = t.AddArray("Actors");
                if (cdarray != null)
                {
                    // Actor1    
                    CDTable cd = cdarray.AddTable();
                    cd.AddFloat("ID", 1);
                    cd.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
                    cd.AddString("RunTimeID", "RTTI_EATargetID0");
                }

                // Effects
                CDArray e1 = t.AddArray("Effects");
                if (e1 != null)
                {
                    CDTable e11 = e1.AddTable();
                    e11.AddFloat("ID", 1);
                    e11.AddFloat("StartTime", 0);
                    e11.AddFloat("Duration", 1);
                    e11.AddFloat("Type", EnumToFloat(EffectElementType.ET_Property));
                    e11.AddFloat("ActorID", 1);
                    // All three property entries are string names, so the property type and both
                    // values are left open here. The same three names appear in effect 1005.
                    e11.AddString("RunTimePropertyType", "RTTI_EEParamInt0");
                    e11.AddString("RunTimePropertyValue", "RTTI_EEParamFloat0");
                    e11.AddString("RunTimePropertyValue1", "RTTI_EEParamInt1");
                }
            }
        }

        /// <summary>
        /// Effect 1004 shows a screen billboard. At time 0 it changes a texture on a run-time node,
        /// sets the actor visible and plays its particle animation, each over 1 second.
        /// </summary>
        protected virtual void CreateEffectOP4()
        {
            int i = OP_START_ID + 4;
            CDTable t = AddTable("Effect_" + i);
            if (t != null)
            {
                t.AddFloat("ID", i);
                t.AddString("Name", "获取道具提示");
                t.AddFloat("Duration", 1f);
                // Actors
                CDArray cdarray = t.AddArray("Actors");
                if (cdarray != null)
                {
                    /// Actor1  
                    CDTable cd = cdarray.AddTable();
                    cd.AddFloat("ID", 1);
                    cd.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_ScreenBillBoard));
                    cd.AddString("Source", mPropSourceStr + "DaoJuTiShi/DaoJuTiShi");
                    // The actor is created with Hiden 1. The ET_Visible element below, with
                    // MakeVisible 1, acts on this same actor ID.
                    cd.AddFloat("Hiden", 1);
                    cd.AddFloat("Frozen", 0);
                }

                // Effects
                CDArray e1 = t.AddArray("Effects");
                if (e1 != null)
                {
                    // Eff1
                    CDTable e11 = e1.AddTable();
                    e11.AddFloat("ID", 1);
                    e11.AddFloat("StartTime", 0);
                    e11.AddFloat("Duration", 1);
                    e11.AddFloat("Type", EnumToFloat(EffectElementType.ET_ChangeTexture));
                    e11.AddFloat("ActorID", 1);
                    e11.AddString("RunTimeNode", "RTTI_Node0");
                    e11.AddString("RunTimeTexture", "RTTI_Texture0");

                    // Eff2
                    CDTable e12 = e1.AddTable();
                    e12.AddFloat("ID", 2);
                    e12.AddFloat("StartTime", 0);
                    e12.AddFloat("Duration", 1);
                    e12.AddFloat("Type", EnumToFloat(EffectElementType.ET_Visible));
                    e12.AddFloat("ActorID", 1);
                    e12.AddFloat("MakeVisible", 1);

                    // Eff3
                    CDTable e13 = e1.AddTable();
                    e13.AddFloat("ID", 3);
                    e13.AddFloat("StartTime", 0);
                    e13.AddFloat("Duration", 1);
                    e13.AddFloat("Type", EnumToFloat(EffectElementType.ET_ParticleAnim));
                    e13.AddFloat("ActorID", 1);
                }
            }
        }

        /// <summary>
        /// Effect 1005 is built the same way as 1003, with the same table duration and property
        /// names. The only difference is how actor 1 is resolved.
        /// </summary>
        protected virtual void CreateEffectOP5()
        {
            int i = OP_START_ID + 5;
            CDTable t = AddTable("Effect_" + i);
            if (t != null)
            {
                t.AddFloat("ID", i);
                t.AddString("Name", "改自己属性");
                t.AddFloat("Duration", 0.5f);
                // Actors
                CDArray cdarray = t.AddArray("Actors");
                if (cdarray != null)
                {
                    // Actor1    
                    CDTable cd = cdarray.AddTable();
                    cd.AddFloat("ID", 1);
                    cd.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
                    // Resolves the craft from the executor run-time ID, where effect 1003 uses the
                    // target ID.
                    cd.AddString("RunTimeID", "RTTI_EAExecutorID0");
                }

                // Effects
                CDArray e1 = t.AddArray("Effects");
                if (e1 != null)
                {
                    CDTable e11 = e1.AddTable();
                    e11.AddFloat("ID", 1);
                    e11.AddFloat("StartTime", 0);
                    e11.AddFloat("Duration", 1);
                    e11.AddFloat("Type", EnumToFloat(EffectElementType.ET_Property));
                    e11.AddFloat("ActorID", 1);
                    e11.AddString("RunTimePropertyType", "RTTI_EEParamInt0");
                    e11.AddString("RunTimePropertyValue", "RTTI_EEParamFloat0");
                    e11.AddString("RunTimePropertyValue1", "RTTI_EEParamInt1");
                }
            }
        }

        /// <summary>
        /// Effect 1006 uses the same texture-change and particle pattern as 1004. It has no
        /// visibility element, and the billboard is created with Hiden 0.
        /// </summary>
        protected virtual void CreateEffectOP6()
        {
            int i = OP_START_ID + 6;
            CDTable t = AddTable("Effect_" + i);
            if (t != null)
            {
                t.AddFloat("ID", i);
                t.AddString("Name", "比赛最后倒计时");
                t.AddFloat("Duration", 1f);
                // Actors
                CDArray cdarray = t.AddArray("Actors");
                if (cdarray != null)
                {
                    /// Actor1  
                    CDTable cd = cdarray.AddTable();
                    cd.AddFloat("ID", 1);
                    cd.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_ScreenBillBoard));
                    cd.AddString("Source", mRaceSourceStr + "0-9/0-9");
                    // With Hiden 0 the billboard is not created hidden, so no ET_Visible step is
                    // included.
                    cd.AddFloat("Hiden", 0);
                    cd.AddFloat("Frozen", 0);
                }

                // Effects
                CDArray e1 = t.AddArray("Effects");
                if (e1 != null)
                {
                    // Eff1
                    CDTable e11 = e1.AddTable();
                    e11.AddFloat("ID", 1);
                    e11.AddFloat("StartTime", 0);
                    e11.AddFloat("Duration", 1);
                    e11.AddFloat("Type", EnumToFloat(EffectElementType.ET_ChangeTexture));
                    e11.AddFloat("ActorID", 1);
                    e11.AddString("RunTimeNode", "RTTI_Node0");
                    e11.AddString("RunTimeTexture", "RTTI_Texture0");

                    // Eff2
                    CDTable e12 = e1.AddTable();
                    e12.AddFloat("ID", 2);
                    e12.AddFloat("StartTime", 0);
                    e12.AddFloat("Duration", 1);
                    e12.AddFloat("Type", EnumToFloat(EffectElementType.ET_ParticleAnim));
                    e12.AddFloat("ActorID", 1);
                }
            }
        }

        protected virtual void CreateEffectOP7()
        {
        }

        /// <summary>
        /// Effect 1008 consists of a single sound element.
        /// </summary>
        protected virtual void CreateEffectOP8()
        {
            int i = OP_START_ID + 8;
            CDTable t = AddTable("Effect_" + i);
            if (t != null)
            {
                t.AddFloat("ID", i);
                t.AddString("Name", "释放淘气精灵音效");
                t.AddFloat("Duration", 1);
                // Actors
                CDArray cdarray = t.AddArray("Actors");
                // The Actors array is still added but left empty, so no element here can name an
                // actor.
                if (cdarray != null)
                {
                }

                // Effects
                CDArray e1 = t.AddArray("Effects");
                if (e1 != null)
                {
                    CDTable e11 = e1.AddTable();
                    e11.AddFloat("ID", 1);
                    e11.AddFloat("StartTime", 0);
                    e11.AddFloat("Duration", 1);
                    e11.AddFloat("Type", EnumToFloat(EffectElementType.ET_PlaySound));
                    // Unlike the sounds in 1002 and 1011, this element names no
                    // TargetEffectActorID and sets PlayAlways to 1.
                    e11.AddFloat("PlayAlways", 1);
                    e11.AddString("SoundName", "Prop_DaoDanShiFang");
                }
            }
        }

        /// <summary>
        /// Effect 1009 declares one screen-billboard actor and adds no Effects array. Effect 1010
        /// below has the same shape with a different source.
        /// </summary>
        protected virtual void CreateEffectOP9()
        {
            int i = OP_START_ID + 9;
            CDTable t = AddTable("Effect_" + i);
            if (t != null)
            {
                t.AddFloat("ID", i);
                t.AddString("Name", "第二圈");
                t.AddFloat("Duration", 1);
                // Actors
                CDArray cdarray = t.AddArray("Actors");
                if (cdarray != null)
                {
                    // Actor1    
                    CDTable cd = cdarray.AddTable();
                    cd.AddFloat("ID", 1);
                    cd.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_ScreenBillBoard));
                    cd.AddString("Source", mRaceSourceStr + "DiErQuan/DiErQuan");
                }
            }
        }

        /// <summary>
        /// Same structure as 1009; only the Name and the billboard Source differ.
        /// </summary>
        protected virtual void CreateEffectOP10()
        {
            int i = OP_START_ID + 10;
            CDTable t = AddTable("Effect_" + i);
            if (t != null)
            {
                t.AddFloat("ID", i);
                t.AddString("Name", "最后一圈");
                t.AddFloat("Duration", 1);
                // Actors
                CDArray cdarray = t.AddArray("Actors");
                if (cdarray != null)
                {
                    // Actor1    
                    CDTable cd = cdarray.AddTable();
                    cd.AddFloat("ID", 1);
                    cd.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_ScreenBillBoard));
                    cd.AddString("Source", mRaceSourceStr + "ZuiHouYiQuan/ZuiHouYiQuan");
                }
            }
        }

        /// <summary>
        /// Effect 1011 attaches a scene effect to a run-time object and plays a sound. The sound's
        /// Duration of 3 matches the table's 3.0, while the attach element lasts 1.
        /// </summary>
        protected virtual void CreateEffectOP11()
        {
            int i = OP_START_ID + 11;
            CDTable t = AddTable("Effect_" + i);
            if (t != null)
            {
                t.AddFloat("ID", i);
                t.AddString("Name", "盾牌特效");
                t.AddFloat("Duration", 3.0f);
                // Actors
                CDArray cdarray = t.AddArray("Actors");
                if (cdarray != null)
                {
                    /// Actor1  
                    CDTable cd = cdarray.AddTable();
                    cd.AddFloat("ID", 1);
                    // A run-time object actor takes both its type and its ID from string names,
                    // where the player-craft actors above only take an ID.
                    cd.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_RunTimeObject));
                    cd.AddString("RunTimeType", "RTTI_EATargetType0");
                    cd.AddString("RunTimeID", "RTTI_EATargetID0");

                    // Actor2
                    CDTable cd2 = cdarray.AddTable();
                    cd2.AddFloat("ID", 2);
                    cd2.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
                    cd2.AddString("Source", mPropSourceStr + "HuDun/HuDun");
                    cd2.AddFloat("Hiden", 0); ;
                    cd2.AddFloat("Frozen", 0);
                }

                // Effects
                CDArray e1 = t.AddArray("Effects");
                if (e1 != null)
                {
                    CDTable e11 = e1.AddTable();
                    e11.AddFloat("ID", 1);
                    e11.AddFloat("StartTime", 0);
                    e11.AddFloat("Duration", 1);
                    e11.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
                    e11.AddFloat("ActorID", 2);
                    // AttachByOffsetZero is set to 1 on this attach, which none of the other
                    // attach elements here set.
                    e11.AddFloat("AttachByOffsetZero", 1);
                    e11.AddFloat("AnchorActorID", 1);
                    e11.AddString("AnchorNode", "Scene Root/ROOT/center");
                    // The Listeners array holds the single number 1, added only when the array was
                    // created.
                    CDArray e112 = e11.AddArray("Listeners");
                    if (e112 != null) e112.AddFloat(1); // 开始 结束 监听器

                    CDTable e12 = e1.AddTable();
                    e12.AddFloat("ID", 2);
                    e12.AddFloat("StartTime", 0);
                    // This element ends at 3, the full table duration, two seconds after the
                    // attach element ends.
                    e12.AddFloat("Duration", 3);
                    e12.AddFloat("Type", EnumToFloat(EffectElementType.ET_PlaySound));
                    e12.AddFloat("TargetEffectActorID", 1);
                    e12.AddString("SoundName", "Prop_DunPai");
                }
            }
        }
}
