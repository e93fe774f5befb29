/*
 * Builds five effect definitions, for offsets 5 through 9 from ZO_START_ID. Each method follows
 * the same steps: it computes an ID, registers a table named "Effect_" plus that ID through
 * AddTable, then fills in top-level fields, an "Actors" array and an "Effects" array. Elements in
 * "Effects" point back at actors through ActorID, AnchorActorID or TargetEffectActorID. All
 * numbers are stored as floats, including enum members passed through EnumToFloat and flags
 * written as 1. Asset paths are built from the prefix fields mPropSourceStr, mCraftSourceStr,
 * mEffectRootStr and mEffectRootStrDeep. Each builder stops adding content wherever AddTable or
 * AddArray returns null.
 */
using System;
using UnityEngine;

public partial class EffectFactory
{
		//----------------------------------------------------------//
		//地形触发氮气
		//----------------------------------------------------------//
		protected virtual void CreateEffectZO5()
		{
			// The ID is ZO_START_ID plus this method's offset. For example, if ZO_START_ID were
			// 200, the ID would be 205 and the table key "Effect_205". Both the key and the "ID"
			// field below come from aEffectId, so they always match.
			int aEffectId = ZO_START_ID + 5;
			// If AddTable returns null, the whole body is skipped and no partial definition is
			// written. The same guard protects each nested array below.
			CDTable aTable = AddTable("Effect_" + aEffectId);
			if (aTable != null)
			{
				aTable.AddFloat("ID", aEffectId);
				aTable.AddString("Name", "地形触发氮气");
				// The top-level Duration is 3. Every element below starts at time 0 with Duration
				// 1, except element 9, which uses -1.
				aTable.AddFloat("Duration", 3);
				
				// Actors are numbered 1 to 4 by their "ID" fields, and elements refer to them by
				// these numbers. Renumbering an actor means updating every ActorID and
				// AnchorActorID that names it.
				CDArray aActors = aTable.AddArray("Actors");
				if (aActors != null)
				{
					// Actor 1 is the player craft, resolved through the "RunTimeID" key. It is the
					// anchor or the target of every element in this method.
					CDTable aActor1 = aActors.AddTable();
					aActor1.AddFloat("ID", 1);
					aActor1.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
					aActor1.AddString("RunTimeID", "RTTI_EATargetID0");
					
					// Actor 2 is the only actor here that sets "Hiden" and "Frozen" as well as
					// "PrePlay". All three flags are written as the float 1.
					CDTable aActor2 = aActors.AddTable();
					aActor2.AddFloat("ID", 2);
					aActor2.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
					// Each source path joins a prefix field with a folder and asset name, here
					// "DanQiPenSheRed/DanQiPenSheRed".
					aActor2.AddString("Source", mPropSourceStr + "DanQiPenSheRed/DanQiPenSheRed");
					aActor2.AddFloat("PrePlay", 1);
					aActor2.AddFloat("Hiden", 1);
					aActor2.AddFloat("Frozen", 1);
					
					CDTable aActor3 = aActors.AddTable();
					aActor3.AddFloat("ID", 3);
					aActor3.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
					aActor3.AddString("Source", mPropSourceStr + "DanQiZhuangFeng/DanQiZhuangFeng");
					aActor3.AddFloat("PrePlay", 1);
					
					CDTable aActor4 = aActors.AddTable();
					aActor4.AddFloat("ID", 4);
					aActor4.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
					// Actor 4 takes its prefix from mCraftSourceStr, while actors 2 and 3 use
					// mPropSourceStr.
					aActor4.AddString("Source", mCraftSourceStr + "XuanFeng/XuanFeng");
					aActor4.AddFloat("PrePlay", 1);
				}
				
				// Elements carry the IDs 1 to 6, 8 and 9. Each names its kind with an
				// EffectElementType value converted by EnumToFloat. All start at time 0, so they
				// begin together.
				CDArray aEffects = aTable.AddArray("Effects");
				if (aEffects != null)
				{
					// Element 1 attaches actor 2 to actor 1 through ET_AttachMultiClone. This type
					// takes the list "AnchorNodes", while the ET_Attach elements below take a
					// single "AnchorNode" string.
					CDTable aEffect1 = aEffects.AddTable();
					aEffect1.AddFloat("ID", 1);
					aEffect1.AddFloat("StartTime", 0);
					aEffect1.AddFloat("Duration", 1);
					aEffect1.AddFloat("Type", EnumToFloat(EffectElementType.ET_AttachMultiClone));
					aEffect1.AddFloat("ActorID", 2);
					aEffect1.AddFloat("AnchorActorID", 1);
					// The sixteen paths cover several node layouts. Four sit directly under
					// mEffectRootStr. Twelve sit under mEffectRootStrDeep through wing subpaths,
					// with both "effect" and "Effect" spellings, and the tailpipe_5 to tailpipe_8
					// endings appear again under the deeper WingL01 and WingR01 chains. ZO7 and
					// ZO8 repeat this exact list, so an edit here has to be copied to them to keep
					// the three alike.
					CDArray aAnchorNodes = aEffect1.AddArray("AnchorNodes");
					if (aAnchorNodes != null)
					{
						aAnchorNodes.AddString(mEffectRootStr + "tailpipe_1");
						aAnchorNodes.AddString(mEffectRootStr + "tailpipe_2");
						aAnchorNodes.AddString(mEffectRootStr + "tailpipe_3");
						aAnchorNodes.AddString(mEffectRootStr + "tailpipe_4");
						aAnchorNodes.AddString(mEffectRootStrDeep + "wingL/effect 1/tailpipe_1");
						aAnchorNodes.AddString(mEffectRootStrDeep + "wingR/effect 2/tailpipe_2");
						aAnchorNodes.AddString(mEffectRootStrDeep + "wingLF/effect 3/tailpipe_3");
						aAnchorNodes.AddString(mEffectRootStrDeep + "wingRF/effect 4/tailpipe_4");
						aAnchorNodes.AddString(mEffectRootStrDeep + "wingL/Effect 1/tailpipe_5");
						aAnchorNodes.AddString(mEffectRootStrDeep + "wingR/Effect 2/tailpipe_6");
						aAnchorNodes.AddString(mEffectRootStrDeep + "wingLF/Effect 3/tailpipe_7");
						aAnchorNodes.AddString(mEffectRootStrDeep + "wingRF/Effect 4/tailpipe_8");
						aAnchorNodes.AddString(mEffectRootStrDeep + "WingL01/WingL02/wingLF/Effect 3/tailpipe_7");
						aAnchorNodes.AddString(mEffectRootStrDeep + "WingR01/WingR02/wingRF/Effect 4/tailpipe_8");
						aAnchorNodes.AddString(mEffectRootStrDeep + "WingL01/WingL02/wingL/Effect 1/tailpipe_5");
						aAnchorNodes.AddString(mEffectRootStrDeep + "WingR01/WingR02/wingR/Effect 2/tailpipe_6");
					}
					
					// Element 2 attaches actor 3 to the "Scene Root/ROOT/center" node of actor 1.
					// It also adds a "Listeners" array holding the single value 1.
					CDTable aEffect2 = aEffects.AddTable();
					aEffect2.AddFloat("ID", 2);
					aEffect2.AddFloat("StartTime", 0);
					aEffect2.AddFloat("Duration", 1);
					aEffect2.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
					aEffect2.AddFloat("ActorID", 3);
					aEffect2.AddFloat("AnchorActorID", 1);
					aEffect2.AddString("AnchorNode", "Scene Root/ROOT/center");
					CDArray aListeners = aEffect2.AddArray("Listeners");
					if (aListeners != null) aListeners.AddFloat(1);
					
					CDTable aEffect3 = aEffects.AddTable();
					aEffect3.AddFloat("ID", 3);
					aEffect3.AddFloat("StartTime", 0);
					aEffect3.AddFloat("Duration", 1);
					// Element 3 applies a physics force to actor 1 in ECT_Relative coordinates. It
					// writes both a "RunTimeForce" key and a fixed "Force" array.
					aEffect3.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsForce));
					aEffect3.AddFloat("ActorID", 1);
					aEffect3.AddFloat("Coordinate", EnumToFloat(EffectCoordinateType.ECT_Relative));
					aEffect3.AddString("RunTimeForce", "RTTI_EEParamVector30");
					// The fixed vector is three floats, (0, 0, 10), and only its third component
					// is nonzero.
					CDArray aForce = aEffect3.AddArray("Force");
					if (aForce != null)
					{
						aForce.AddFloat(0);
						aForce.AddFloat(0);
						aForce.AddFloat(10);
					}

					CDTable aEffect4 = aEffects.AddTable();
					aEffect4.AddFloat("ID", 4);
					aEffect4.AddFloat("StartTime", 0);
					aEffect4.AddFloat("Duration", 1);
					// Element 4 requests the ECET_SpeedUp camera effect on actor 1, running for
					// the same Duration 1 as its neighbours.
					aEffect4.AddFloat("Type", EnumToFloat(EffectElementType.ET_CameraEffect));
					aEffect4.AddFloat("ActorID", 1);
					aEffect4.AddFloat("CameraEffectType", EnumToFloat(EffectCameraEffectType.ECET_SpeedUp));

					CDTable aEffect5 = aEffects.AddTable();
					aEffect5.AddFloat("ID", 5);
					aEffect5.AddFloat("StartTime", 0);
					aEffect5.AddFloat("Duration", 1);
					// Elements 5 and 8 both play skeleton animations on actor 1. Element 5 uses
					// FeiTingXuanZhuan, and element 8 uses FeiTingSpeedup with "StopSmooth" set
					// and a "StopSmoothTime" of 1.
					aEffect5.AddFloat("Type", EnumToFloat(EffectElementType.ET_SkeletonAnim));
					aEffect5.AddFloat("ActorID", 1);
					aEffect5.AddFloat("AnimID", EnumToFloat(ECraftAnim.FeiTingXuanZhuan));

					CDTable aEffect6 = aEffects.AddTable();
					aEffect6.AddFloat("ID", 6);
					aEffect6.AddFloat("StartTime", 0);
					aEffect6.AddFloat("Duration", 1);
					// Element 6 attaches actor 4 to the same center node of actor 1 that element 2
					// uses.
					aEffect6.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
					aEffect6.AddFloat("ActorID", 4);
					aEffect6.AddFloat("AnchorActorID", 1);
					aEffect6.AddString("AnchorNode", "Scene Root/ROOT/center");

					CDTable aEffect8 = aEffects.AddTable();
					aEffect8.AddFloat("ID", 8);
					aEffect8.AddFloat("StartTime", 0);
					aEffect8.AddFloat("Duration", 1);
					aEffect8.AddFloat("Type", EnumToFloat(EffectElementType.ET_SkeletonAnim));
					aEffect8.AddFloat("ActorID", 1);
					aEffect8.AddFloat("AnimID", EnumToFloat(ECraftAnim.FeiTingSpeedup));
					aEffect8.AddFloat("StopSmooth", 1);
					aEffect8.AddFloat("StopSmoothTime", 1);

					CDTable aEffect9 = aEffects.AddTable();
					aEffect9.AddFloat("ID", 9);
					aEffect9.AddFloat("StartTime", 0);
					// Element 9 puts actor 3 on the center node again, this time with Duration -1.
					// That is the value ZO6 and ZO9 use at their top level. It also adds the
					// "RunTimeSource" key. In ZO7 this element has Duration 1; apart from the
					// offset and the name, that is the only difference between the two methods.
					aEffect9.AddFloat("Duration", -1);
					aEffect9.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
					aEffect9.AddFloat("ActorID", 3);
					aEffect9.AddFloat("AnchorActorID", 1);
					aEffect9.AddString("AnchorNode", "Scene Root/ROOT/center");
					aEffect9.AddString("RunTimeSource", "RTTI_Source0");
				}
			}
		}
		
		//----------------------------------------------------------//
		//尘土（地形效果)		
		//----------------------------------------------------------//
		protected virtual void CreateEffectZO6()
		{
			// This method uses offset 6 and the same null-guarded layout, but has only one actor
			// and one element.
			int aEffectId = ZO_START_ID + 6;
			CDTable aTable = AddTable("Effect_" + aEffectId);
			if (aTable != null)
			{
				aTable.AddFloat("ID", aEffectId);
				aTable.AddString("Name", "尘土（地形效果)");
				// Duration -1 is set both here and on the single element below.
				aTable.AddFloat("Duration", -1);
				
				CDArray aActors = aTable.AddArray("Actors");
				if (aActors != null)
				{
					// This actor is EAT_RunTimeObject rather than the player craft used elsewhere
					// in this file. It needs two runtime keys, one for its type and one for its
					// ID.
					CDTable aActor1 = aActors.AddTable();
					aActor1.AddFloat("ID", 1);
					aActor1.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_RunTimeObject));
					aActor1.AddString("RunTimeType", "RTTI_EATargetType0");
					aActor1.AddString("RunTimeID", "RTTI_EATargetID0");
				}
				
				CDArray aEffects = aTable.AddArray("Effects");
				if (aEffects != null)
				{
					CDTable aEffect1 = aEffects.AddTable();
					aEffect1.AddFloat("ID", 1);
					aEffect1.AddFloat("StartTime", 0);
					aEffect1.AddFloat("Duration", -1);
					// The only element is an ET_ZoneEffect attached by ZEAT_Terrain, with
					// "OnlyForHost" set to 1. Its particle and sound assets are given as whole
					// path strings rather than being built from the prefix fields.
					aEffect1.AddFloat("Type", EnumToFloat(EffectElementType.ET_ZoneEffect));
					aEffect1.AddFloat("ActorID", 1);
					aEffect1.AddFloat("OnlyForHost", 1);
					aEffect1.AddFloat("EffectAttachType", EnumToFloat(ZoneEffectAttachType.ZEAT_Terrain));
					aEffect1.AddString("EffectName", "Effect/Craft/ShaDi/ShaDi");
					aEffect1.AddString("SoundName", "Zone/Zone_JianShuiHua");
					// "TerrainHeightLimit" is 2. The fields that follow store two pairs of bounds:
					// speed from 30 to 350 and particle from 0 to 20. "ControlParticle" is set to
					// 1.
					aEffect1.AddFloat("TerrainHeightLimit", 2);
					aEffect1.AddFloat("ControlParticle", 1);
					aEffect1.AddFloat("SpeedFloor", 30);
					aEffect1.AddFloat("SpeedCeiling", 350);
					aEffect1.AddFloat("ParticleFloor", 0);
					aEffect1.AddFloat("ParticleCeiling", 20);
				}
			}
		}
		
		//----------------------------------------------------------//
		//加速圈触发氮气		
		//----------------------------------------------------------//
		protected virtual void CreateEffectZO7()
		{
			// This method matches ZO5 in actors, elements and values, except for offset 7, its
			// Name, and the Duration of element 9.
			int aEffectId = ZO_START_ID + 7;
			CDTable aTable = AddTable("Effect_" + aEffectId);
			if (aTable != null)
			{
				aTable.AddFloat("ID", aEffectId);
				aTable.AddString("Name", "加速圈触发氮气");
				aTable.AddFloat("Duration", 3);
				
				CDArray aActors = aTable.AddArray("Actors");
				if (aActors != null)
				{
					CDTable aActor1 = aActors.AddTable();
					aActor1.AddFloat("ID", 1);
					aActor1.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
					aActor1.AddString("RunTimeID", "RTTI_EATargetID0");
					
					CDTable aActor2 = aActors.AddTable();
					aActor2.AddFloat("ID", 2);
					aActor2.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
					aActor2.AddString("Source", mPropSourceStr + "DanQiPenSheRed/DanQiPenSheRed");
					aActor2.AddFloat("PrePlay", 1);
					aActor2.AddFloat("Hiden", 1);
					aActor2.AddFloat("Frozen", 1);

					CDTable aActor3 = aActors.AddTable();
					aActor3.AddFloat("ID", 3);
					aActor3.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
					aActor3.AddString("Source", mPropSourceStr + "DanQiZhuangFeng/DanQiZhuangFeng");
					aActor3.AddFloat("PrePlay", 1);
					
					CDTable aActor4 = aActors.AddTable();
					aActor4.AddFloat("ID", 4);
					aActor4.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
					aActor4.AddString("Source", mCraftSourceStr + "XuanFeng/XuanFeng");
					aActor4.AddFloat("PrePlay", 1);
				}
				
				CDArray aEffects = aTable.AddArray("Effects");
				if (aEffects != null)
				{
					CDTable aEffect1 = aEffects.AddTable();
					aEffect1.AddFloat("ID", 1);
					aEffect1.AddFloat("StartTime", 0);
					aEffect1.AddFloat("Duration", 1);
					aEffect1.AddFloat("Type", EnumToFloat(EffectElementType.ET_AttachMultiClone));
					aEffect1.AddFloat("ActorID", 2);
					aEffect1.AddFloat("AnchorActorID", 1);
					CDArray aAnchorNodes = aEffect1.AddArray("AnchorNodes");
					if (aAnchorNodes != null)
					{
						aAnchorNodes.AddString(mEffectRootStr + "tailpipe_1");
						aAnchorNodes.AddString(mEffectRootStr + "tailpipe_2");
						aAnchorNodes.AddString(mEffectRootStr + "tailpipe_3");
						aAnchorNodes.AddString(mEffectRootStr + "tailpipe_4");
						aAnchorNodes.AddString(mEffectRootStrDeep + "wingL/effect 1/tailpipe_1");
						aAnchorNodes.AddString(mEffectRootStrDeep + "wingR/effect 2/tailpipe_2");
						aAnchorNodes.AddString(mEffectRootStrDeep + "wingLF/effect 3/tailpipe_3");
						aAnchorNodes.AddString(mEffectRootStrDeep + "wingRF/effect 4/tailpipe_4");
						aAnchorNodes.AddString(mEffectRootStrDeep + "wingL/Effect 1/tailpipe_5");
						aAnchorNodes.AddString(mEffectRootStrDeep + "wingR/Effect 2/tailpipe_6");
						aAnchorNodes.AddString(mEffectRootStrDeep + "wingLF/Effect 3/tailpipe_7");
						aAnchorNodes.AddString(mEffectRootStrDeep + "wingRF/Effect 4/tailpipe_8");
						aAnchorNodes.AddString(mEffectRootStrDeep + "WingL01/WingL02/wingLF/Effect 3/tailpipe_7");
						aAnchorNodes.AddString(mEffectRootStrDeep + "WingR01/WingR02/wingRF/Effect 4/tailpipe_8");
						aAnchorNodes.AddString(mEffectRootStrDeep + "WingL01/WingL02/wingL/Effect 1/tailpipe_5");
						aAnchorNodes.AddString(mEffectRootStrDeep + "WingR01/WingR02/wingR/Effect 2/tailpipe_6");
					}
					
					CDTable aEffect2 = aEffects.AddTable();
					aEffect2.AddFloat("ID", 2);
					aEffect2.AddFloat("StartTime", 0);
					aEffect2.AddFloat("Duration", 1);
					aEffect2.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
					aEffect2.AddFloat("ActorID", 3);
					aEffect2.AddFloat("AnchorActorID", 1);
					aEffect2.AddString("AnchorNode", "Scene Root/ROOT/center");
					CDArray aListeners = aEffect2.AddArray("Listeners");
					if (aListeners != null) aListeners.AddFloat(1);
					
					CDTable aEffect3 = aEffects.AddTable();
					aEffect3.AddFloat("ID", 3);
					aEffect3.AddFloat("StartTime", 0);
					aEffect3.AddFloat("Duration", 1);
					aEffect3.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsForce));
					aEffect3.AddFloat("ActorID", 1);
					aEffect3.AddFloat("Coordinate", EnumToFloat(EffectCoordinateType.ECT_Relative));
					aEffect3.AddString("RunTimeForce", "RTTI_EEParamVector30");
					CDArray aForce = aEffect3.AddArray("Force");
					if (aForce != null)
					{
						aForce.AddFloat(0);
						aForce.AddFloat(0);
						aForce.AddFloat(10);
					}
					
					CDTable aEffect4 = aEffects.AddTable();
					aEffect4.AddFloat("ID", 4);
					aEffect4.AddFloat("StartTime", 0);
					aEffect4.AddFloat("Duration", 1);
					aEffect4.AddFloat("Type", EnumToFloat(EffectElementType.ET_CameraEffect));
					aEffect4.AddFloat("ActorID", 1);
					aEffect4.AddFloat("CameraEffectType", EnumToFloat(EffectCameraEffectType.ECET_SpeedUp));

					CDTable aEffect5 = aEffects.AddTable();
					aEffect5.AddFloat("ID", 5);
					aEffect5.AddFloat("StartTime", 0);
					aEffect5.AddFloat("Duration", 1);
					aEffect5.AddFloat("Type", EnumToFloat(EffectElementType.ET_SkeletonAnim));
					aEffect5.AddFloat("ActorID", 1);
					aEffect5.AddFloat("AnimID", EnumToFloat(ECraftAnim.FeiTingXuanZhuan));

					CDTable aEffect6 = aEffects.AddTable();
					aEffect6.AddFloat("ID", 6);
					aEffect6.AddFloat("StartTime", 0);
					aEffect6.AddFloat("Duration", 1);
					aEffect6.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
					aEffect6.AddFloat("ActorID", 4);
					aEffect6.AddFloat("AnchorActorID", 1);
					aEffect6.AddString("AnchorNode", "Scene Root/ROOT/center");

					CDTable aEffect8 = aEffects.AddTable();
					aEffect8.AddFloat("ID", 8);
					aEffect8.AddFloat("StartTime", 0);
					aEffect8.AddFloat("Duration", 1);
					aEffect8.AddFloat("Type", EnumToFloat(EffectElementType.ET_SkeletonAnim));
					aEffect8.AddFloat("ActorID", 1);
					aEffect8.AddFloat("AnimID", EnumToFloat(ECraftAnim.FeiTingSpeedup));
					aEffect8.AddFloat("StopSmooth", 1);
					aEffect8.AddFloat("StopSmoothTime", 1);

					CDTable aEffect9 = aEffects.AddTable();
					aEffect9.AddFloat("ID", 9);
					aEffect9.AddFloat("StartTime", 0);
					// Duration is 1 here, where ZO5 writes -1 for the same element, so it matches
					// the Duration of every other element in this method.
					aEffect9.AddFloat("Duration", 1);
					aEffect9.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
					aEffect9.AddFloat("ActorID", 3);
					aEffect9.AddFloat("AnchorActorID", 1);
					aEffect9.AddString("AnchorNode", "Scene Root/ROOT/center");
					aEffect9.AddString("RunTimeSource", "RTTI_Source0");
				}
			}
		}
		
		//----------------------------------------------------------//
		//地形小喷		
		//----------------------------------------------------------//
		protected virtual void CreateEffectZO8()
		{
			// A shorter variant of the nitrogen effects: it has only actors 1 to 3, and no element
			// attaches a fourth actor.
			int aEffectId = ZO_START_ID + 8;
			CDTable aTable = AddTable("Effect_" + aEffectId);
			if (aTable != null)
			{
				aTable.AddFloat("ID", aEffectId);
				aTable.AddString("Name", "地形小喷");
				// At 1.1 this is the only fractional duration in the file. It is written as a
				// float literal.
				aTable.AddFloat("Duration", 1.1f);
				
				CDArray aActors = aTable.AddArray("Actors");
				if (aActors != null)
				{
					CDTable aActor1 = aActors.AddTable();
					aActor1.AddFloat("ID", 1);
					aActor1.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
					aActor1.AddString("RunTimeID", "RTTI_EATargetID0");
					
					CDTable aActor2 = aActors.AddTable();
					aActor2.AddFloat("ID", 2);
					aActor2.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
					aActor2.AddString("Source", mPropSourceStr + "DanQiPenSheRed/DanQiPenSheRed");
					aActor2.AddFloat("PrePlay", 1);
					aActor2.AddFloat("Hiden", 1);
					aActor2.AddFloat("Frozen", 1);

					CDTable aActor3 = aActors.AddTable();
					aActor3.AddFloat("ID", 3);
					aActor3.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
					aActor3.AddString("Source", mPropSourceStr + "DanQiZhuangFeng/DanQiZhuangFeng");
					aActor3.AddFloat("PrePlay", 1);
				}
				
				CDArray aEffects = aTable.AddArray("Effects");
				if (aEffects != null)
				{
					CDTable aEffect1 = aEffects.AddTable();
					aEffect1.AddFloat("ID", 1);
					aEffect1.AddFloat("StartTime", 0);
					aEffect1.AddFloat("Duration", 1);
					aEffect1.AddFloat("Type", EnumToFloat(EffectElementType.ET_AttachMultiClone));
					aEffect1.AddFloat("ActorID", 2);
					aEffect1.AddFloat("AnchorActorID", 1);
					CDArray aAnchorNodes = aEffect1.AddArray("AnchorNodes");
					if (aAnchorNodes != null)
					{
						aAnchorNodes.AddString(mEffectRootStr + "tailpipe_1");
						aAnchorNodes.AddString(mEffectRootStr + "tailpipe_2");
						aAnchorNodes.AddString(mEffectRootStr + "tailpipe_3");
						aAnchorNodes.AddString(mEffectRootStr + "tailpipe_4");
						aAnchorNodes.AddString(mEffectRootStrDeep + "wingL/effect 1/tailpipe_1");
						aAnchorNodes.AddString(mEffectRootStrDeep + "wingR/effect 2/tailpipe_2");
						aAnchorNodes.AddString(mEffectRootStrDeep + "wingLF/effect 3/tailpipe_3");
						aAnchorNodes.AddString(mEffectRootStrDeep + "wingRF/effect 4/tailpipe_4");
						aAnchorNodes.AddString(mEffectRootStrDeep + "wingL/Effect 1/tailpipe_5");
						aAnchorNodes.AddString(mEffectRootStrDeep + "wingR/Effect 2/tailpipe_6");
						aAnchorNodes.AddString(mEffectRootStrDeep + "wingLF/Effect 3/tailpipe_7");
						aAnchorNodes.AddString(mEffectRootStrDeep + "wingRF/Effect 4/tailpipe_8");
						aAnchorNodes.AddString(mEffectRootStrDeep + "WingL01/WingL02/wingLF/Effect 3/tailpipe_7");
						aAnchorNodes.AddString(mEffectRootStrDeep + "WingR01/WingR02/wingRF/Effect 4/tailpipe_8");
						aAnchorNodes.AddString(mEffectRootStrDeep + "WingL01/WingL02/wingL/Effect 1/tailpipe_5");
						aAnchorNodes.AddString(mEffectRootStrDeep + "WingR01/WingR02/wingR/Effect 2/tailpipe_6");
					}
					
					// Unlike its counterpart in ZO5 and ZO7, element 2 here adds no "Listeners"
					// array.
					CDTable aEffect2 = aEffects.AddTable();
					aEffect2.AddFloat("ID", 2);
					aEffect2.AddFloat("StartTime", 0);
					aEffect2.AddFloat("Duration", 1);
					aEffect2.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
					aEffect2.AddFloat("ActorID", 3);
					aEffect2.AddFloat("AnchorActorID", 1);
					aEffect2.AddString("AnchorNode", "Scene Root/ROOT/center");
					
					CDTable aEffect3 = aEffects.AddTable();
					aEffect3.AddFloat("ID", 3);
					aEffect3.AddFloat("StartTime", 0);
					aEffect3.AddFloat("Duration", 1);
					// Element 3 writes only the "RunTimeForce" key and no "Force" array, so this
					// definition holds no fixed force vector.
					aEffect3.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsForce));
					aEffect3.AddFloat("ActorID", 1);
					aEffect3.AddFloat("Coordinate", EnumToFloat(EffectCoordinateType.ECT_Relative));
					aEffect3.AddString("RunTimeForce", "RTTI_EEParamVector30");

					CDTable aEffect4 = aEffects.AddTable();
					aEffect4.AddFloat("ID", 4);
					aEffect4.AddFloat("StartTime", 0);
					aEffect4.AddFloat("Duration", 1);
					aEffect4.AddFloat("Type", EnumToFloat(EffectElementType.ET_CameraEffect));
					aEffect4.AddFloat("ActorID", 1);
					aEffect4.AddFloat("CameraEffectType", EnumToFloat(EffectCameraEffectType.ECET_SpeedUp));

					CDTable aEffect5 = aEffects.AddTable();
					aEffect5.AddFloat("ID", 5);
					aEffect5.AddFloat("StartTime", 0);
					aEffect5.AddFloat("Duration", 1);
					// Element 5 plays the "MiniN2o" sound. It points at actor 1 through
					// "TargetEffectActorID" rather than "ActorID".
					aEffect5.AddFloat("Type", EnumToFloat(EffectElementType.ET_PlaySound));
					aEffect5.AddFloat("TargetEffectActorID", 1);
					aEffect5.AddString("SoundName", "MiniN2o");

					CDTable aEffect6 = aEffects.AddTable();
					aEffect6.AddFloat("ID", 6);
					aEffect6.AddFloat("StartTime", 0);
					aEffect6.AddFloat("Duration", 1);
					// Element 6 is an ET_Condition with "Condition" set to 1 and ECT_HoldUpKey as
					// its parameter. It names no actor.
					aEffect6.AddFloat("Type", EnumToFloat(EffectElementType.ET_Condition));
					aEffect6.AddFloat("Condition", 1);
					aEffect6.AddFloat("ConditionParam", EnumToFloat(EffectConditionType.ECT_HoldUpKey));
					
					// Element 8 uses the same FeiTingSpeedup animation settings as element 8 in
					// ZO5 and ZO7.
					CDTable aEffect8 = aEffects.AddTable();
					aEffect8.AddFloat("ID", 8);
					aEffect8.AddFloat("StartTime", 0);
					aEffect8.AddFloat("Duration", 1);
					aEffect8.AddFloat("Type", EnumToFloat(EffectElementType.ET_SkeletonAnim));
					aEffect8.AddFloat("ActorID", 1);
					aEffect8.AddFloat("AnimID", EnumToFloat(ECraftAnim.FeiTingSpeedup));
					aEffect8.AddFloat("StopSmooth", 1);
					aEffect8.AddFloat("StopSmoothTime", 1);
				}
			}
		}
		
		//----------------------------------------------------------//
		//地形重力		
		//----------------------------------------------------------//
		protected virtual void CreateEffectZO9()
		{
			// Builds a lasting force on the player craft: one actor and one element, both with
			// Duration -1 where a duration is set.
			int aEffectId = ZO_START_ID + 9;
			CDTable aTable = AddTable("Effect_" + aEffectId);
			if (aTable != null)
			{
				aTable.AddFloat("ID", aEffectId);
				aTable.AddString("Name", "地形重力");
				aTable.AddFloat("Duration", -1);
				
				CDArray aActors = aTable.AddArray("Actors");
				if (aActors != null)
				{
					CDTable aActor1 = aActors.AddTable();
					aActor1.AddFloat("ID", 1);
					aActor1.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
					aActor1.AddString("RunTimeID", "RTTI_EATargetID0");
				}
				
				CDArray aEffects = aTable.AddArray("Effects");
				if (aEffects != null)
				{
					CDTable aEffect1 = aEffects.AddTable();
					// The element ID stored is 3, not 1, whatever the variable's name suggests.
					aEffect1.AddFloat("ID", 3);
					aEffect1.AddFloat("StartTime", 0);
					aEffect1.AddFloat("Duration", -1);
					aEffect1.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsForce));
					aEffect1.AddFloat("ActorID", 1);
					// Unlike ZO5, ZO7 and ZO8, this force uses ECT_Absoluted coordinates and
					// writes no "RunTimeForce" key. Only the fixed vector (0, -20, 0) is written,
					// and it is nonzero in its second component alone.
					aEffect1.AddFloat("Coordinate", EnumToFloat(EffectCoordinateType.ECT_Absoluted));
					CDArray aForce = aEffect1.AddArray("Force");
					if (aForce != null)
					{
						aForce.AddFloat(0);
						aForce.AddFloat(-20);
						aForce.AddFloat(0);
					}
				}
			}
		}
	}
