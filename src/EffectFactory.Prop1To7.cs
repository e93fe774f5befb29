/*
 * Builds the configuration tables for seven prop effects, one protected virtual method each,
 * registering a table under "Effect_" plus PROP_START_ID plus an offset from 1 to 7. Each method
 * follows the same steps: create the table, write ID, Name and Duration, fill an Actors array with
 * numbered actor tables, then fill an Effects array whose elements point back at those actors
 * through ActorID, AnchorActorID, MoveTargetActorID and Listeners. Because every numeric field
 * goes in through AddFloat, enum values are converted with EnumToFloat and on/off flags are stored
 * as 1. The methods read the class members mPropSourceStr, mEffectRootStr and mEffectRootStrDeep
 * to build asset and node paths, and each writes under its own distinct key.
 */
using UnityEngine;

public partial class EffectFactory
{
    /// <summary>
    /// 创建道具特效
    /// </summary>
    protected virtual void CreateEffectProp1()
    {
        //发射飞弹
        int effectId = PROP_START_ID + 1;
        // AddTable can return null; every write below sits inside this check, so on null nothing
        // at all is written for this prop.
        CDTable cfg = AddTable("Effect_" + effectId);
        if(cfg != null)
        {
            // The stored ID equals the numeric suffix of the key, so with PROP_START_ID + 1 the
            // key is "Effect_" followed by that same sum.
            cfg.AddFloat("ID", effectId);
            cfg.AddString("Name", "飞弹");

            // Top-level length of the whole effect; the element StartTime values in this method
            // lie between 0 and 0.75, and no element ends later than 1.0.
            cfg.AddFloat("Duration", 2f);
            //注册拜访个演员源信息
            CDArray effectActors = cfg.AddArray("Actors");
            // Actor IDs 1 to 4 declared here are the numbers the Effects entries below refer to;
            // renumbering an actor means updating every ActorID, AnchorActorID, MoveTargetActorID
            // and Listeners value that names it.
            if(effectActors != null)
            {
                //本体
                CDTable actor;
                actor = effectActors.AddTable();
                actor.AddFloat("ID", 1);
                actor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
                // Actor 1 is filled from the runtime key RTTI_EAExecutorID0 rather than from an
                // asset path; every method's actor 1 uses this key except CreateEffectProp3.
                actor.AddString("RunTimeID", "RTTI_EAExecutorID0");

                //目标
                actor = effectActors.AddTable();
                // Actor 2 carries both a RunTimeType and a RunTimeID key; CreateEffectProp4 and
                // CreateEffectProp7 use the identical pair, so keep the strings in step.
                actor.AddFloat("ID", 2);
                actor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_RunTimeObject));
                actor.AddString("RunTimeType", "RTTI_EATargetType0");
                actor.AddString("RunTimeID", "RTTI_EATargetID0");
                //飞弹
                actor = effectActors.AddTable();
                actor.AddFloat("ID", 3);
                actor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
                // Source is mPropSourceStr followed by a folder/name path; Hiden and Frozen are
                // set on actors 3 and 4 here but not on the two runtime actors.
                actor.AddString("Source", mPropSourceStr + "FeiDan/FeiDan");
                actor.AddFloat("Hiden", 1);
                actor.AddFloat("Frozen", 1);
                //爆炸
                actor = effectActors.AddTable();
                actor.AddFloat("ID", 4);
                actor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
                actor.AddString("Source", mPropSourceStr + "BaoZha/BaoZha");
                actor.AddFloat("Hiden", 1);
                actor.AddFloat("Frozen", 1);
            }

            //效果列表，效果触发后会添加显示所用的特效
            CDArray effectlist = cfg.AddArray("Effects");
            if (effectlist != null)
            {
                // Zero start and zero duration: moves actor 3 toward node Scene Root/emitter of
                // actor 1 (the EMTT_ToActor target) before element 2 begins at 0.01.
                CDTable effect = effectlist.AddTable();
                effect.AddFloat("ID", 1);
                effect.AddFloat("StartTime", 0f);
                effect.AddFloat("Duration", 0);
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_MoveSelf));
                effect.AddFloat("ActorID", 3);
                effect.AddFloat("MoveTargetType", EnumToFloat(EffectMoveTargetType.EMTT_ToActor));
                effect.AddFloat("MoveTargetActorID", 1);
                effect.AddString("MoveTargetActorNode", "Scene Root/emitter");

                // Moves the same actor 3 toward actor 2's Scene Root/ROOT/center node using
                // EMTT_ToActor2; starting at 0.01 and lasting 0.75, it ends at 0.76, just after
                // the impact elements begin at 0.75.
                effect = effectlist.AddTable();
                effect.AddFloat("ID", 2); 
                effect.AddFloat("StartTime", 0.01f);
                effect.AddFloat("Duration", 0.75f);
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_MoveSelf));
                effect.AddFloat("ActorID", 3);
                effect.AddFloat("MoveTargetType", EnumToFloat(EffectMoveTargetType.EMTT_ToActor2));
                effect.AddFloat("MoveTargetActorID", 2);
                effect.AddString("MoveTargetActorNode", "Scene Root/ROOT/center");

                // Element 22 attaches actor 3 from 0 to 0.75 with no anchor fields, unlike element
                // 5 below which names an anchor actor and node.
                effect = effectlist.AddTable();
                effect.AddFloat("ID", 22);
                effect.AddFloat("StartTime", 0f);
                effect.AddFloat("Duration", 0.75f);
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
                effect.AddFloat("ActorID", 3);
                // Listeners holds numbers matching actor IDs 1 and 2; if AddArray returns null the
                // list stays empty while the rest of the element is still written.
                CDArray array = effect.AddArray("Listeners");
                if (array != null)
                {
                    array.AddFloat(1);
                    array.AddFloat(2);
                }

                // Starts at 0.75, the time element 22 ends, attaching explosion actor 4 to actor 2
                // at a deep node path with AttachByOffsetZero set to 1.
                effect = effectlist.AddTable();
                effect.AddFloat("ID", 5);
                effect.AddFloat("StartTime", 0.75f);
                effect.AddFloat("Duration", 0.25f);
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
                effect.AddFloat("ActorID", 4);
                effect.AddFloat("AnchorActorID", 2);
                effect.AddFloat("AttachByOffsetZero", 1);
                effect.AddString("AnchorNode", "Scene Root/ROOT/carbone/MODE/carmode/carbody/car/effect/BaoZha");
                array = effect.AddArray("Listeners");
                if (array != null)
                {
                    array.AddFloat(1);
                    array.AddFloat(2);
                }

                // Elements 7, 71, 8, 9, 13, 14, 15 and 16 all use StartTime 0.75 and Duration 0.25
                // on actor 2, ending at 1.0; IsKeyEffect 1 is set on every one of them except 9
                // and 16.
                effect = effectlist.AddTable();
                effect.AddFloat("ID", 7);
                effect.AddFloat("StartTime", 0.75f);
                effect.AddFloat("Duration", 0.25f);
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsFreeze));
                effect.AddFloat("ActorID", 2);
                effect.AddFloat("FreezeType", 1);
                effect.AddFloat("IsKeyEffect", 1);

                // TargetSpeed 70 is the same value CreateEffectProp7's slowdown uses, but here the
                // window is only 0.75 to 1.0.
                effect = effectlist.AddTable();
                effect.AddFloat("ID", 71);
                effect.AddFloat("StartTime", 0.75f);
                effect.AddFloat("Duration", 0.25f);
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsSlowDown));
                effect.AddFloat("ActorID", 2);
                effect.AddFloat("TargetSpeed", 70);
                effect.AddFloat("IsKeyEffect", 1);

                effect = effectlist.AddTable();
                effect.AddFloat("ID", 8);
                effect.AddFloat("StartTime", 0.75f);
                effect.AddFloat("Duration", 0.25f);
                // AnimID takes an ECraftAnim value through EnumToFloat; this animation sets
                // Rewind, while CreateEffectProp3's animation uses StopSmooth fields instead.
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_SkeletonAnim));
                effect.AddFloat("ActorID", 2);
                effect.AddFloat("IsKeyEffect", 1);
                effect.AddFloat("AnimID", EnumToFloat(ECraftAnim.FeiTingZhaFei));
                effect.AddFloat("Rewind", 1);

                effect = effectlist.AddTable();
                effect.AddFloat("ID", 9);
                effect.AddFloat("StartTime", 0.75f);
                effect.AddFloat("Duration", 0.25f);
                // The trigger element stores only ActorID and TriggerID, with no IsKeyEffect flag.
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_Trigger));
                effect.AddFloat("ActorID", 2);
                effect.AddFloat("TriggerID", 1);

                effect = effectlist.AddTable();
                effect.AddFloat("ID", 13);
                effect.AddFloat("StartTime", 0.75f);
                effect.AddFloat("Duration", 0.25f);
                // Elements 13 and 14 both read RTTI_EEParamInt1; 13 uses PropertyType 4 with a
                // plain PropertyValue 2, while 14 and 16 use PropertyType 5 with a
                // PropFactory.PropType value (N2O and HuDun) as PropertyValue.
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_Property));
                effect.AddFloat("ActorID", 2);
                effect.AddFloat("PropertyType", 4);
                effect.AddFloat("PropertyValue", 2);
                effect.AddString("RunTimePropertyValue1", "RTTI_EEParamInt1");
                effect.AddFloat("IsKeyEffect", 1);

                effect = effectlist.AddTable();
                effect.AddFloat("ID", 14);
                effect.AddFloat("StartTime", 0.75f);
                effect.AddFloat("Duration", 0.25f);
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_Property));
                effect.AddFloat("ActorID", 2);
                effect.AddFloat("PropertyType", 5);
                effect.AddFloat("PropertyValue", EnumToFloat(PropFactory.PropType.N2O));
                effect.AddString("RunTimePropertyValue1", "RTTI_EEParamInt1");
                effect.AddFloat("IsKeyEffect", 1);

                effect = effectlist.AddTable();
                effect.AddFloat("ID", 15);
                effect.AddFloat("StartTime", 0.75f);
                effect.AddFloat("Duration", 0.25f);
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_CameraAnimation));
                effect.AddFloat("ActorID", 2);
                // The camera source path and animation name match CreateEffectProp4's element 15,
                // which also uses ID 15 and IsKeyEffect.
                effect.AddString("Camera", mPropSourceStr + "JingTou/JingTou");
                effect.AddString("Animation", "JingTouZhenDong");
                effect.AddFloat("IsKeyEffect", 1);

                effect = effectlist.AddTable();
                // Unlike element 14, element 16 has neither RunTimePropertyValue1 nor IsKeyEffect.
                effect.AddFloat("ID", 16);
                effect.AddFloat("StartTime", 0.75f);
                effect.AddFloat("Duration", 0.25f);
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_Property));
                effect.AddFloat("ActorID", 2);
                effect.AddFloat("PropertyType", 5);
                effect.AddFloat("PropertyValue", EnumToFloat(PropFactory.PropType.HuDun));

                effect = effectlist.AddTable();
                // Spans the whole 0 to 1 window on actor 2 with PropertyType 7, NeedToRecover 1
                // and RecoverValue 0, the same recover pair used by CreateEffectProp2's only
                // element.
                effect.AddFloat("ID", 1);
                effect.AddFloat("StartTime", 0);
                effect.AddFloat("Duration", 1f);
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_Property));
                effect.AddFloat("ActorID", 2);
                effect.AddFloat("PropertyType", 7);
                effect.AddFloat("PropertyValue", 1);
                effect.AddFloat("NeedToRecover", 1);
                effect.AddFloat("RecoverValue", 0);
            }
        }
    }
    /// <summary>
    /// 护盾
    /// </summary>
    protected virtual void CreateEffectProp2()
    {
        // Single-actor effect: only the player craft (actor 1) is declared, and one property
        // element runs on it from 0 to 1.
        int effectId = PROP_START_ID + 2;
        CDTable cfg = AddTable("Effect_" + effectId);
        if (cfg != null)
        {
            cfg.AddFloat("ID", effectId);
            cfg.AddString("Name", "盾牌");

            // Three-unit top-level duration, while the single element below still spans 0 to 1.
            cfg.AddFloat("Duration", 3f);
            //注册演员源信息
            CDArray effectActors = cfg.AddArray("Actors");
            if (effectActors != null)
            {
                //本体
                CDTable actor;
                actor = effectActors.AddTable();
                actor.AddFloat("ID", 1);
                actor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
                actor.AddString("RunTimeID", "RTTI_EAExecutorID0");
            }

            //效果列表，效果触发后会添加显示所用的特效
            CDArray effectlist = cfg.AddArray("Effects");
            if (effectlist != null)
            {
                // PropertyType 2 with value 1 recovering to 0; PropertyType 2 also appears in
                // CreateEffectProp4 and CreateEffectProp7, there with PropertyValue 0,
                // PropertyValueExtra and PropExecutor instead of a recover value.
                CDTable effect = effectlist.AddTable();
                effect.AddFloat("ID", 1);
                effect.AddFloat("StartTime", 0);
                effect.AddFloat("Duration", 1f);
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_Property));
                effect.AddFloat("ActorID", 1);
                effect.AddFloat("PropertyType", 2);
                effect.AddFloat("PropertyValue", 1);
                effect.AddFloat("NeedToRecover", 1);
                effect.AddFloat("RecoverValue", 0);
                effect.AddString("RunTimePropertyValue1", "RTTI_EEParamInt1");
            }
        }
    }
    /// <summary>
    /// Registers the effect at PROP_START_ID + 3 with three actors and seven elements, every one of
    /// which starts at 0 and lasts 1.
    /// </summary>
    protected virtual void CreateEffectProp3()
    {
        //氮气
        int effectId = PROP_START_ID + 3;
        CDTable cfg = AddTable("Effect_" + effectId);
        if (cfg != null)
        {
            cfg.AddFloat("ID", effectId);
            cfg.AddString("Name", "氮气加速");

            cfg.AddFloat("Duration", 2f);
            //注册拜访个演员源信息
            CDArray effectActors = cfg.AddArray("Actors");
            if (effectActors != null)
            {
                //本体
                CDTable actor;
                actor = effectActors.AddTable();
                actor.AddFloat("ID", 1);
                actor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
                // Here actor 1 reads RTTI_EATargetID0, not RTTI_EAExecutorID0 as in the other six
                // methods.
                actor.AddString("RunTimeID", "RTTI_EATargetID0");

                //尾焰
                actor = effectActors.AddTable();
                actor.AddFloat("ID", 2);
                actor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
                actor.AddString("Source", mPropSourceStr + "DanQiPenSheRed/DanQiPenSheRed");
                // Actors 2 and 3 both set PrePlay; only actor 2 also sets Hiden and Frozen.
                actor.AddFloat("PrePlay", 1);
                actor.AddFloat("Hiden", 1);
                actor.AddFloat("Frozen", 1);

                //蒸汽
                actor = effectActors.AddTable();
                actor.AddFloat("ID", 3);
                actor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
                actor.AddString("Source", mPropSourceStr + "DanQiZhuangFeng/DanQiZhuangFeng");
                actor.AddFloat("PrePlay", 1);
            }

            //效果列表，效果触发后会添加显示所用的特效
            CDArray effectlist = cfg.AddArray("Effects");
            if (effectlist != null)
            {
                CDTable effect = effectlist.AddTable();
                effect.AddFloat("ID", 1);
                effect.AddFloat("StartTime", 0);
                effect.AddFloat("Duration", 1f);
                // ET_AttachMultiClone takes an AnchorNodes array of sixteen paths instead of the
                // single AnchorNode string used by ET_Attach elements, anchoring actor 2 to actor
                // 1.
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_AttachMultiClone));
                effect.AddFloat("ActorID", 2);
                effect.AddFloat("AnchorActorID", 1);
                // The same array variable is reused below for element 2's Listeners.
                CDArray array = null;
                array = effect.AddArray("AnchorNodes");
                if(array != null)
                {
                    // The first four paths hang off mEffectRootStr; the other twelve hang off
                    // mEffectRootStrDeep under wing nodes, tailpipe_1 to _4 under lowercase
                    // "effect N" nodes, tailpipe_5 to _8 under capitalised "Effect N" nodes, and
                    // the last four nested under WingL01/WingL02 or WingR01/WingR02.
                    array.AddString(mEffectRootStr + "tailpipe_1");
                    array.AddString(mEffectRootStr + "tailpipe_2");
                    array.AddString(mEffectRootStr + "tailpipe_3");
                    array.AddString(mEffectRootStr + "tailpipe_4");
                    array.AddString(mEffectRootStrDeep + "wingL/effect 1/tailpipe_1");
                    array.AddString(mEffectRootStrDeep + "wingR/effect 2/tailpipe_2");
                    array.AddString(mEffectRootStrDeep + "wingLF/effect 3/tailpipe_3");
                    array.AddString(mEffectRootStrDeep + "wingRF/effect 4/tailpipe_4");
                    array.AddString(mEffectRootStrDeep + "wingL/Effect 1/tailpipe_5");
                    array.AddString(mEffectRootStrDeep + "wingR/Effect 2/tailpipe_6");
                    array.AddString(mEffectRootStrDeep + "wingLF/Effect 3/tailpipe_7");
                    array.AddString(mEffectRootStrDeep + "wingRF/Effect 4/tailpipe_8");
                    array.AddString(mEffectRootStrDeep + "WingL01/WingL02/wingLF/Effect 3/tailpipe_7");
                    array.AddString(mEffectRootStrDeep + "WingR01/WingR02/wingRF/Effect 4/tailpipe_8");
                    array.AddString(mEffectRootStrDeep + "WingL01/WingL02/wingL/Effect 1/tailpipe_5");
                    array.AddString(mEffectRootStrDeep + "WingR01/WingR02/wingR/Effect 2/tailpipe_6");
                }
                
                // Attaches actor 3 to actor 1's Scene Root/ROOT/center with only actor 1
                // listening; element 9 attaches the same actor to the same node again, adding
                // RunTimeSource RTTI_Source0.
                effect = effectlist.AddTable();
                effect.AddFloat("ID", 2);
                effect.AddFloat("StartTime", 0);
                effect.AddFloat("Duration", 1f);
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
                effect.AddFloat("ActorID", 3);
                effect.AddFloat("AnchorActorID", 1);
                effect.AddString("AnchorNode", "Scene Root/ROOT/center");
                array = effect.AddArray("Listeners");
                if (array != null)
                    array.AddFloat(1);

                effect = effectlist.AddTable();
                effect.AddFloat("ID", 3);
                effect.AddFloat("StartTime", 0);
                effect.AddFloat("Duration", 1f);
                // The force vector is not written into the table; it comes from the runtime key
                // RTTI_EEParamVector30 and is applied in ECT_Relative coordinates on actor 1.
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsForce));
                effect.AddFloat("ActorID", 1);
                effect.AddFloat("Coordinate", EnumToFloat(EffectCoordinateType.ECT_Relative));
                effect.AddString("RunTimeForce", "RTTI_EEParamVector30");

                effect = effectlist.AddTable();
                effect.AddFloat("ID", 4);
                effect.AddFloat("StartTime", 0);
                effect.AddFloat("Duration", 1f);
                // Camera effect on actor 1 chosen by the ECET_SpeedUp value, over the same 0 to 1
                // window as the force.
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_CameraEffect));
                effect.AddFloat("ActorID", 1);
                effect.AddFloat("CameraEffectType", EnumToFloat(EffectCameraEffectType.ECET_SpeedUp));

                effect = effectlist.AddTable();
                effect.AddFloat("ID", 6);
                effect.AddFloat("StartTime", 0);
                effect.AddFloat("Duration", 1f);
                // The only element in this file with no ActorID; it stores Condition 1 and
                // ECT_HoldUpKey as ConditionParam.
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_Condition));
                effect.AddFloat("Condition", 1);
                effect.AddFloat("ConditionParam", EnumToFloat(EffectConditionType.ECT_HoldUpKey));

                effect = effectlist.AddTable();
                effect.AddFloat("ID", 8);
                effect.AddFloat("StartTime", 0);
                effect.AddFloat("Duration", 1f);
                // Speed-up animation on actor 1; StopSmooth is written as 1f and StopSmoothTime as
                // 1, and both end up as floats through AddFloat.
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_SkeletonAnim));
                effect.AddFloat("ActorID", 1);
                effect.AddFloat("AnimID", EnumToFloat(ECraftAnim.FeiTingSpeedup));
                effect.AddFloat("StopSmooth", 1f);
                effect.AddFloat("StopSmoothTime", 1);

                effect = effectlist.AddTable();
                effect.AddFloat("ID", 9);
                effect.AddFloat("StartTime", 0);
                effect.AddFloat("Duration", 1f);
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
                effect.AddFloat("ActorID", 3);
                effect.AddFloat("AnchorActorID", 1);
                effect.AddString("AnchorNode", "Scene Root/ROOT/center");
                effect.AddString("RunTimeSource", "RTTI_Source0");
            }
        }
    }
    /// <summary>
    /// 铁南瓜
    /// </summary>
    protected virtual void CreateEffectProp4()
    {
        // Four actors in the same layout as CreateEffectProp1: craft, runtime target with the
        // shared key pair, and two scene effects from mPropSourceStr, of which only the second is
        // hidden and frozen.
        int effectId = PROP_START_ID + 4;
        CDTable cfg = AddTable("Effect_" + effectId);
        if (cfg != null)
        {
            cfg.AddFloat("ID", effectId);
            cfg.AddString("Name", "铁南瓜");

            cfg.AddFloat("Duration", 2.5f);
            //注册拜访个演员源信息
            CDArray effectActors = cfg.AddArray("Actors");
            if (effectActors != null)
            {
                //本体
                CDTable actor;
                actor = effectActors.AddTable();
                actor.AddFloat("ID", 1);
                actor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
                actor.AddString("RunTimeID", "RTTI_EAExecutorID0");

                //目标
                actor = effectActors.AddTable();
                actor.AddFloat("ID", 2);
                actor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_RunTimeObject));
                actor.AddString("RunTimeType", "RTTI_EATargetType0");
                actor.AddString("RunTimeID", "RTTI_EATargetID0");
                //铁南瓜
                actor = effectActors.AddTable();
                actor.AddFloat("ID", 3);
                actor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
                actor.AddString("Source", mPropSourceStr + "TieNanGua/TieNanGua");
                //眩晕
                actor = effectActors.AddTable();
                actor.AddFloat("ID", 4);
                actor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
                actor.AddString("Source", mPropSourceStr + "XuanYun/XuanYun");
                actor.AddFloat("Hiden", 1);
                actor.AddFloat("Frozen", 1);
            }

            //效果列表，效果触发后会添加显示所用的特效
            CDArray effectlist = cfg.AddArray("Effects");
            if (effectlist != null)
            {
                // Actor 3 is attached to actor 2's center from 0 to 0.5 with listener 2; actor 4
                // follows from 0.35 to 1.0, so the two overlap between 0.35 and 0.5.
                CDTable effect = effectlist.AddTable();
                effect.AddFloat("ID", 1);
                effect.AddFloat("StartTime", 0);
                effect.AddFloat("Duration", 0.5f);
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
                effect.AddFloat("ActorID", 3);
                effect.AddFloat("AnchorActorID", 2);
                effect.AddFloat("AttachByOffsetZero", 1);
                effect.AddString("AnchorNode", "Scene Root/ROOT/center");
                CDArray array = effect.AddArray("Listeners");
                if (array != null)
                    array.AddFloat(2);

                effect = effectlist.AddTable();
                effect.AddFloat("ID", 2);
                // 0.35 + 0.65 ends at 1.0; elements 2, 3 and 15 share this window and IsKeyEffect,
                // and only 2 and 3 also set mIsAcceptExtra.
                effect.AddFloat("StartTime", 0.35f);
                effect.AddFloat("Duration", 0.65f);
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
                effect.AddFloat("ActorID", 4);
                effect.AddFloat("AnchorActorID", 2);
                effect.AddFloat("AttachByOffsetZero", 1);
                effect.AddString("AnchorNode", "Scene Root/ROOT/center");
                effect.AddFloat("IsKeyEffect", 1);
                effect.AddFloat("mIsAcceptExtra", 1);
                array = effect.AddArray("Listeners");
                if (array != null)
                    array.AddFloat(2);

                effect = effectlist.AddTable();
                effect.AddFloat("ID", 3);
                effect.AddFloat("StartTime", 0.35f);
                effect.AddFloat("Duration", 0.65f);
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsFreeze));
                effect.AddFloat("ActorID", 2);
                effect.AddFloat("IsKeyEffect", 1);
                effect.AddFloat("mIsAcceptExtra", 1);

                effect = effectlist.AddTable();
                effect.AddFloat("ID", 15);
                effect.AddFloat("StartTime", 0.35f);
                effect.AddFloat("Duration", 0.65f);
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_CameraAnimation));
                effect.AddFloat("ActorID", 2);
                effect.AddString("Camera", mPropSourceStr + "JingTou/JingTou");
                effect.AddString("Animation", "JingTouZhenDong");
                effect.AddFloat("IsKeyEffect", 1);

                effect = effectlist.AddTable();
                // Starts at 0.36, one hundredth after the others, and still ends at 1.0;
                // PropertyType 2 with PropertyValue 0, PropertyValueExtra 4 and PropExecutor 1
                // mirrors CreateEffectProp7's element 100 except that the extra value there is 7.
                effect.AddFloat("ID", 100);
                effect.AddFloat("StartTime", 0.36f);
                effect.AddFloat("Duration", 0.64f);
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_Property));
                effect.AddFloat("ActorID", 2);
                effect.AddFloat("PropertyType", 2);
                effect.AddFloat("PropertyValue", 0);
                effect.AddFloat("PropertyValueExtra", 4);
                effect.AddFloat("PropExecutor", 1);
                effect.AddString("RunTimePropertyValue1", "RTTI_EEParamInt1");
            }
        }
    }
    /// <summary>
    /// 释放雾墙
    /// </summary>
    protected virtual void CreateEffectProp5()
    {
        // Only the craft actor is declared; the single element creates scene object template
        // SceneObjectFactory.PROPEFFECTOR_START_ID + 1 from actor 1.
        int effectId = PROP_START_ID + 5;
        CDTable cfg = AddTable("Effect_" + effectId);
        if (cfg != null)
        {
            cfg.AddFloat("ID", effectId);
            cfg.AddString("Name", "释放雾墙");

            // Same 1.2 top-level duration as CreateEffectProp6.
            cfg.AddFloat("Duration", 1.2f);
            //注册拜访个演员源信息
            CDArray effectActors = cfg.AddArray("Actors");
            if (effectActors != null)
            {
                //本体
                CDTable actor;
                actor = effectActors.AddTable();
                actor.AddFloat("ID", 1);
                actor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
                actor.AddString("RunTimeID", "RTTI_EAExecutorID0");
            }

            //效果列表，效果触发后会添加显示所用的特效
            CDArray effectlist = cfg.AddArray("Effects");
            if (effectlist != null)
            {
                CDTable effect = effectlist.AddTable();
                effect.AddFloat("ID", 1);
                effect.AddFloat("StartTime", 0);
                effect.AddFloat("Duration", 1f);
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_CreateSceneObject));
                effect.AddFloat("ActorID", 1);
                effect.AddFloat("SceneObjectTemplatID", SceneObjectFactory.PROPEFFECTOR_START_ID + 1);

                // EOT_Distance pairs with the single scalar OffsetDistance -2, whereas
                // CreateEffectProp6 uses EOT_Space with a three-value OffsetSpace array.
                effect.AddFloat("OffsetType", EnumToFloat(EffectOffsetType.EOT_Distance));
                effect.AddFloat("OffsetDistance", -2f);
            }
        }
    }
    /// <summary>
    /// 释放小精灵
    /// </summary>
    protected virtual void CreateEffectProp6()
    {
        // Same shape as CreateEffectProp5 but creating template PROPEFFECTOR_START_ID + 2 and
        // placing it by a spatial offset.
        int effectId = PROP_START_ID + 6;
        CDTable cfg = AddTable("Effect_" + effectId);
        if (cfg != null)
        {
            cfg.AddFloat("ID", effectId);
            cfg.AddString("Name", "释放小精灵");

            cfg.AddFloat("Duration", 1.2f);
            //注册拜访个演员源信息
            CDArray effectActors = cfg.AddArray("Actors");
            if (effectActors != null)
            {
                //本体
                CDTable actor;
                actor = effectActors.AddTable();
                actor.AddFloat("ID", 1);
                actor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
                actor.AddString("RunTimeID", "RTTI_EAExecutorID0");
            }

            //效果列表，效果触发后会添加显示所用的特效
            CDArray effectlist = cfg.AddArray("Effects");
            if (effectlist != null)
            {
                CDTable effect = effectlist.AddTable();
                effect.AddFloat("ID", 1);
                effect.AddFloat("StartTime", 0);
                effect.AddFloat("Duration", 1f);
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_CreateSceneObject));
                effect.AddFloat("ActorID", 1);
                effect.AddFloat("SceneObjectTemplatID", SceneObjectFactory.PROPEFFECTOR_START_ID + 2);

                // DropToGround 1 is set only in this method.
                effect.AddFloat("OffsetType", EnumToFloat(EffectOffsetType.EOT_Space));
                effect.AddFloat("DropToGround", 1);
                // Three components written in order 0, 0, -2, so the -2 used as a distance in
                // CreateEffectProp5 sits in the third slot here.
                CDArray array = effect.AddArray("OffsetSpace");
                if(array != null)
                {
                    array.AddFloat(0);
                    array.AddFloat(0);
                    array.AddFloat(-2f);
                }
            }
        }
    }
    /// <summary>
    /// 蜗牛
    /// </summary>
    protected virtual void CreateEffectProp7()
    {
        // Three actors: craft, runtime target with the RTTI_EATargetType0/RTTI_EATargetID0 pair,
        // and scene effect actor 3 with no Hiden or Frozen flags.
        int effectId = PROP_START_ID + 7;
        CDTable cfg = AddTable("Effect_" + effectId);
        if (cfg != null)
        {
            cfg.AddFloat("ID", effectId);
            cfg.AddString("Name", "蜗牛");

            // Longest top-level duration in this file at 3.5, while every element below ends by
            // 1.0.
            cfg.AddFloat("Duration", 3.5f);
            //注册拜访个演员源信息
            CDArray effectActors = cfg.AddArray("Actors");
            if (effectActors != null)
            {
                //本体
                CDTable actor;
                actor = effectActors.AddTable();
                actor.AddFloat("ID", 1);
                actor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
                actor.AddString("RunTimeID", "RTTI_EAExecutorID0");

                actor = effectActors.AddTable();
                actor.AddFloat("ID", 2);
                actor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_RunTimeObject));
                actor.AddString("RunTimeType", "RTTI_EATargetType0");
                actor.AddString("RunTimeID", "RTTI_EATargetID0");

                actor = effectActors.AddTable();
                actor.AddFloat("ID", 3);
                actor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
                actor.AddString("Source", mPropSourceStr + "WoNiu/WoNiu");
            }

            //效果列表，效果触发后会添加显示所用的特效
            CDArray effectlist = cfg.AddArray("Effects");
            if (effectlist != null)
            {
                // Actor 3 is attached to actor 2's center for the full 0 to 1 window, with actor 2
                // as the only listener.
                CDTable effect = effectlist.AddTable();
                effect.AddFloat("ID", 1);
                effect.AddFloat("StartTime", 0);
                effect.AddFloat("Duration", 1f);
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
                effect.AddFloat("ActorID", 3);
                effect.AddFloat("AnchorActorID", 2);
                effect.AddFloat("AttachByOffsetZero", 1);
                effect.AddString("AnchorNode", "Scene Root/ROOT/center");
                CDArray array = effect.AddArray("Listeners");
                if (array != null)
                    array.AddFloat(2);

                // Element IDs here run 1, 3, 100; the slowdown uses TargetSpeed 70 like
                // CreateEffectProp1's element 71 but starts at 0 rather than 0.75.
                effect = effectlist.AddTable();
                effect.AddFloat("ID", 3);
                effect.AddFloat("StartTime", 0);
                effect.AddFloat("Duration", 1f);
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsSlowDown));
                effect.AddFloat("ActorID", 2);
                effect.AddFloat("TargetSpeed", 70);
                effect.AddFloat("IsKeyEffect", 1);

                effect = effectlist.AddTable();
                // Starts at 0.01 and lasts 0.99, so it ends at 1.0; PropertyValueExtra is 7 here
                // versus 4 in CreateEffectProp4.
                effect.AddFloat("ID", 100);
                effect.AddFloat("StartTime", 0.01f);
                effect.AddFloat("Duration", 0.99f);
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_Property));
                effect.AddFloat("ActorID", 2);
                effect.AddFloat("PropertyType", 2);
                effect.AddFloat("PropertyValue", 0);
                effect.AddFloat("PropertyValueExtra", 7);
                effect.AddFloat("PropExecutor", 1);
                effect.AddString("RunTimePropertyValue1", "RTTI_EEParamInt1");
            }
        }
    }
}
