/*
 * Defines seven effect templates as nested key/value data: two for scene-object props, one popup
 * and four zone effects. Each method computes a numeric ID from a start constant and registers a
 * table named "Effect_" plus that ID through AddTable. It then writes a header (ID, Name,
 * Duration), an Actors array and an Effects array. Effect elements point at actors only by their
 * numeric ID, so the two arrays in one method must be kept in step by hand. Enum values go in as
 * floats through EnumToFloat, and asset paths join a shared source prefix to a relative path.
 */
using System;
using Boo.Lang.Runtime;

public partial class EffectFactory
{
	/// <summary>
	/// Builds a 1.5-second template with two runtime actors and two scene effects; actor 3 is moved
	/// from actor 1 to actor 2, while actor 2 is frozen, slowed, animated and shaken between 0.4
	/// and 1.0 seconds.
	/// </summary>
	protected virtual void CreateEffectSO5()
	{
		// Offset 4 on top of both start constants keeps this ID distinct from the neighbouring SO
		// method, which uses offset 5.
		int num = EffectFactory.SO_START_ID + SceneObjectFactory.PROPEFFECTOR_START_ID + 4;
		
		// The int ID is joined into the key, so an ID of 1234 gives the table "Effect_1234"; the
		// `as` cast yields null for anything that is not a CDTable, and then nothing below runs.
		CDTable effect = AddTable("Effect_"+num) as CDTable;
		
		// With a null table the method returns quietly, registering no actors or effects.
		if(effect != null)
		{
			effect.AddFloat("ID", (float)num);
			effect.AddString("Name", "云朵闪电");
			effect.AddFloat("Duration", 1.5f);
			CDArray arrayActor;
			CDTable tableActor;
			
			// Actor IDs 1 to 4 are local to this template and are what the ActorID, AnchorActorID
			// and MoveTargetActorID fields below refer to.
			arrayActor = effect.AddArray("Actors");
			if(arrayActor != null)
			{
				tableActor = arrayActor.AddTable();
				tableActor.AddFloat("ID", (float)1);
				tableActor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_RunTimeObject));
				// Runtime actors carry RTTI_ key strings in place of a Source path; actor 1 uses
				// the creator keys and actor 2 the target keys.
				tableActor.AddString("RunTimeType", "RTTI_EACreatorType0");
				tableActor.AddString("RunTimeID", "RTTI_EACreatorID0");
				tableActor = arrayActor.AddTable();
				tableActor.AddFloat("ID", (float)2);
				tableActor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_RunTimeObject));
				tableActor.AddString("RunTimeType", "RTTI_EATargetType0");
				tableActor.AddString("RunTimeID", "RTTI_EATargetID0");
				tableActor = arrayActor.AddTable();
				tableActor.AddFloat("ID", (float)3);
				tableActor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
				// op_Addition joins the shared prop prefix with the relative asset path; actor 4
				// below uses the same prefix.
				tableActor.AddString("Source", RuntimeServices.op_Addition(EffectFactory.mPropSourceStr, "YunDuoShanDian/YunDuoShanDian"));
				tableActor = arrayActor.AddTable();
				tableActor.AddFloat("ID", (float)4);
				tableActor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
				tableActor.AddString("Source", RuntimeServices.op_Addition(EffectFactory.mPropSourceStr, "BaoZha/BaoZha"));
				// Actor 4 starts with Hiden and Frozen set, and it is first used by element 6 at
				// 0.4 seconds.
				tableActor.AddFloat("Hiden", 1f);
				tableActor.AddFloat("Frozen", 1f);
			}
			CDArray arrayEffect;
			CDTable tableEffect;
			
			// Elements run on their own StartTime and Duration, so their order in this array does
			// not set their timing.
			arrayEffect = effect.AddArray("Effects");
			if(arrayEffect != null)
			{
				// Element 1 has zero duration at time 0 and moves actor 3 to actor 1's center
				// node, giving the starting point for element 2's move.
				tableEffect = arrayEffect.AddTable();
				tableEffect.AddFloat("ID", (float)1);
				tableEffect.AddFloat("StartTime", (float)0);
				tableEffect.AddFloat("Duration", (float)0);
				tableEffect.AddFloat("Type", EnumToFloat(EffectElementType.ET_MoveSelf));
				// ActorID 3 is the first scene effect declared above; changing actor numbering
				// there means changing every reference here.
				tableEffect.AddFloat("ActorID", (float)3);
				tableEffect.AddFloat("MoveTargetType", EnumToFloat(EffectMoveTargetType.EMTT_ToActor));
				tableEffect.AddFloat("MoveTargetActorID", (float)1);
				tableEffect.AddString("MoveTargetActorNode", "Scene Root/ROOT/center");
				// Element 2 starts at 0.01 and lasts 0.2, so it moves actor 3 toward actor 2 until
				// 0.21 seconds.
				tableEffect = arrayEffect.AddTable();
				tableEffect.AddFloat("ID", (float)2);
				tableEffect.AddFloat("StartTime", 0.01f);
				tableEffect.AddFloat("Duration", 0.2f);
				tableEffect.AddFloat("Type", EnumToFloat(EffectElementType.ET_MoveSelf));
				tableEffect.AddFloat("ActorID", (float)3);
				tableEffect.AddFloat("MoveTargetType", EnumToFloat(EffectMoveTargetType.EMTT_ToActor));
				tableEffect.AddFloat("MoveTargetActorID", (float)2);
				tableEffect.AddString("MoveTargetActorNode", "Scene Root/ROOT/center");
				// This element keeps actor 3 attached from 0.01 to 1.01 and lists listeners 1 and
				// 2, the same numbers as the two runtime actors.
				tableEffect = arrayEffect.AddTable();
				tableEffect.AddFloat("ID", (float)5);
				tableEffect.AddFloat("StartTime", 0.01f);
				tableEffect.AddFloat("Duration", 1f);
				tableEffect.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
				tableEffect.AddFloat("ActorID", (float)3);
				CDArray arrayListeners;
				
				// Listeners is an array of floats, added only when AddArray returns non-null.
				arrayListeners = tableEffect.AddArray("Listeners");
				if(arrayListeners != null)
				{
					arrayListeners.AddFloat(1f);
					arrayListeners.AddFloat(2f);
				}
				// This second element also uses ID 5; it starts at 0.2, just before element 2 ends
				// at 0.21, and runs 0.8 seconds to end at 1.0.
				tableEffect = arrayEffect.AddTable();
				tableEffect.AddFloat("ID", (float)5);
				tableEffect.AddFloat("StartTime", 0.2f);
				tableEffect.AddFloat("Duration", 0.8f);
				tableEffect.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
				tableEffect.AddFloat("ActorID", (float)3);
				// Unlike the attach just above, this one names actor 2 as anchor and sets
				// AttachByOffsetZero to 1.
				tableEffect.AddFloat("AnchorActorID", (float)2);
				tableEffect.AddFloat("AttachByOffsetZero", 1f);
				tableEffect.AddString("AnchorNode", "Scene Root/ROOT/center");
				// Element 6 shows actor 4 on actor 2 from 0.4 to 1.0 seconds, the same window as
				// the skeleton animation and camera elements below.
				tableEffect = arrayEffect.AddTable();
				tableEffect.AddFloat("ID", (float)6);
				tableEffect.AddFloat("StartTime", 0.4f);
				tableEffect.AddFloat("Duration", 0.6f);
				tableEffect.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
				tableEffect.AddFloat("ActorID", (float)4);
				tableEffect.AddFloat("AnchorActorID", (float)2);
				// AttachByOffsetZero is 0 here while the ID 5 attach above uses 1; this is the
				// only difference in their attach settings besides the actor.
				tableEffect.AddFloat("AttachByOffsetZero", (float)0);
				tableEffect.AddString("AnchorNode", "Scene Root/ROOT/center");
				CDArray arrayListeners_1;
				
				arrayListeners_1 = tableEffect.AddArray("Listeners");
				if(arrayListeners_1 != null)
				{
					arrayListeners_1.AddFloat(1f);
					arrayListeners_1.AddFloat(2f);
				}
				// Elements 7 and 9 cover actor 2 for a full second from time 0 and are marked
				// IsKeyEffect.
				tableEffect = arrayEffect.AddTable();
				tableEffect.AddFloat("ID", (float)7);
				tableEffect.AddFloat("StartTime", (float)0);
				tableEffect.AddFloat("Duration", 1f);
				tableEffect.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsFreeze));
				tableEffect.AddFloat("ActorID", (float)2);
				tableEffect.AddFloat("IsKeyEffect", 1f);
				// FreezeType is stored as the plain number 1 rather than through an enum.
				tableEffect.AddFloat("FreezeType", (float)1);
				tableEffect = arrayEffect.AddTable();
				tableEffect.AddFloat("ID", (float)8);
				tableEffect.AddFloat("StartTime", 0.4f);
				tableEffect.AddFloat("Duration", 0.6f);
				// The animation starts at 0.4, when actor 4 appears, and Rewind is set to 1.
				tableEffect.AddFloat("Type", EnumToFloat(EffectElementType.ET_SkeletonAnim));
				tableEffect.AddFloat("ActorID", (float)2);
				tableEffect.AddFloat("IsKeyEffect", 1f);
				tableEffect.AddFloat("AnimID", EnumToFloat(ECraftAnim.FeiTingZhaFei));
				tableEffect.AddFloat("Rewind", 1f);
				tableEffect = arrayEffect.AddTable();
				tableEffect.AddFloat("ID", (float)9);
				tableEffect.AddFloat("StartTime", (float)0);
				tableEffect.AddFloat("Duration", 1f);
				// TargetSpeed 50 is applied to actor 2 for the same 0 to 1 second window as the
				// freeze element.
				tableEffect.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsSlowDown));
				tableEffect.AddFloat("ActorID", (float)2);
				tableEffect.AddFloat("TargetSpeed", 50f);
				tableEffect.AddFloat("IsKeyEffect", 1f);
				// Element 15 plays the "JingTouZhenDong" animation on a camera asset loaded from
				// the prop prefix, from 0.4 to 1.0 seconds.
				tableEffect = arrayEffect.AddTable();
				tableEffect.AddFloat("ID", (float)15);
				tableEffect.AddFloat("StartTime", 0.4f);
				tableEffect.AddFloat("Duration", 0.6f);
				tableEffect.AddFloat("Type", EnumToFloat(EffectElementType.ET_CameraAnimation));
				tableEffect.AddFloat("ActorID", (float)2);
				tableEffect.AddString("Camera", RuntimeServices.op_Addition(EffectFactory.mPropSourceStr, "JingTou/JingTou"));
				tableEffect.AddString("Animation", "JingTouZhenDong");
				tableEffect.AddFloat("IsKeyEffect", 1f);
				// Element 100 starts at 0.41 and lasts 0.59, so like elements 6, 8 and 15 it ends
				// at 1.0 seconds.
				tableEffect = arrayEffect.AddTable();
				tableEffect.AddFloat("ID", (float)100);
				tableEffect.AddFloat("StartTime", 0.41f);
				tableEffect.AddFloat("Duration", 0.59f);
				tableEffect.AddFloat("Type", EnumToFloat(EffectElementType.ET_Property));
				tableEffect.AddFloat("ActorID", (float)2);
				// PropertyType, PropertyValue and PropertyValueExtra are raw numbers 2, 0 and 8,
				// with PropExecutor set to 1.
				tableEffect.AddFloat("PropertyType", (float)2);
				tableEffect.AddFloat("PropertyValue", (float)0);
				tableEffect.AddFloat("PropertyValueExtra", (float)8);
				tableEffect.AddFloat("PropExecutor", (float)1);
				// The property value is also given as the RTTI_EEParamInt1 key, next to the fixed
				// PropertyValue of 0.
				tableEffect.AddString("RunTimePropertyValue1", "RTTI_EEParamInt1");
			}
		}
	}

	/// <summary>
	/// Builds a 3-second template on one runtime target; for the first second it clones a scene
	/// effect onto many nozzle nodes, attaches a second effect, pushes the target and plays
	/// speed-up camera and skeleton effects.
	/// </summary>
	protected virtual void CreateEffectSO6()
	{
		// Offset 5 places this template right after CreateEffectSO5's offset 4 in the same ID
		// range.
		int num = EffectFactory.SO_START_ID + SceneObjectFactory.PROPEFFECTOR_START_ID + 5;
		
		CDTable effect = AddTable("Effect_"+num) as CDTable;
		
		if(effect != null)
		{
			effect.AddFloat("ID", (float)num);
			effect.AddString("Name", "云朵加速效应");
			effect.AddFloat("Duration", 3f);
			CDArray arrayActor;
			CDTable tableActor;
			
			// Here actor 1 is the runtime target itself, so every ActorID and AnchorActorID of 1
			// below refers to the target.
			arrayActor = effect.AddArray("Actors");
			if(arrayActor != null)
			{
				tableActor = arrayActor.AddTable();
				tableActor.AddFloat("ID", (float)1);
				tableActor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_RunTimeObject));
				tableActor.AddString("RunTimeType", "RTTI_EATargetType0");
				tableActor.AddString("RunTimeID", "RTTI_EATargetID0");
				tableActor = arrayActor.AddTable();
				tableActor.AddFloat("ID", (float)2);
				tableActor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
				tableActor.AddString("Source", RuntimeServices.op_Addition(EffectFactory.mPropSourceStr, "DanQiZhuangFeng/DanQiZhuangFeng"));
				// Actors 2 and 3 both set PrePlay; actor 3 also starts hidden and frozen until
				// element 1 uses it.
				tableActor.AddFloat("PrePlay", 1f);
				tableActor = arrayActor.AddTable();
				tableActor.AddFloat("ID", (float)3);
				tableActor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
				tableActor.AddString("Source", RuntimeServices.op_Addition(EffectFactory.mPropSourceStr, "DanQiPenSheRed/DanQiPenSheRed"));
				tableActor.AddFloat("PrePlay", 1f);
				tableActor.AddFloat("Hiden", 1f);
				tableActor.AddFloat("Frozen", 1f);
			}
			CDArray arrayEffect;
			CDTable tableEffect;
			
			arrayEffect = effect.AddArray("Effects");
			if(arrayEffect != null)
			{
				// ET_AttachMultiClone places actor 3 on each node listed in AnchorNodes of anchor
				// actor 1, for one second from time 0.
				tableEffect = arrayEffect.AddTable();
				tableEffect.AddFloat("ID", (float)1);
				tableEffect.AddFloat("StartTime", (float)0);
				tableEffect.AddFloat("Duration", 1f);
				tableEffect.AddFloat("Type", EnumToFloat(EffectElementType.ET_AttachMultiClone));
				tableEffect.AddFloat("ActorID", (float)3);
				tableEffect.AddFloat("AnchorActorID", (float)1);
				CDArray arrayAnchorNodes;
				
				// The list holds 16 paths, 4 under mEffectRootStr and 12 under mEffectRootStrDeep,
				// with upper- and lower-case "effect" folders and nested wing parents.
				arrayAnchorNodes = tableEffect.AddArray("AnchorNodes");
				if(arrayAnchorNodes != null)
				{
					arrayAnchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStr, "tailpipe_1"));
					arrayAnchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStr, "tailpipe_2"));
					arrayAnchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStr, "tailpipe_3"));
					arrayAnchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStr, "tailpipe_4"));
					// Paths from here on use the deeper root; the same tailpipe names repeat under
					// different parents, such as tailpipe_7 under wingLF directly and under
					// WingL01/WingL02/wingLF.
					arrayAnchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "wingL/effect 1/tailpipe_1"));
					arrayAnchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "wingR/effect 2/tailpipe_2"));
					arrayAnchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "wingLF/effect 3/tailpipe_3"));
					arrayAnchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "wingRF/effect 4/tailpipe_4"));
					arrayAnchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "wingL/Effect 1/tailpipe_5"));
					arrayAnchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "wingR/Effect 2/tailpipe_6"));
					arrayAnchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "wingLF/Effect 3/tailpipe_7"));
					arrayAnchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "wingRF/Effect 4/tailpipe_8"));
					arrayAnchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "WingL01/WingL02/wingLF/Effect 3/tailpipe_7"));
					arrayAnchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "WingR01/WingR02/wingRF/Effect 4/tailpipe_8"));
					arrayAnchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "WingL01/WingL02/wingL/Effect 1/tailpipe_5"));
					arrayAnchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "WingR01/WingR02/wingR/Effect 2/tailpipe_6"));
				}
				// Element 2 attaches actor 2 to the target's center node for the same first
				// second.
				tableEffect = arrayEffect.AddTable();
				tableEffect.AddFloat("ID", (float)2);
				tableEffect.AddFloat("StartTime", (float)0);
				tableEffect.AddFloat("Duration", 1f);
				tableEffect.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
				tableEffect.AddFloat("ActorID", (float)2);
				tableEffect.AddFloat("AnchorActorID", (float)1);
				tableEffect.AddString("AnchorNode", "Scene Root/ROOT/center");
				// Force (0, 0, 3) is applied in relative coordinates, so its axes follow the
				// target actor rather than the world.
				tableEffect = arrayEffect.AddTable();
				tableEffect.AddFloat("ID", (float)3);
				tableEffect.AddFloat("StartTime", (float)0);
				tableEffect.AddFloat("Duration", 1f);
				tableEffect.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsForce));
				tableEffect.AddFloat("ActorID", (float)1);
				tableEffect.AddFloat("Coordinate", EnumToFloat(EffectCoordinateType.ECT_Relative));
				CDArray arrayForce;
				
				// The three floats are added in order as the x, y and z parts of the force vector.
				arrayForce = tableEffect.AddArray("Force");
				if(arrayForce != null)
				{
					arrayForce.AddFloat((float)0);
					arrayForce.AddFloat((float)0);
					arrayForce.AddFloat(3f);
				}
				// The speed-up camera effect runs on actor 1 for the first second, matching the
				// force window.
				tableEffect = arrayEffect.AddTable();
				tableEffect.AddFloat("ID", (float)4);
				tableEffect.AddFloat("StartTime", (float)0);
				tableEffect.AddFloat("Duration", 1f);
				tableEffect.AddFloat("Type", EnumToFloat(EffectElementType.ET_CameraEffect));
				tableEffect.AddFloat("ActorID", (float)1);
				tableEffect.AddFloat("CameraEffectType", EnumToFloat(EffectCameraEffectType.ECET_SpeedUp));
				// FeiTingSpeedup plays for one second, and StopSmooth with StopSmoothTime 1 is set
				// for its end.
				tableEffect = arrayEffect.AddTable();
				tableEffect.AddFloat("ID", (float)8);
				tableEffect.AddFloat("StartTime", (float)0);
				tableEffect.AddFloat("Duration", 1f);
				tableEffect.AddFloat("Type", EnumToFloat(EffectElementType.ET_SkeletonAnim));
				tableEffect.AddFloat("ActorID", (float)1);
				tableEffect.AddFloat("AnimID", EnumToFloat(ECraftAnim.FeiTingSpeedup));
				// All elements in this template end at 1 second, while the template Duration is 3.
				tableEffect.AddFloat("StopSmooth", 1f);
				tableEffect.AddFloat("StopSmoothTime", 1f);
			}
		}
	}

	/// <summary>
	/// Builds a 3-second popup with one screen billboard actor and one sound element.
	/// </summary>
	protected virtual void CreateEffectPopup1()
	{
		// Popup IDs use POPUP_START_ID with offset 1, a separate range from the SO and ZO
		// templates.
		int num = EffectFactory.POPUP_START_ID + 1;
		
		CDTable effect = AddTable("Effect_"+num) as CDTable;
		
		if(effect != null)
		{
			effect.AddFloat("ID", (float)num);
			effect.AddString("Name", "敌机靠近中");
			effect.AddFloat("Duration", 3f);
			CDArray arrayActor;
			CDTable tableActor;
			
			arrayActor = effect.AddArray("Actors");
			if(arrayActor != null)
			{
				tableActor = arrayActor.AddTable();
				tableActor.AddFloat("ID", (float)1);
				// The billboard source uses the task prefix, not the prop prefix used by the SO
				// templates.
				tableActor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_ScreenBillBoard));
				tableActor.AddString("Source", RuntimeServices.op_Addition(EffectFactory.mTaskSourceStr, "DiJiKaoJin/DiJiKaoJin"));
			}
			CDArray arrayEffect;
			CDTable tableEffect;
			
			arrayEffect = effect.AddArray("Effects");
			if(arrayEffect != null)
			{
				// The sound element has no ActorID; it names SoundName "Popup_DiJiKaoJin" and sets
				// PlayAlways to 1.
				tableEffect = arrayEffect.AddTable();
				tableEffect.AddFloat("ID", (float)1);
				tableEffect.AddFloat("StartTime", (float)0);
				tableEffect.AddFloat("Duration", 1f);
				tableEffect.AddFloat("Type", EnumToFloat(EffectElementType.ET_PlaySound));
				tableEffect.AddFloat("PlayAlways", 1f);
				tableEffect.AddString("SoundName", "Popup_DiJiKaoJin");
			}
		}
	}

	/// <summary>
	/// Builds the zone template with Duration -1, the same nozzle clone, center attach, relative
	/// force and speed-up camera as CreateEffectSO6, plus a rotation animation and a third scene
	/// effect.
	/// </summary>
	protected virtual void CreateEffectZO1()
	{
		// ZO IDs start from ZO_START_ID; this one uses offset 1 and the next three methods use 2,
		// 3 and 4.
		int num = EffectFactory.ZO_START_ID + 1;
		
		CDTable effect = AddTable("Effect_"+num) as CDTable;
		
		if(effect != null)
		{
			effect.AddFloat("ID", (float)num);
			effect.AddString("Name", "地形持续氮气");
			// The template and most of its elements use -1 as Duration, while elements 5, 6 and 8
			// use 1.
			effect.AddFloat("Duration", -1f);
			CDArray arrayActor;
			CDTable tableActor;
			
			arrayActor = effect.AddArray("Actors");
			if(arrayActor != null)
			{
				tableActor = arrayActor.AddTable();
				tableActor.AddFloat("ID", (float)1);
				// Actor 1 is typed EAT_PlayerCraft and needs only a RunTimeID, with no RunTimeType
				// key as the SO templates use.
				tableActor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				tableActor.AddString("RunTimeID", "RTTI_EATargetID0");
				tableActor = arrayActor.AddTable();
				tableActor.AddFloat("ID", (float)2);
				tableActor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
				tableActor.AddString("Source", RuntimeServices.op_Addition(EffectFactory.mPropSourceStr, "DanQiPenSheRed/DanQiPenSheRed"));
				tableActor.AddFloat("PrePlay", 1f);
				tableActor.AddFloat("Hiden", 1f);
				tableActor.AddFloat("Frozen", 1f);
				tableActor = arrayActor.AddTable();
				tableActor.AddFloat("ID", (float)3);
				tableActor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
				tableActor.AddString("Source", RuntimeServices.op_Addition(EffectFactory.mPropSourceStr, "DanQiZhuangFeng/DanQiZhuangFeng"));
				tableActor.AddFloat("PrePlay", 1f);
				tableActor = arrayActor.AddTable();
				tableActor.AddFloat("ID", (float)4);
				tableActor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
				// Actor 4 takes its source from the craft prefix, unlike actors 2 and 3 which use
				// the prop prefix.
				tableActor.AddString("Source", RuntimeServices.op_Addition(EffectFactory.mCraftSourceStr, "XuanFeng/XuanFeng"));
				tableActor.AddFloat("PrePlay", 1f);
			}
			CDArray arrayEffect;
			CDTable tableEffect;
			
			arrayEffect = effect.AddArray("Effects");
			if(arrayEffect != null)
			{
				// Element 1 clones actor 2, the hidden and frozen nozzle effect, onto the 16
				// anchor nodes below.
				tableEffect = arrayEffect.AddTable();
				tableEffect.AddFloat("ID", (float)1);
				tableEffect.AddFloat("StartTime", (float)0);
				tableEffect.AddFloat("Duration", -1f);
				tableEffect.AddFloat("Type", EnumToFloat(EffectElementType.ET_AttachMultiClone));
				tableEffect.AddFloat("ActorID", (float)2);
				tableEffect.AddFloat("AnchorActorID", (float)1);
				CDArray arrayAnchorNodes;
				
				// This list is the same 16 paths, in the same order, as in CreateEffectSO6.
				arrayAnchorNodes = tableEffect.AddArray("AnchorNodes");
				if(arrayAnchorNodes != null)
				{
					arrayAnchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStr, "tailpipe_1"));
					arrayAnchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStr, "tailpipe_2"));
					arrayAnchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStr, "tailpipe_3"));
					arrayAnchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStr, "tailpipe_4"));
					arrayAnchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "wingL/effect 1/tailpipe_1"));
					arrayAnchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "wingR/effect 2/tailpipe_2"));
					arrayAnchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "wingLF/effect 3/tailpipe_3"));
					arrayAnchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "wingRF/effect 4/tailpipe_4"));
					arrayAnchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "wingL/Effect 1/tailpipe_5"));
					arrayAnchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "wingR/Effect 2/tailpipe_6"));
					arrayAnchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "wingLF/Effect 3/tailpipe_7"));
					arrayAnchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "wingRF/Effect 4/tailpipe_8"));
					arrayAnchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "WingL01/WingL02/wingLF/Effect 3/tailpipe_7"));
					arrayAnchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "WingR01/WingR02/wingRF/Effect 4/tailpipe_8"));
					arrayAnchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "WingL01/WingL02/wingL/Effect 1/tailpipe_5"));
					arrayAnchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "WingR01/WingR02/wingR/Effect 2/tailpipe_6"));
				}
				// Element 2 attaches actor 3 to actor 1's center node for the -1 duration.
				tableEffect = arrayEffect.AddTable();
				tableEffect.AddFloat("ID", (float)2);
				tableEffect.AddFloat("StartTime", (float)0);
				tableEffect.AddFloat("Duration", -1f);
				tableEffect.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
				tableEffect.AddFloat("ActorID", (float)3);
				tableEffect.AddFloat("AnchorActorID", (float)1);
				tableEffect.AddString("AnchorNode", "Scene Root/ROOT/center");
				CDArray arrayListeners;
				
				// This Listeners array gets only the value 1, the same number as the player craft
				// actor; without braces only that one AddFloat depends on the null check.
				arrayListeners = tableEffect.AddArray("Listeners");
				if(arrayListeners != null)
					arrayListeners.AddFloat(1f);
				// Force (0, 0, 10) is applied relative to actor 1, more than the 3 used in
				// CreateEffectSO6.
				tableEffect = arrayEffect.AddTable();
				tableEffect.AddFloat("ID", (float)3);
				tableEffect.AddFloat("StartTime", (float)0);
				tableEffect.AddFloat("Duration", -1f);
				tableEffect.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsForce));
				tableEffect.AddFloat("ActorID", (float)1);
				tableEffect.AddFloat("Coordinate", EnumToFloat(EffectCoordinateType.ECT_Relative));
				CDArray arrayForce;
				
				arrayForce = tableEffect.AddArray("Force");
				if(arrayForce != null)
				{
					arrayForce.AddFloat((float)0);
					arrayForce.AddFloat((float)0);
					// The third component is the only non-zero one, so the push is along the
					// actor's local z axis.
					arrayForce.AddFloat(10f);
				}
				tableEffect = arrayEffect.AddTable();
				tableEffect.AddFloat("ID", (float)4);
				tableEffect.AddFloat("StartTime", (float)0);
				tableEffect.AddFloat("Duration", -1f);
				tableEffect.AddFloat("Type", EnumToFloat(EffectElementType.ET_CameraEffect));
				tableEffect.AddFloat("ActorID", (float)1);
				tableEffect.AddFloat("CameraEffectType", EnumToFloat(EffectCameraEffectType.ECET_SpeedUp));
				// Elements 5 and 8 both play skeleton animations on actor 1 from time 0 for one
				// second, FeiTingXuanZhuan and FeiTingSpeedup.
				tableEffect = arrayEffect.AddTable();
				tableEffect.AddFloat("ID", (float)5);
				tableEffect.AddFloat("StartTime", (float)0);
				tableEffect.AddFloat("Duration", 1f);
				tableEffect.AddFloat("Type", EnumToFloat(EffectElementType.ET_SkeletonAnim));
				tableEffect.AddFloat("ActorID", (float)1);
				tableEffect.AddFloat("AnimID", EnumToFloat(ECraftAnim.FeiTingXuanZhuan));
				tableEffect = arrayEffect.AddTable();
				tableEffect.AddFloat("ID", (float)6);
				tableEffect.AddFloat("StartTime", (float)0);
				tableEffect.AddFloat("Duration", 1f);
				tableEffect.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
				tableEffect.AddFloat("ActorID", (float)4);
				tableEffect.AddFloat("AnchorActorID", (float)1);
				tableEffect.AddString("AnchorNode", "Scene Root/ROOT/center");
				// Element 8 repeats CreateEffectSO6's FeiTingSpeedup settings, including
				// StopSmooth and StopSmoothTime 1.
				tableEffect = arrayEffect.AddTable();
				tableEffect.AddFloat("ID", (float)8);
				tableEffect.AddFloat("StartTime", (float)0);
				tableEffect.AddFloat("Duration", 1f);
				tableEffect.AddFloat("Type", EnumToFloat(EffectElementType.ET_SkeletonAnim));
				tableEffect.AddFloat("ActorID", (float)1);
				tableEffect.AddFloat("AnimID", EnumToFloat(ECraftAnim.FeiTingSpeedup));
				tableEffect.AddFloat("StopSmooth", 1f);
				tableEffect.AddFloat("StopSmoothTime", 1f);
				// Element 9 attaches actor 3 to the same center node as element 2, but also names
				// a RunTimeSource key.
				tableEffect = arrayEffect.AddTable();
				tableEffect.AddFloat("ID", (float)9);
				tableEffect.AddFloat("StartTime", (float)0);
				tableEffect.AddFloat("Duration", -1f);
				tableEffect.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
				tableEffect.AddFloat("ActorID", (float)3);
				tableEffect.AddFloat("AnchorActorID", (float)1);
				tableEffect.AddString("AnchorNode", "Scene Root/ROOT/center");
				// RunTimeSource holds the RTTI_Source0 key alongside the Source path set on actor
				// 3.
				tableEffect.AddString("RunTimeSource", "RTTI_Source0");
			}
		}
	}

	/// <summary>
	/// Builds a zone template with a -1 Duration linking a scene object and the player craft
	/// through one jump-zone element.
	/// </summary>
	protected virtual void CreateEffectZO2()
	{
		// Offset 2 follows CreateEffectZO1's offset 1 in the zone range.
		int num = EffectFactory.ZO_START_ID + 2;
		
		CDTable effect = AddTable("Effect_"+num) as CDTable;
		
		if(effect != null)
		{
			effect.AddFloat("ID", (float)num);
			effect.AddString("Name", "跳跃");
			effect.AddFloat("Duration", -1f);
			CDArray arrayActor;
			CDTable tableActor;
			
			arrayActor = effect.AddArray("Actors");
			if(arrayActor != null)
			{
				tableActor = arrayActor.AddTable();
				tableActor.AddFloat("ID", (float)1);
				// Actor 1 is the executing scene object, given only by the RTTI_EAExecutorID0 key.
				tableActor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneObject));
				tableActor.AddString("RunTimeID", "RTTI_EAExecutorID0");
				tableActor = arrayActor.AddTable();
				tableActor.AddFloat("ID", (float)2);
				tableActor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				tableActor.AddString("RunTimeID", "RTTI_EATargetID0");
			}
			CDArray arrayEffect;
			CDTable tableEffect;
			
			arrayEffect = effect.AddArray("Effects");
			if(arrayEffect != null)
			{
				// The jump element names ZoneID 1 and applies to actor 2, the player craft.
				tableEffect = arrayEffect.AddTable();
				tableEffect.AddFloat("ID", (float)1);
				tableEffect.AddFloat("StartTime", (float)0);
				tableEffect.AddFloat("Duration", -1f);
				tableEffect.AddFloat("Type", EnumToFloat(EffectElementType.ET_JumpZone));
				tableEffect.AddFloat("ZoneID", (float)1);
				tableEffect.AddFloat("ActorID", (float)2);
				// JumpDuration is stored as the RTTI_EEParamFloat0 key string rather than a
				// number.
				tableEffect.AddString("JumpDuration", "RTTI_EEParamFloat0");
			}
		}
	}

	/// <summary>
	/// Builds a 1.5-second template that shows a warning billboard for the first second on the
	/// craft and then starts the shared template OP_START_ID + 13 on it.
	/// </summary>
	protected virtual void CreateEffectZO3()
	{
		// Offset 3 in the zone range; CreateEffectZO4 uses offset 4 and creates the same follow-up
		// template.
		int num = EffectFactory.ZO_START_ID + 3;
		
		CDTable effect = AddTable("Effect_"+num) as CDTable;
		
		if(effect != null)
		{
			effect.AddFloat("ID", (float)num);
			effect.AddString("Name", "延迟复位");
			// The 1.5-second Duration leaves 0.5 seconds after element 1 starts at 1 second.
			effect.AddFloat("Duration", 1.5f);
			CDArray arrayActor;
			CDTable tableActor;
			
			arrayActor = effect.AddArray("Actors");
			if(arrayActor != null)
			{
				tableActor = arrayActor.AddTable();
				tableActor.AddFloat("ID", (float)1);
				tableActor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				tableActor.AddString("RunTimeID", "RTTI_EATargetID0");
				tableActor = arrayActor.AddTable();
				tableActor.AddFloat("ID", (float)2);
				tableActor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_ScreenBillBoard));
				// The billboard uses the zone prefix and starts hidden and frozen until element 2
				// attaches it.
				tableActor.AddString("Source", RuntimeServices.op_Addition(EffectFactory.mZoneSourceStr, "FuWeiJingGao/FuWeiJingGao"));
				tableActor.AddFloat("Hiden", 1f);
				tableActor.AddFloat("Frozen", 1f);
			}
			CDArray arrayEffect;
			CDTable tableEffect;
			
			arrayEffect = effect.AddArray("Effects");
			if(arrayEffect != null)
			{
				// Element 1 waits one second, the length of the billboard attach, then with zero
				// duration creates the follow-up template.
				tableEffect = arrayEffect.AddTable();
				tableEffect.AddFloat("ID", (float)1);
				tableEffect.AddFloat("StartTime", 1f);
				tableEffect.AddFloat("Duration", (float)0);
				tableEffect.AddFloat("Type", EnumToFloat(EffectElementType.ET_CreateEffect));
				// The template ID is an int sum cast to float, so OP_START_ID must stay in the
				// range where float holds integers exactly, up to 16,777,216.
				tableEffect.AddFloat("EffectTemplateID", (float)(EffectFactory.OP_START_ID + 13));
				tableEffect.AddFloat("TargetID", (float)1);
				// Element 2 attaches the billboard to actor 1 from 0 to 1 second, and it has no
				// AnchorNode key unlike the other attach elements here.
				tableEffect = arrayEffect.AddTable();
				tableEffect.AddFloat("ID", (float)2);
				tableEffect.AddFloat("StartTime", (float)0);
				tableEffect.AddFloat("Duration", 1f);
				tableEffect.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
				tableEffect.AddFloat("ActorID", (float)2);
				tableEffect.AddFloat("AnchorActorID", (float)1);
			}
		}
	}

	/// <summary>
	/// Builds a 2-second template that creates the same OP_START_ID + 13 template on the craft at
	/// once, with no warning billboard.
	/// </summary>
	protected virtual void CreateEffectZO4()
	{
		// Offset 4 is the last zone ID set up here.
		int num = EffectFactory.ZO_START_ID + 4;
		
		CDTable effect = AddTable("Effect_"+num) as CDTable;
		
		if(effect != null)
		{
			effect.AddFloat("ID", (float)num);
			effect.AddString("Name", "即刻复位");
			// The header Duration is 2 seconds even though the only element has zero duration at
			// time 0.
			effect.AddFloat("Duration", 2f);
			CDArray arrayActor;
			CDTable tableActor;
			
			arrayActor = effect.AddArray("Actors");
			if(arrayActor != null)
			{
				tableActor = arrayActor.AddTable();
				tableActor.AddFloat("ID", (float)1);
				tableActor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				tableActor.AddString("RunTimeID", "RTTI_EATargetID0");
			}
			CDArray arrayEffect;
			CDTable tableEffect;
			
			arrayEffect = effect.AddArray("Effects");
			if(arrayEffect != null)
			{
				// Unlike CreateEffectZO3, StartTime is 0, so the follow-up template is created as
				// soon as this effect runs; TargetID 1 is the player craft actor.
				tableEffect = arrayEffect.AddTable();
				tableEffect.AddFloat("ID", (float)1);
				tableEffect.AddFloat("StartTime", (float)0);
				tableEffect.AddFloat("Duration", (float)0);
				tableEffect.AddFloat("Type", EnumToFloat(EffectElementType.ET_CreateEffect));
				tableEffect.AddFloat("EffectTemplateID", (float)(EffectFactory.OP_START_ID + 13));
				tableEffect.AddFloat("TargetID", (float)1);
			}
		}
	}

}
