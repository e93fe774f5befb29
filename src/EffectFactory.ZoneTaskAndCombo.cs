/*
 * Registers configuration tables for a set of effect templates in the partial EffectFactory. Each
 * method computes an ID from ZO_START_ID or TASK_START_ID and asks AddTable for a table keyed
 * "Effect_" plus that ID. It fills the table with a name and a duration, an Actors array, and, in
 * every method but one, an Effects array of timed elements. Elements point at actors of the same
 * table through the numeric ActorID and AnchorActorID fields, so those numbers must match the
 * actor ID entries. The ZO12 and ZO18 tables name other templates (ZO14, ZO15, ZO19) by ID through
 * ET_CreateEffect elements, which ties these methods together through the shared ID offsets rather
 * than through direct calls. Every number, enum values included, is stored with AddFloat.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

public partial class EffectFactory
{
	/// <summary>
	/// Builds template ZO_START_ID + 10 with four actors and nine elements, all starting at time 0.
	/// Elements with Duration -1 match the table's own -1, while the two skeleton animations and
	/// the actor-4 attachment use Duration 1.
	/// </summary>
	protected virtual void CreateEffectZO10()
	{
		// The key is the concatenation of "Effect_" and this ID. For example, if ZO_START_ID is
		// 1000, the key is "Effect_1010" and the ID field written below is 1010.0.
		int nEffectID = EffectFactory.ZO_START_ID + 10;
		CDTable nCfgTable = AddTable(Boo.Lang.Runtime.RuntimeServices.op_Addition("Effect_", (object)nEffectID));
		// When AddTable yields null, the method returns before writing any field, so nothing is
		// added for this template.
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(nCfgTable, null))
		{
			return;
		}
		nCfgTable.AddFloat("ID", (float)nEffectID);
		nCfgTable.AddString("Name", "地形持续氮气极限");
		nCfgTable.AddFloat("Duration", -1f);
		// Actor IDs 1 to 4 are the values the elements below use in ActorID and AnchorActorID.
		// Renumbering an actor means updating every element that refers to it.
		CDArray nActors = nCfgTable.AddArray("Actors");
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(nActors, null))
		{
			CDTable nActor = nActors.AddTable();
			nActor.AddFloat("ID", (float)1);
			nActor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
			// Actor 1 has no Source path; it is identified only by the name stored under
			// RunTimeID.
			nActor.AddString("RunTimeID", "RTTI_EATargetID0");
			CDTable nActor1 = nActors.AddTable();
			nActor1.AddFloat("ID", (float)2);
			nActor1.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
			// Actor 2 sets PrePlay, Hiden and Frozen to 1, while actors 3 and 4 set only PrePlay.
			// Each Source is a prefix field joined to a relative asset path.
			nActor1.AddString("Source", EffectFactory.mPropSourceStr + "DanQiPenShe/DanQiPenShe");
			nActor1.AddFloat("PrePlay", 1f);
			nActor1.AddFloat("Hiden", 1f);
			nActor1.AddFloat("Frozen", 1f);
			CDTable nActor2 = nActors.AddTable();
			nActor2.AddFloat("ID", (float)3);
			nActor2.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
			nActor2.AddString("Source", EffectFactory.mPropSourceStr + "DanQiZhuangFeng/DanQiZhuangFeng");
			nActor2.AddFloat("PrePlay", 1f);
			CDTable nActor3 = nActors.AddTable();
			nActor3.AddFloat("ID", (float)4);
			nActor3.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
			// Actor 4 takes its path from mCraftSourceStr, whereas actors 2 and 3 use
			// mPropSourceStr.
			nActor3.AddString("Source", EffectFactory.mCraftSourceStr + "XuanFeng/XuanFeng");
			nActor3.AddFloat("PrePlay", 1f);
		}
		// If this array comes back null, the table keeps its actors but gets no elements.
		CDArray nEffects = nCfgTable.AddArray("Effects");
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(nEffects, null))
		{
			CDTable nEffectParams = nEffects.AddTable();
			nEffectParams.AddFloat("ID", (float)1);
			nEffectParams.AddFloat("StartTime", (float)0);
			nEffectParams.AddFloat("Duration", -1f);
			// Element 1 attaches actor 2 to each path in the AnchorNodes array on actor 1. Element
			// 2 below uses a single AnchorNode string instead.
			nEffectParams.AddFloat("Type", EnumToFloat(EffectElementType.ET_AttachMultiClone));
			nEffectParams.AddFloat("ActorID", (float)2);
			nEffectParams.AddFloat("AnchorActorID", (float)1);
			CDArray nAnchors = nEffectParams.AddArray("AnchorNodes");
			// If the anchor array is null, element 1 is left without any anchor paths, but the
			// other elements are still written.
			if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(nAnchors, null))
			{
				// There are sixteen paths: four under mEffectRootStr and twelve under
				// mEffectRootStrDeep. Entries that differ only in letter case ("effect 1" versus
				// "Effect 1") or in their parent chain are distinct strings, so each one must be
				// listed separately.
				nAnchors.AddString(Boo.Lang.Runtime.RuntimeServices.op_Addition(mEffectRootStr, "tailpipe_1"));
				nAnchors.AddString(Boo.Lang.Runtime.RuntimeServices.op_Addition(mEffectRootStr, "tailpipe_2"));
				nAnchors.AddString(Boo.Lang.Runtime.RuntimeServices.op_Addition(mEffectRootStr, "tailpipe_3"));
				nAnchors.AddString(Boo.Lang.Runtime.RuntimeServices.op_Addition(mEffectRootStr, "tailpipe_4"));
				nAnchors.AddString(Boo.Lang.Runtime.RuntimeServices.op_Addition(mEffectRootStrDeep, "wingL/effect 1/tailpipe_1"));
				nAnchors.AddString(Boo.Lang.Runtime.RuntimeServices.op_Addition(mEffectRootStrDeep, "wingR/effect 2/tailpipe_2"));
				nAnchors.AddString(Boo.Lang.Runtime.RuntimeServices.op_Addition(mEffectRootStrDeep, "wingLF/effect 3/tailpipe_3"));
				nAnchors.AddString(Boo.Lang.Runtime.RuntimeServices.op_Addition(mEffectRootStrDeep, "wingRF/effect 4/tailpipe_4"));
				nAnchors.AddString(Boo.Lang.Runtime.RuntimeServices.op_Addition(mEffectRootStrDeep, "wingL/Effect 1/tailpipe_5"));
				nAnchors.AddString(Boo.Lang.Runtime.RuntimeServices.op_Addition(mEffectRootStrDeep, "wingR/Effect 2/tailpipe_6"));
				nAnchors.AddString(Boo.Lang.Runtime.RuntimeServices.op_Addition(mEffectRootStrDeep, "wingLF/Effect 3/tailpipe_7"));
				nAnchors.AddString(Boo.Lang.Runtime.RuntimeServices.op_Addition(mEffectRootStrDeep, "wingRF/Effect 4/tailpipe_8"));
				nAnchors.AddString(Boo.Lang.Runtime.RuntimeServices.op_Addition(mEffectRootStrDeep, "WingL01/WingL02/wingLF/Effect 3/tailpipe_7"));
				nAnchors.AddString(Boo.Lang.Runtime.RuntimeServices.op_Addition(mEffectRootStrDeep, "WingR01/WingR02/wingRF/Effect 4/tailpipe_8"));
				nAnchors.AddString(Boo.Lang.Runtime.RuntimeServices.op_Addition(mEffectRootStrDeep, "WingL01/WingL02/wingL/Effect 1/tailpipe_5"));
				nAnchors.AddString(Boo.Lang.Runtime.RuntimeServices.op_Addition(mEffectRootStrDeep, "WingR01/WingR02/wingR/Effect 2/tailpipe_6"));
			}
			CDTable nEffectParams1 = nEffects.AddTable();
			nEffectParams1.AddFloat("ID", (float)2);
			nEffectParams1.AddFloat("StartTime", (float)0);
			nEffectParams1.AddFloat("Duration", -1f);
			// Element 2 attaches actor 3 to one node of actor 1 for Duration -1.
			nEffectParams1.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
			nEffectParams1.AddFloat("ActorID", (float)3);
			nEffectParams1.AddFloat("AnchorActorID", (float)1);
			nEffectParams1.AddString("AnchorNode", "Scene Root/ROOT/center");
			CDArray nListeners = nEffectParams1.AddArray("Listeners");
			// The Listeners array holds the single value 1. The same one-entry pattern appears in
			// ZO14 and ZO19.
			if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(nListeners, null))
			{
				nListeners.AddFloat(1f);
			}
			CDTable nEffectParams2 = nEffects.AddTable();
			nEffectParams2.AddFloat("ID", (float)3);
			nEffectParams2.AddFloat("StartTime", (float)0);
			nEffectParams2.AddFloat("Duration", -1f);
			nEffectParams2.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsForce));
			nEffectParams2.AddFloat("ActorID", (float)1);
			// This is the only force in this code given as a literal Force array with the
			// ECT_Relative coordinate. ZO12, ZO17 and ZO18 use ECT_Absoluted with a run-time
			// vector name instead.
			nEffectParams2.AddFloat("Coordinate", EnumToFloat(EffectCoordinateType.ECT_Relative));
			CDArray nForces = nEffectParams2.AddArray("Force");
			if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(nForces, null))
			{
				// The three components are stored in the order they are added: 0, 0, 60. Only the
				// third is non-zero, so reordering these calls changes which component carries the
				// 60.
				nForces.AddFloat((float)0);
				nForces.AddFloat((float)0);
				nForces.AddFloat(60f);
			}
			CDTable nEffectParams3 = nEffects.AddTable();
			nEffectParams3.AddFloat("ID", (float)4);
			nEffectParams3.AddFloat("StartTime", (float)0);
			nEffectParams3.AddFloat("Duration", -1f);
			// Element 4 applies the ECET_SpeedUp camera effect to actor 1 and sets no further
			// parameters.
			nEffectParams3.AddFloat("Type", EnumToFloat(EffectElementType.ET_CameraEffect));
			nEffectParams3.AddFloat("ActorID", (float)1);
			nEffectParams3.AddFloat("CameraEffectType", EnumToFloat(EffectCameraEffectType.ECET_SpeedUp));
			CDTable nEffectParams4 = nEffects.AddTable();
			nEffectParams4.AddFloat("ID", (float)5);
			nEffectParams4.AddFloat("StartTime", (float)0);
			nEffectParams4.AddFloat("Duration", 1f);
			// Element 5 plays FeiTingXuanZhuan for 1 second. Element ID 8 below plays
			// FeiTingSpeedup on the same actor for the same span.
			nEffectParams4.AddFloat("Type", EnumToFloat(EffectElementType.ET_SkeletonAnim));
			nEffectParams4.AddFloat("ActorID", (float)1);
			nEffectParams4.AddFloat("AnimID", EnumToFloat(ECraftAnim.FeiTingXuanZhuan));
			CDTable nEffectParams5 = nEffects.AddTable();
			nEffectParams5.AddFloat("ID", (float)6);
			nEffectParams5.AddFloat("StartTime", (float)0);
			nEffectParams5.AddFloat("Duration", 1f);
			nEffectParams5.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
			nEffectParams5.AddFloat("ActorID", (float)4);
			nEffectParams5.AddFloat("AnchorActorID", (float)1);
			nEffectParams5.AddString("AnchorNode", "Scene Root/ROOT/center");
			CDTable nEffectParams6 = nEffects.AddTable();
			// Element IDs in this table run 1 to 6 and then 8 to 10, with no element 7.
			nEffectParams6.AddFloat("ID", (float)8);
			nEffectParams6.AddFloat("StartTime", (float)0);
			nEffectParams6.AddFloat("Duration", 1f);
			nEffectParams6.AddFloat("Type", EnumToFloat(EffectElementType.ET_SkeletonAnim));
			nEffectParams6.AddFloat("ActorID", (float)1);
			nEffectParams6.AddFloat("AnimID", EnumToFloat(ECraftAnim.FeiTingSpeedup));
			// StopSmooth and StopSmoothTime, both 1, are set only on this animation element.
			nEffectParams6.AddFloat("StopSmooth", 1f);
			nEffectParams6.AddFloat("StopSmoothTime", 1f);
			CDTable nEffectParams7 = nEffects.AddTable();
			nEffectParams7.AddFloat("ID", (float)9);
			nEffectParams7.AddFloat("StartTime", (float)0);
			nEffectParams7.AddFloat("Duration", -1f);
			// Element ID 9 is an ET_ShiftPickTexture on actor 1. It uses the layer name "Shadow"
			// and three numeric arrays.
			nEffectParams7.AddFloat("Type", EnumToFloat(EffectElementType.ET_ShiftPickTexture));
			nEffectParams7.AddFloat("ActorID", (float)1);
			nEffectParams7.AddString("LayerName", "Shadow");
			// nParams is reassigned by each AddArray call, so each block fills the array that was
			// just created. Moving an AddFloat below the next reassignment would put its value
			// into the wrong array.
			CDArray nParams = nEffectParams7.AddArray("PickRay");
			if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(nParams, null))
			{
				// PickRay gets three values in order: 0, -1, 0.
				nParams.AddFloat((float)0);
				nParams.AddFloat(-1f);
				nParams.AddFloat((float)0);
			}
			nParams = nEffectParams7.AddArray("TexX1");
			if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(nParams, null))
			{
				// TexX1 and TexX2 get two values each. Both start with 0.5 and differ only in the
				// second value (0 versus 0.5).
				nParams.AddFloat(0.5f);
				nParams.AddFloat((float)0);
			}
			nParams = nEffectParams7.AddArray("TexX2");
			if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(nParams, null))
			{
				nParams.AddFloat(0.5f);
				nParams.AddFloat(0.5f);
			}
			CDTable nEffectParams8 = nEffects.AddTable();
			nEffectParams8.AddFloat("ID", (float)10);
			nEffectParams8.AddFloat("StartTime", (float)0);
			nEffectParams8.AddFloat("Duration", -1f);
			// Element 10 attaches actor 3 to the same node as element 2 and adds a RunTimeSource
			// name, so actor 3 is used by two attach elements at once.
			nEffectParams8.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
			nEffectParams8.AddFloat("ActorID", (float)3);
			nEffectParams8.AddFloat("AnchorActorID", (float)1);
			nEffectParams8.AddString("AnchorNode", "Scene Root/ROOT/center");
			nEffectParams8.AddString("RunTimeSource", "RTTI_Source0");
		}
	}
	
	/// <summary>
	/// Builds template ZO_START_ID + 11: one craft actor, a camera animation and a physics
	/// slow-down. The table Duration is 0.5, while both elements are given Duration 1.
	/// </summary>
	protected virtual void CreateEffectZO11()
	{
		int nEffectID = EffectFactory.ZO_START_ID + 11;
		CDTable nCfgTable = AddTable(Boo.Lang.Runtime.RuntimeServices.op_Addition("Effect_", (object)nEffectID));
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(nCfgTable, null))
		{
			return;
		}
		nCfgTable.AddFloat("ID", (float)nEffectID);
		nCfgTable.AddString("Name", "撞箱");
		nCfgTable.AddFloat("Duration", 0.5f);
		CDArray nActors = nCfgTable.AddArray("Actors");
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(nActors, null))
		{
			CDTable nActor = nActors.AddTable();
			nActor.AddFloat("ID", (float)1);
			nActor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
			nActor.AddString("RunTimeID", "RTTI_EATargetID0");
		}
		CDArray nEffects = nCfgTable.AddArray("Effects");
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(nEffects, null))
		{
			CDTable nEffectParams = nEffects.AddTable();
			nEffectParams.AddFloat("ID", (float)1);
			nEffectParams.AddFloat("StartTime", (float)0);
			nEffectParams.AddFloat("Duration", 1f);
			nEffectParams.AddFloat("Type", EnumToFloat(EffectElementType.ET_CameraAnimation));
			nEffectParams.AddFloat("ActorID", (float)1);
			// The camera is loaded from an asset path under mPropSourceStr, and the Animation
			// entry names a clip by string.
			nEffectParams.AddString("Camera", EffectFactory.mPropSourceStr + "JingTou/JingTou");
			nEffectParams.AddString("Animation", "JingTouXiaoZhen");
			CDTable nEffectParams1 = nEffects.AddTable();
			nEffectParams1.AddFloat("ID", (float)9);
			nEffectParams1.AddFloat("StartTime", (float)0);
			nEffectParams1.AddFloat("Duration", 1f);
			// The slow-down element has ID 9, follows ID 1, and carries AcordTime 1 and TargetTime
			// 0.5.
			nEffectParams1.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsSlowDown));
			nEffectParams1.AddFloat("ActorID", (float)1);
			nEffectParams1.AddFloat("AcordTime", 1f);
			nEffectParams1.AddFloat("TargetTime", 0.5f);
		}
	}
	
	/// <summary>
	/// Builds template ZO_START_ID + 12: a one-second force on the craft plus two instant elements
	/// that create the ZO14 and ZO15 templates.
	/// </summary>
	protected virtual void CreateEffectZO12()
	{
		int nEffectID = EffectFactory.ZO_START_ID + 12;
		CDTable nCfgTable = AddTable(Boo.Lang.Runtime.RuntimeServices.op_Addition("Effect_", (object)nEffectID));
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(nCfgTable, null))
		{
			return;
		}
		nCfgTable.AddFloat("ID", (float)nEffectID);
		nCfgTable.AddString("Name", "水柱场景力");
		nCfgTable.AddFloat("Duration", 0.5f);
		CDArray nActors = nCfgTable.AddArray("Actors");
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(nActors, null))
		{
			CDTable nActor = nActors.AddTable();
			nActor.AddFloat("ID", (float)1);
			nActor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
			nActor.AddString("RunTimeID", "RTTI_EATargetID0");
		}
		CDArray nEffects = nCfgTable.AddArray("Effects");
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(nEffects, null))
		{
			CDTable nEffectParams = nEffects.AddTable();
			nEffectParams.AddFloat("ID", (float)1);
			nEffectParams.AddFloat("StartTime", (float)0);
			nEffectParams.AddFloat("Duration", 1f);
			nEffectParams.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsForce));
			nEffectParams.AddFloat("ActorID", (float)1);
			// The force uses absolute coordinates and names its vector "RTTI_EEParamVector30"
			// under RunTimeForce instead of holding a Force array. ZO17 and ZO18 use the same
			// pattern.
			nEffectParams.AddFloat("Coordinate", EnumToFloat(EffectCoordinateType.ECT_Absoluted));
			nEffectParams.AddString("RunTimeForce", "RTTI_EEParamVector30");
			CDTable nEffectParams1 = nEffects.AddTable();
			nEffectParams1.AddFloat("ID", (float)2);
			nEffectParams1.AddFloat("StartTime", (float)0);
			// Both ET_CreateEffect elements start at 0 with Duration 0.
			nEffectParams1.AddFloat("Duration", (float)0);
			nEffectParams1.AddFloat("Type", EnumToFloat(EffectElementType.ET_CreateEffect));
			// The template ID uses the same offset as CreateEffectZO14, so it matches the key that
			// method writes; with ZO_START_ID 1000 it is 1014. Changing either offset alone breaks
			// the link.
			nEffectParams1.AddFloat("EffectTemplateID", (float)(EffectFactory.ZO_START_ID + 14));
			nEffectParams1.AddFloat("TargetID", (float)1);
			CDTable nEffectParams2 = nEffects.AddTable();
			nEffectParams2.AddFloat("ID", (float)3);
			nEffectParams2.AddFloat("StartTime", (float)0);
			nEffectParams2.AddFloat("Duration", (float)0);
			nEffectParams2.AddFloat("Type", EnumToFloat(EffectElementType.ET_CreateEffect));
			// ZO15 is also requested by ZO18, so changes to CreateEffectZO15 affect both tables.
			nEffectParams2.AddFloat("EffectTemplateID", (float)(EffectFactory.ZO_START_ID + 15));
			nEffectParams2.AddFloat("TargetID", (float)1);
		}
	}
	
	/// <summary>
	/// Builds template ZO_START_ID + 14: the craft, a scene effect and a screen billboard, where
	/// both added actors are Hiden and Frozen. It has three elements, with IDs 1, 2 and 4.
	/// </summary>
	protected virtual void CreateEffectZO14()
	{
		int nEffectID = EffectFactory.ZO_START_ID + 14;
		CDTable nCfgTable = AddTable(Boo.Lang.Runtime.RuntimeServices.op_Addition("Effect_", (object)nEffectID));
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(nCfgTable, null))
		{
			return;
		}
		nCfgTable.AddFloat("ID", (float)nEffectID);
		nCfgTable.AddString("Name", "水柱撞击1");
		nCfgTable.AddFloat("Duration", 2f);
		CDArray nActors = nCfgTable.AddArray("Actors");
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(nActors, null))
		{
			CDTable nActor = nActors.AddTable();
			nActor.AddFloat("ID", (float)1);
			nActor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
			nActor.AddString("RunTimeID", "RTTI_EATargetID0");
			CDTable nActor1 = nActors.AddTable();
			nActor1.AddFloat("ID", (float)2);
			nActor1.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
			nActor1.AddString("Source", EffectFactory.mZoneSourceStr + "ZhuangShuiHua/ZhuangShuiHua");
			nActor1.AddFloat("Hiden", 1f);
			nActor1.AddFloat("Frozen", 1f);
			CDTable nActor2 = nActors.AddTable();
			nActor2.AddFloat("ID", (float)3);
			nActor2.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_ScreenBillBoard));
			nActor2.AddString("Source", EffectFactory.mZoneSourceStr + "ZhuangShuiHuaScr/ZhuangShuiHuaScr");
			nActor2.AddFloat("Hiden", 1f);
			nActor2.AddFloat("Frozen", 1f);
		}
		CDArray nEffects = nCfgTable.AddArray("Effects");
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(nEffects, null))
		{
			CDTable nEffectParams = nEffects.AddTable();
			nEffectParams.AddFloat("ID", (float)1);
			nEffectParams.AddFloat("StartTime", (float)0);
			// Element 1 runs from 0 to 0.75 and attaches actor 2 at the bottompipe_1 node of actor
			// 1.
			nEffectParams.AddFloat("Duration", 0.75f);
			nEffectParams.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
			nEffectParams.AddFloat("ActorID", (float)2);
			nEffectParams.AddFloat("AnchorActorID", (float)1);
			nEffectParams.AddString("AnchorNode", "Scene Root/ROOT/carbone/MODE/carmode/carbody/car/effect/bottompipe_1");
			CDArray nListeners = nEffectParams.AddArray("Listeners");
			if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(nListeners, null))
			{
				nListeners.AddFloat(1f);
			}
			CDTable nEffectParams1 = nEffects.AddTable();
			nEffectParams1.AddFloat("ID", (float)2);
			// Element 2 runs from 0.1 to 1.0 (0.1 + 0.9), ending together with element 4 (0 + 1).
			// Unlike element 1, it sets no AnchorNode.
			nEffectParams1.AddFloat("StartTime", 0.1f);
			nEffectParams1.AddFloat("Duration", 0.9f);
			nEffectParams1.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
			nEffectParams1.AddFloat("ActorID", (float)3);
			nEffectParams1.AddFloat("AnchorActorID", (float)1);
			CDTable nEffectParams2 = nEffects.AddTable();
			nEffectParams2.AddFloat("ID", (float)4);
			nEffectParams2.AddFloat("StartTime", (float)0);
			nEffectParams2.AddFloat("Duration", 1f);
			nEffectParams2.AddFloat("Type", EnumToFloat(EffectElementType.ET_SkeletonAnim));
			nEffectParams2.AddFloat("ActorID", (float)1);
			// The animation element plays FeiTingShangYao on the craft for 1 second. ZO19 repeats
			// the same element.
			nEffectParams2.AddFloat("AnimID", EnumToFloat(ECraftAnim.FeiTingShangYao));
		}
	}
	
	/// <summary>
	/// Builds template ZO_START_ID + 15 with its table fields and a single EAT_PlayerCharacter
	/// actor. No Effects array is added here.
	/// </summary>
	protected virtual void CreateEffectZO15()
	{
		int nEffectID = EffectFactory.ZO_START_ID + 15;
		CDTable nCfgTable = AddTable(Boo.Lang.Runtime.RuntimeServices.op_Addition("Effect_", (object)nEffectID));
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(nCfgTable, null))
		{
			return;
		}
		nCfgTable.AddFloat("ID", (float)nEffectID);
		nCfgTable.AddString("Name", "水柱撞击2");
		nCfgTable.AddFloat("Duration", 2f);
		CDArray nActors = nCfgTable.AddArray("Actors");
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(nActors, null))
		{
			CDTable nActor = nActors.AddTable();
			nActor.AddFloat("ID", (float)1);
			nActor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCharacter));
			nActor.AddString("RunTimeID", "RTTI_EATargetID0");
		}
	}
	
	/// <summary>
	/// Builds template ZO_START_ID + 13: a single ET_PhsHighSky element on the craft, lasting 1
	/// second to match the table Duration of 1.
	/// </summary>
	protected virtual void CreateEffectZO13()
	{
		int nEffectID = EffectFactory.ZO_START_ID + 13;
		CDTable nCfgTable = AddTable(Boo.Lang.Runtime.RuntimeServices.op_Addition("Effect_", (object)nEffectID));
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(nCfgTable, null))
		{
			return;
		}
		nCfgTable.AddFloat("ID", (float)nEffectID);
		nCfgTable.AddString("Name", "高空镜头");
		nCfgTable.AddFloat("Duration", 1f);
		CDArray nActors = nCfgTable.AddArray("Actors");
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(nActors, null))
		{
			CDTable nActor = nActors.AddTable();
			nActor.AddFloat("ID", (float)1);
			nActor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
			nActor.AddString("RunTimeID", "RTTI_EATargetID0");
		}
		CDArray nEffects = nCfgTable.AddArray("Effects");
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(nEffects, null))
		{
			CDTable nEffectParams = nEffects.AddTable();
			nEffectParams.AddFloat("ID", (float)1);
			nEffectParams.AddFloat("StartTime", (float)0);
			nEffectParams.AddFloat("Duration", 1f);
			nEffectParams.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsHighSky));
			nEffectParams.AddFloat("ActorID", (float)1);
		}
	}
	
	/// <summary>
	/// Builds template ZO_START_ID + 16: one run-time object actor and one terrain zone effect
	/// element with no fixed end.
	/// </summary>
	protected virtual void CreateEffectZO16()
	{
		int nEffectID = EffectFactory.ZO_START_ID + 16;
		CDTable nCfgTable = AddTable(Boo.Lang.Runtime.RuntimeServices.op_Addition("Effect_", (object)nEffectID));
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(nCfgTable, null))
		{
			return;
		}
		nCfgTable.AddFloat("ID", (float)nEffectID);
		nCfgTable.AddString("Name", "雪地（地形效果)");
		nCfgTable.AddFloat("Duration", -1f);
		CDArray nActors = nCfgTable.AddArray("Actors");
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(nActors, null))
		{
			CDTable nActor = nActors.AddTable();
			nActor.AddFloat("ID", (float)1);
			// The actor is described only by two run-time names, RunTimeType and RunTimeID, with
			// no asset Source.
			nActor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_RunTimeObject));
			nActor.AddString("RunTimeType", "RTTI_EATargetType0");
			nActor.AddString("RunTimeID", "RTTI_EATargetID0");
		}
		CDArray nEffects = nCfgTable.AddArray("Effects");
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(nEffects, null))
		{
			CDTable nEffectParams = nEffects.AddTable();
			nEffectParams.AddFloat("ID", (float)1);
			nEffectParams.AddFloat("StartTime", (float)0);
			nEffectParams.AddFloat("Duration", -1f);
			nEffectParams.AddFloat("Type", EnumToFloat(EffectElementType.ET_ZoneEffect));
			nEffectParams.AddFloat("ActorID", (float)1);
			// OnlyForHost is set to 1 on this element only.
			nEffectParams.AddFloat("OnlyForHost", 1f);
			nEffectParams.AddFloat("EffectAttachType", EnumToFloat(ZoneEffectAttachType.ZEAT_Terrain));
			// EffectName and SoundName are full literal paths rather than values built from the
			// m*SourceStr prefix fields.
			nEffectParams.AddString("EffectName", "Effect/Zone/JianXueHua/JianXueHua");
			nEffectParams.AddString("SoundName", "Zone/Zone_JianShuiHua");
			nEffectParams.AddFloat("TerrainHeightLimit", 2f);
			nEffectParams.AddFloat("ControlParticle", 1f);
			// The speed and particle settings form floor/ceiling pairs: speed 30 to 350 and
			// particles 0 to 20, with each floor below its ceiling.
			nEffectParams.AddFloat("SpeedFloor", 30f);
			nEffectParams.AddFloat("SpeedCeiling", 350f);
			nEffectParams.AddFloat("ParticleFloor", (float)0);
			nEffectParams.AddFloat("ParticleCeiling", 20f);
		}
	}
	
	/// <summary>
	/// Builds template ZO_START_ID + 17: the same absolute run-time force as ZO12 element 1, but
	/// with Duration -1 on both the table and the element, and with no created effects.
	/// </summary>
	protected virtual void CreateEffectZO17()
	{
		int nEffectID = EffectFactory.ZO_START_ID + 17;
		CDTable nCfgTable = AddTable(Boo.Lang.Runtime.RuntimeServices.op_Addition("Effect_", (object)nEffectID));
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(nCfgTable, null))
		{
			return;
		}
		nCfgTable.AddFloat("ID", (float)nEffectID);
		nCfgTable.AddString("Name", "大风吹场景力");
		nCfgTable.AddFloat("Duration", -1f);
		CDArray nActors = nCfgTable.AddArray("Actors");
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(nActors, null))
		{
			CDTable nActor = nActors.AddTable();
			nActor.AddFloat("ID", (float)1);
			nActor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
			nActor.AddString("RunTimeID", "RTTI_EATargetID0");
		}
		CDArray nEffects = nCfgTable.AddArray("Effects");
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(nEffects, null))
		{
			CDTable nEffectParams = nEffects.AddTable();
			nEffectParams.AddFloat("ID", (float)1);
			nEffectParams.AddFloat("StartTime", (float)0);
			nEffectParams.AddFloat("Duration", -1f);
			nEffectParams.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsForce));
			nEffectParams.AddFloat("ActorID", (float)1);
			nEffectParams.AddFloat("Coordinate", EnumToFloat(EffectCoordinateType.ECT_Absoluted));
			nEffectParams.AddString("RunTimeForce", "RTTI_EEParamVector30");
		}
	}
	
	/// <summary>
	/// Builds template ZO_START_ID + 18 in the same shape as ZO12: a one-second force and two
	/// instant create-effect elements. The first created template is ZO19 instead of ZO14.
	/// </summary>
	protected virtual void CreateEffectZO18()
	{
		int nEffectID = EffectFactory.ZO_START_ID + 18;
		CDTable nCfgTable = AddTable(Boo.Lang.Runtime.RuntimeServices.op_Addition("Effect_", (object)nEffectID));
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(nCfgTable, null))
		{
			return;
		}
		nCfgTable.AddFloat("ID", (float)nEffectID);
		nCfgTable.AddString("Name", "气柱场景力");
		nCfgTable.AddFloat("Duration", 0.5f);
		CDArray nActors = nCfgTable.AddArray("Actors");
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(nActors, null))
		{
			CDTable nActor = nActors.AddTable();
			nActor.AddFloat("ID", (float)1);
			nActor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
			nActor.AddString("RunTimeID", "RTTI_EATargetID0");
		}
		CDArray nEffects = nCfgTable.AddArray("Effects");
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(nEffects, null))
		{
			CDTable nEffectParams = nEffects.AddTable();
			nEffectParams.AddFloat("ID", (float)1);
			nEffectParams.AddFloat("StartTime", (float)0);
			nEffectParams.AddFloat("Duration", 1f);
			nEffectParams.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsForce));
			nEffectParams.AddFloat("ActorID", (float)1);
			nEffectParams.AddFloat("Coordinate", EnumToFloat(EffectCoordinateType.ECT_Absoluted));
			nEffectParams.AddString("RunTimeForce", "RTTI_EEParamVector30");
			CDTable nEffectParams1 = nEffects.AddTable();
			nEffectParams1.AddFloat("ID", (float)2);
			nEffectParams1.AddFloat("StartTime", (float)0);
			nEffectParams1.AddFloat("Duration", (float)0);
			nEffectParams1.AddFloat("Type", EnumToFloat(EffectElementType.ET_CreateEffect));
			// This offset must match CreateEffectZO19's offset for the created template to resolve
			// to that table.
			nEffectParams1.AddFloat("EffectTemplateID", (float)(EffectFactory.ZO_START_ID + 19));
			nEffectParams1.AddFloat("TargetID", (float)1);
			CDTable nEffectParams2 = nEffects.AddTable();
			nEffectParams2.AddFloat("ID", (float)3);
			nEffectParams2.AddFloat("StartTime", (float)0);
			nEffectParams2.AddFloat("Duration", (float)0);
			nEffectParams2.AddFloat("Type", EnumToFloat(EffectElementType.ET_CreateEffect));
			nEffectParams2.AddFloat("EffectTemplateID", (float)(EffectFactory.ZO_START_ID + 15));
			nEffectParams2.AddFloat("TargetID", (float)1);
		}
	}
	
	/// <summary>
	/// Builds template ZO_START_ID + 19 in the same shape as ZO14, with a TanTiao scene effect. It
	/// has no billboard actor and no element 2, so its elements are 1 and 4.
	/// </summary>
	protected virtual void CreateEffectZO19()
	{
		int nEffectID = EffectFactory.ZO_START_ID + 19;
		CDTable nCfgTable = AddTable(Boo.Lang.Runtime.RuntimeServices.op_Addition("Effect_", (object)nEffectID));
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(nCfgTable, null))
		{
			return;
		}
		nCfgTable.AddFloat("ID", (float)nEffectID);
		nCfgTable.AddString("Name", "气柱撞击1");
		nCfgTable.AddFloat("Duration", 2f);
		CDArray nActors = nCfgTable.AddArray("Actors");
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(nActors, null))
		{
			CDTable nActor = nActors.AddTable();
			nActor.AddFloat("ID", (float)1);
			nActor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
			nActor.AddString("RunTimeID", "RTTI_EATargetID0");
			CDTable nActor1 = nActors.AddTable();
			nActor1.AddFloat("ID", (float)2);
			nActor1.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
			nActor1.AddString("Source", EffectFactory.mZoneSourceStr + "TanTiao/TanTiao");
			nActor1.AddFloat("Hiden", 1f);
			nActor1.AddFloat("Frozen", 1f);
		}
		CDArray nEffects = nCfgTable.AddArray("Effects");
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(nEffects, null))
		{
			CDTable nEffectParams = nEffects.AddTable();
			nEffectParams.AddFloat("ID", (float)1);
			nEffectParams.AddFloat("StartTime", (float)0);
			nEffectParams.AddFloat("Duration", 0.75f);
			nEffectParams.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
			nEffectParams.AddFloat("ActorID", (float)2);
			nEffectParams.AddFloat("AnchorActorID", (float)1);
			nEffectParams.AddString("AnchorNode", "Scene Root/ROOT/carbone/MODE/carmode/carbody/car/effect/bottompipe_1");
			CDArray nListeners = nEffectParams.AddArray("Listeners");
			if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(nListeners, null))
			{
				nListeners.AddFloat(1f);
			}
			CDTable nEffectParams1 = nEffects.AddTable();
			nEffectParams1.AddFloat("ID", (float)4);
			nEffectParams1.AddFloat("StartTime", (float)0);
			nEffectParams1.AddFloat("Duration", 1f);
			nEffectParams1.AddFloat("Type", EnumToFloat(EffectElementType.ET_SkeletonAnim));
			nEffectParams1.AddFloat("ActorID", (float)1);
			nEffectParams1.AddFloat("AnimID", EnumToFloat(ECraftAnim.FeiTingShangYao));
		}
	}
	
	/// <summary>
	/// The body is empty, so calling this method registers no table.
	/// </summary>
	protected virtual void CreateEffectTask1()
	{
	}
	
	/// <summary>
	/// Uses TASK_START_ID + 2 rather than a ZO offset, so its key follows the "Effect_" pattern on
	/// a different base. It defines one screen billboard played as a 2-second particle animation.
	/// </summary>
	protected virtual void CreateComboEffect()
	{
		int nEffectID = EffectFactory.TASK_START_ID + 2;
		CDTable nCfgTable = AddTable(Boo.Lang.Runtime.RuntimeServices.op_Addition("Effect_", (object)nEffectID));
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(nCfgTable, null))
		{
			return;
		}
		nCfgTable.AddFloat("ID", (float)nEffectID);
		nCfgTable.AddString("Name", "Combo");
		nCfgTable.AddFloat("Duration", 2f);
		CDArray nActors = nCfgTable.AddArray("Actors");
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(nActors, null))
		{
			CDTable nActor = nActors.AddTable();
			nActor.AddFloat("ID", (float)1);
			nActor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_ScreenBillBoard));
			// The billboard's path is built from mRaceSourceStr.
			nActor.AddString("Source", EffectFactory.mRaceSourceStr + "Combo/Combo");
		}
		CDArray nEffects = nCfgTable.AddArray("Effects");
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(nEffects, null))
		{
			CDTable nEffectParams = nEffects.AddTable();
			nEffectParams.AddFloat("ID", (float)1);
			nEffectParams.AddFloat("StartTime", (float)0);
			// The element's Duration of 2 equals the table Duration, so the animation spans the
			// whole template.
			nEffectParams.AddFloat("Duration", 2f);
			nEffectParams.AddFloat("Type", EnumToFloat(EffectElementType.ET_ParticleAnim));
			nEffectParams.AddFloat("ActorID", (float)1);
		}
	}
}
