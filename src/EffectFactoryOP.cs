/*
 * Builds a set of effect definitions as nested data tables, one per CreateEffectOP method, each
 * keyed "Effect_" followed by OP_START_ID plus the method's number. Each method asks AddTable for
 * the top-level table and writes its ID, Name and Duration. It then fills an "Actors" array of
 * actor tables and an "Effects" array of timed element tables. Elements point back to actors
 * through ActorID, AnchorActorID and Listeners, so those numbers have to match an actor ID
 * declared in the same table. Enum values are stored as floats through EnumToFloat, and each write
 * is skipped when the table or array it targets comes back null; no method reads what another one
 * wrote.
 */
using UnityEngine;
using System;

public partial class EffectFactory
{
	/// <summary>
	/// Declares two actors. Actor 1 is a run-time object described only by the RunTimeType and
	/// RunTimeID strings, and actor 2 is a scene effect loaded from a path under mPropSourceStr.
	/// The single Attach element joins them for one second, which matches the table Duration of 1.
	/// </summary>
	protected virtual void CreateEffectOP12()
	{
		// The numeric ID is the factory base plus 12. The same value goes into both the key text
		// and the ID field, so the two stay in step if OP_START_ID changes.
		int lCurOP = OP_START_ID + 12;
		CDTable lData = AddTable("Effect_" + lCurOP);
		// A null table means nothing is registered for this ID, and the method returns without
		// writing anything.
		if(lData != null)
		{
			// The ID field repeats lCurOP, so the ID can be read from the table itself as well as
			// from its key.
			lData.AddFloat("ID", lCurOP);
			lData.AddString("Name", "盾牌特效抗击");
			// This is the table-level length; each element below carries its own Duration.
			lData.AddFloat("Duration", 1);

			// 演员.
			CDArray lActor = lData.AddArray("Actors");
			// If the Actors array can't be added, no actors are written, but the Effects array is
			// still created below.
			if(lActor != null)
			{
				CDTable lActorTable = lActor.AddTable();
				lActorTable.AddFloat("ID", 1);
				lActorTable.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_RunTimeObject));
				lActorTable.AddString("RunTimeType", "RTTI_EATargetType0");
				lActorTable.AddString("RunTimeID", "RTTI_EATargetID0");

				CDTable lActorTable1 = lActor.AddTable();
				lActorTable1.AddFloat("ID", 2);
				lActorTable1.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
				lActorTable1.AddString("Source", mPropSourceStr + "DunPaiFangYu/DunPaiFangYu");
				// Hiden and Frozen are flags stored as 0 or 1. Both are 0 here, while OP14, OP20
				// and OP24 set Hiden to 1 on one of their actors.
				lActorTable1.AddFloat("Hiden", 0);
				lActorTable1.AddFloat("Frozen", 0);
			}

			// 特效.
			CDArray lEffects = lData.AddArray("Effects");
			// A null Effects array skips all elements but keeps the actors already written.
			if(lEffects != null)
			{
				CDTable lEffElement = lEffects.AddTable();
				lEffElement.AddFloat("ID", 1);
				lEffElement.AddFloat("StartTime", 0);
				lEffElement.AddFloat("Duration", 1);
				lEffElement.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
				// ActorID 2 and AnchorActorID 1 refer to the two actors added above, so
				// renumbering an actor means changing these values too.
				lEffElement.AddFloat("ActorID", 2);
				lEffElement.AddFloat("AnchorActorID", 1);
				// Unlike the RunTime strings on actor 1, this is a literal node path inside the
				// anchor actor.
				lEffElement.AddString("AnchorNode", "Scene Root/ROOT/center");
				CDArray lListener = lEffElement.AddArray("Listeners");
				// Listeners holds actor IDs as floats; here it lists actor 1, the anchor.
				if(lListener != null) lListener.AddFloat(1);
			}
		}
	}

	/// <summary>
	/// Uses a single actor, the player craft chosen by RunTimeID, and aims all four elements at it.
	/// Elements 1, 2 and 4 span time 0 to 1, and element 3 starts at 1 with zero length. Every
	/// element therefore ends by one second, while the table Duration is 2.
	/// </summary>
	protected virtual void CreateEffectOP13()
	{
		int lCurOP = OP_START_ID + 13;
		CDTable lData = AddTable("Effect_" + lCurOP);
		if(lData != null)
		{
			lData.AddFloat("ID", lCurOP);
			lData.AddString("Name", "复位过程");
			lData.AddFloat("Duration", 2);

			// 演员.
			CDArray lActor = lData.AddArray("Actors");
			if(lActor != null)
			{
				CDTable lActorTable = lActor.AddTable();
				lActorTable.AddFloat("ID", 1);
				lActorTable.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				lActorTable.AddString("RunTimeID", "RTTI_EATargetID0");
			}

			// 特效.
			CDArray lEffects = lData.AddArray("Effects");
			if(lEffects != null)
			{
				CDTable lEffElement = lEffects.AddTable();
				lEffElement.AddFloat("ID", 1);
				lEffElement.AddFloat("StartTime", 0);
				lEffElement.AddFloat("Duration", 1);
				lEffElement.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsFreeze));
				lEffElement.AddFloat("ActorID", 1);
				// FreezeType 0 here and 1 in element 4 give two freeze elements over the same 0 to
				// 1 window that differ only in this value.
				lEffElement.AddFloat("FreezeType", 0);

				CDTable lEffElement1 = lEffects.AddTable();
				lEffElement1.AddFloat("ID", 2);
				lEffElement1.AddFloat("StartTime", 0);
				lEffElement1.AddFloat("Duration", 1);
				lEffElement1.AddFloat("Type", EnumToFloat(EffectElementType.ET_Flash));
				lEffElement1.AddFloat("ActorID", 1);

				CDTable lEffElement2 = lEffects.AddTable();
				lEffElement2.AddFloat("ID", 3);
				// StartTime 1 with Duration 0 places this Reset at the point where the other three
				// elements end.
				lEffElement2.AddFloat("StartTime", 1);
				lEffElement2.AddFloat("Duration", 0);
				lEffElement2.AddFloat("Type", EnumToFloat(EffectElementType.ET_Reset));
				lEffElement2.AddFloat("ActorID", 1);

				// Added last, so it is fourth in the Effects array even though its window overlaps
				// elements 1 and 2.
				CDTable lEffElement3 = lEffects.AddTable();
				lEffElement3.AddFloat("ID", 4);
				lEffElement3.AddFloat("StartTime", 0);
				lEffElement3.AddFloat("Duration", 1);
				lEffElement3.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsFreeze));
				lEffElement3.AddFloat("ActorID", 1);
				lEffElement3.AddFloat("FreezeType", 1);
			}
		}
	}

	/// <summary>
	/// Pairs the player craft with a hidden screen billboard, then drives the billboard with two
	/// elements over the same one-second window.
	/// </summary>
	protected virtual void CreateEffectOP14()
	{
		int lCurOP = OP_START_ID + 14;
		CDTable lData = AddTable("Effect_" + lCurOP);
		if(lData != null)
		{
			lData.AddFloat("ID", lCurOP);
			lData.AddString("Name", "使用道具提示");
			lData.AddFloat("Duration", 1);
			
			// 演员.
			CDArray lActor = lData.AddArray("Actors");
			if(lActor != null)
			{
				CDTable lActorTable = lActor.AddTable();
				lActorTable.AddFloat("ID", 1);
				lActorTable.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				lActorTable.AddString("RunTimeID", "RTTI_EATargetID0");
				
				CDTable lActorTable1 = lActor.AddTable();
				lActorTable1.AddFloat("ID", 2);
				lActorTable1.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_ScreenBillBoard));
				lActorTable1.AddString("Source", mPropSourceStr + "DaoJuShiYong/DaoJuShiYong");
				lActorTable1.AddFloat("Hiden", 1);
				lActorTable1.AddFloat("Frozen", 0);
			}
			
			// 特效.
			CDArray lEffects = lData.AddArray("Effects");
			if(lEffects != null)
			{
				CDTable lEffElement = lEffects.AddTable();
				lEffElement.AddFloat("ID", 1);
				lEffElement.AddFloat("StartTime", 0);
				lEffElement.AddFloat("Duration", 1);
				lEffElement.AddFloat("Type", EnumToFloat(EffectElementType.ET_ChangeTexture));
				lEffElement.AddFloat("ActorID", 2);
				// The node and texture are given as RunTimeNode and RunTimeTexture names rather
				// than as a literal path, unlike the AnchorNode path used in OP12.
				lEffElement.AddString("RunTimeNode", "RTTI_Node0");
				lEffElement.AddString("RunTimeTexture", "RTTI_Texture0");

				CDTable lEffElement1 = lEffects.AddTable();
				// The element IDs in this array are 1 and 5, which are not consecutive; OP24
				// likewise skips 5 and 7.
				lEffElement1.AddFloat("ID", 5);
				lEffElement1.AddFloat("StartTime", 0);
				lEffElement1.AddFloat("Duration", 1);
				lEffElement1.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
				lEffElement1.AddFloat("ActorID", 2);
				// No AnchorNode is written here, unlike OP12, so only the anchor actor is named.
				lEffElement1.AddFloat("AnchorActorID", 1);
				CDArray lListeners = lEffElement1.AddArray("Listeners");
				if(lListeners != null) lListeners.AddFloat(1);

			}
		}
	}

	/// <summary>
	/// One of five near-identical builders, OP15 to OP19. Each clones an effect onto the player
	/// craft, with a table Duration of 0.5 and a one-second element. OP15 differs from the others
	/// in its EffectScale of 3, a deeper TargetNodeName, an Exception value and an all-zero
	/// EffectMove.
	/// </summary>
	protected virtual void CreateEffectOP15()
	{
		int lCurOP = OP_START_ID + 15;
		CDTable lData = AddTable("Effect_" + lCurOP);
		if(lData != null)
		{
			lData.AddFloat("ID", lCurOP);
			lData.AddString("Name", "小喷提示(漂移)");
			lData.AddFloat("Duration", 0.5f);
			
			// 演员.
			CDArray lActor = lData.AddArray("Actors");
			if(lActor != null)
			{
				CDTable lActorTable = lActor.AddTable();
				lActorTable.AddFloat("ID", 1);
				lActorTable.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				lActorTable.AddString("RunTimeID", "RTTI_EATargetID0");
				
			}
			
			// 特效.
			CDArray lEffects = lData.AddArray("Effects");
			if(lEffects != null)
			{
				CDTable lEffElement = lEffects.AddTable();
				lEffElement.AddFloat("ID", 1);
				lEffElement.AddFloat("StartTime", 0);
				lEffElement.AddFloat("Duration", 1);
				lEffElement.AddFloat("Type", EnumToFloat(EffectElementType.ET_CloneEffect));
				lEffElement.AddFloat("ActorID", 1);
				lEffElement.AddFloat("EffectScale", 3);
				lEffElement.AddString("TargetNodeName", "Scene Root/ROOT/carbone/MODE");
				// Exception is written only in OP15; the other clone builders omit this key
				// entirely.
				lEffElement.AddString("Exception", "effect");
				CDArray lArray1 = lEffElement.AddArray("EffectMove");
				// EffectMove holds three floats written in order. A null array skips only these
				// three, and ExtraRotation is still written.
				if(lArray1 != null) { lArray1.AddFloat(0); lArray1.AddFloat(0); lArray1.AddFloat(0); }
				CDArray lArray3 = lEffElement.AddArray("ExtraRotation");
				// ExtraRotation holds four floats, 1, 0, 0 and 270, the same in all five clone
				// builders.
				if(lArray3 != null) { lArray3.AddFloat(1); lArray3.AddFloat(0); lArray3.AddFloat(0); lArray3.AddFloat(270); }
			}
		}
	}

	/// <summary>
	/// Uses EffectScale 2, TargetNodeName "Scene Root" and EffectMove 0, 0.5, 0, which are the same
	/// values as OP17 and OP18.
	/// </summary>
	protected virtual void CreateEffectOP16()
	{
		int lCurOP = OP_START_ID + 16;
		CDTable lData = AddTable("Effect_" + lCurOP);
		if(lData != null)
		{
			lData.AddFloat("ID", lCurOP);
			lData.AddString("Name", "小喷提示(异地落)");
			lData.AddFloat("Duration", 0.5f);
			
			// 演员.
			CDArray lActor = lData.AddArray("Actors");
			if(lActor != null)
			{
				CDTable lActorTable = lActor.AddTable();
				lActorTable.AddFloat("ID", 1);
				lActorTable.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				lActorTable.AddString("RunTimeID", "RTTI_EATargetID0");
				
			}
			
			// 特效.
			CDArray lEffects = lData.AddArray("Effects");
			if(lEffects != null)
			{
				CDTable lEffElement = lEffects.AddTable();
				lEffElement.AddFloat("ID", 1);
				lEffElement.AddFloat("StartTime", 0);
				lEffElement.AddFloat("Duration", 1);
				lEffElement.AddFloat("Type", EnumToFloat(EffectElementType.ET_CloneEffect));
				lEffElement.AddFloat("ActorID", 1);
				lEffElement.AddFloat("EffectScale", 2);
				lEffElement.AddString("TargetNodeName", "Scene Root");
				CDArray lArray1 = lEffElement.AddArray("EffectMove");
				if(lArray1 != null) { lArray1.AddFloat(0); lArray1.AddFloat(0.5f); lArray1.AddFloat(0); }
				CDArray lArray3 = lEffElement.AddArray("ExtraRotation");
				if(lArray3 != null) { lArray3.AddFloat(1); lArray3.AddFloat(0); lArray3.AddFloat(0); lArray3.AddFloat(270); }
			}
		}
	}

	/// <summary>
	/// Writes the same actor and element values as OP16; only the Name and the ID offset differ.
	/// </summary>
	protected virtual void CreateEffectOP17()
	{
		int lCurOP = OP_START_ID + 17;
		CDTable lData = AddTable("Effect_" + lCurOP);
		if(lData != null)
		{
			lData.AddFloat("ID", lCurOP);
			lData.AddString("Name", "小喷提示(障碍落)");
			lData.AddFloat("Duration", 0.5f);
			
			// 演员.
			CDArray lActor = lData.AddArray("Actors");
			if(lActor != null)
			{
				CDTable lActorTable = lActor.AddTable();
				lActorTable.AddFloat("ID", 1);
				lActorTable.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				lActorTable.AddString("RunTimeID", "RTTI_EATargetID0");
				
			}
			
			// 特效.
			CDArray lEffects = lData.AddArray("Effects");
			if(lEffects != null)
			{
				CDTable lEffElement = lEffects.AddTable();
				lEffElement.AddFloat("ID", 1);
				lEffElement.AddFloat("StartTime", 0);
				lEffElement.AddFloat("Duration", 1);
				lEffElement.AddFloat("Type", EnumToFloat(EffectElementType.ET_CloneEffect));
				lEffElement.AddFloat("ActorID", 1);
				lEffElement.AddFloat("EffectScale", 2);
				lEffElement.AddString("TargetNodeName", "Scene Root");
				CDArray lArray1 = lEffElement.AddArray("EffectMove");
				if(lArray1 != null) { lArray1.AddFloat(0); lArray1.AddFloat(0.5f); lArray1.AddFloat(0); }
				CDArray lArray3 = lEffElement.AddArray("ExtraRotation");
				if(lArray3 != null) { lArray3.AddFloat(1); lArray3.AddFloat(0); lArray3.AddFloat(0); lArray3.AddFloat(270); }
			}
		}
	}

	/// <summary>
	/// Also identical to OP16 apart from the Name and the ID offset.
	/// </summary>
	protected virtual void CreateEffectOP18()
	{
		int lCurOP = OP_START_ID + 18;
		CDTable lData = AddTable("Effect_" + lCurOP);
		if(lData != null)
		{
			lData.AddFloat("ID", lCurOP);
			lData.AddString("Name", "小喷提示(凹角)");
			lData.AddFloat("Duration", 0.5f);
			
			// 演员.
			CDArray lActor = lData.AddArray("Actors");
			if(lActor != null)
			{
				CDTable lActorTable = lActor.AddTable();
				lActorTable.AddFloat("ID", 1);
				lActorTable.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				lActorTable.AddString("RunTimeID", "RTTI_EATargetID0");

			}

			// 特效.
			CDArray lEffects = lData.AddArray("Effects");
			if(lEffects != null)
			{
				CDTable lEffElement = lEffects.AddTable();
				lEffElement.AddFloat("ID", 1);
				lEffElement.AddFloat("StartTime", 0);
				lEffElement.AddFloat("Duration", 1);
				lEffElement.AddFloat("Type", EnumToFloat(EffectElementType.ET_CloneEffect));
				lEffElement.AddFloat("ActorID", 1);
				lEffElement.AddFloat("EffectScale", 2);
				lEffElement.AddString("TargetNodeName", "Scene Root");
				CDArray lArray1 = lEffElement.AddArray("EffectMove");
				if(lArray1 != null) { lArray1.AddFloat(0); lArray1.AddFloat(0.5f); lArray1.AddFloat(0); }
				CDArray lArray3 = lEffElement.AddArray("ExtraRotation");
				if(lArray3 != null) { lArray3.AddFloat(1); lArray3.AddFloat(0); lArray3.AddFloat(0); lArray3.AddFloat(270); }
			}
		}
	}

	/// <summary>
	/// Matches OP16 except for the second EffectMove value, which is -0.7 instead of 0.5.
	/// </summary>
	protected virtual void CreateEffectOP19()
	{
		int lCurOP = OP_START_ID + 19;
		CDTable lData = AddTable("Effect_" + lCurOP);
		if(lData != null)
		{
			lData.AddFloat("ID", lCurOP);
			lData.AddString("Name", "小喷提示(凸角)");
			lData.AddFloat("Duration", 0.5f);
			
			// 演员.
			CDArray lActor = lData.AddArray("Actors");
			if(lActor != null)
			{
				CDTable lActorTable = lActor.AddTable();
				lActorTable.AddFloat("ID", 1);
				lActorTable.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				lActorTable.AddString("RunTimeID", "RTTI_EATargetID0");

			}

			// 特效.
			CDArray lEffects = lData.AddArray("Effects");
			if(lEffects != null)
			{
				CDTable lEffElement = lEffects.AddTable();
				lEffElement.AddFloat("ID", 1);
				lEffElement.AddFloat("StartTime", 0);
				lEffElement.AddFloat("Duration", 1);
				lEffElement.AddFloat("Type", EnumToFloat(EffectElementType.ET_CloneEffect));
				lEffElement.AddFloat("ActorID", 1);
				lEffElement.AddFloat("EffectScale", 2);
				lEffElement.AddString("TargetNodeName", "Scene Root");
				CDArray lArray1 = lEffElement.AddArray("EffectMove");
				if(lArray1 != null) { lArray1.AddFloat(0); lArray1.AddFloat(-0.7f); lArray1.AddFloat(0); }
				CDArray lArray3 = lEffElement.AddArray("ExtraRotation");
				if(lArray3 != null) { lArray3.AddFloat(1); lArray3.AddFloat(0); lArray3.AddFloat(0); lArray3.AddFloat(270); }
			}
		}
	}

	/// <summary>
	/// The roles of the two actors are swapped compared with OP12. Actor 1 is a billboard loaded
	/// from mCraftSourceStr and actor 2 is the player craft, so AnchorActorID and Listeners both
	/// point at 2. The table lasts 6 seconds while its only element lasts 1.
	/// </summary>
	protected virtual void CreateEffectOP20()
	{
		int lCurOP = OP_START_ID + 20;
		CDTable lData = AddTable("Effect_" + lCurOP);
		if(lData != null)
		{
			lData.AddFloat("ID", lCurOP);
			lData.AddString("Name", "胜利礼花");
			lData.AddFloat("Duration", 6);

			// 演员.
			CDArray lActor = lData.AddArray("Actors");
			if(lActor != null)
			{
				CDTable lActorTable = lActor.AddTable();
				lActorTable.AddFloat("ID", 1);
				lActorTable.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_ScreenBillBoard));
				lActorTable.AddString("Source", mCraftSourceStr + "ShengLiLiHua/ShengLiLiHua");
				lActorTable.AddFloat("Hiden", 1);
				// Frozen is 1 here, whereas the scene effect in OP12 used 0.
				lActorTable.AddFloat("Frozen", 1);

				CDTable lActorTable1 = lActor.AddTable();
				lActorTable1.AddFloat("ID", 2);
				lActorTable1.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				lActorTable1.AddString("RunTimeID", "RTTI_EATargetID0");
			}

			// 特效.
			CDArray lEffects = lData.AddArray("Effects");
			if(lEffects != null)
			{
				CDTable lEffElement = lEffects.AddTable();
				lEffElement.AddFloat("ID", 1);
				lEffElement.AddFloat("StartTime", 0);
				lEffElement.AddFloat("Duration", 1);
				lEffElement.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
				lEffElement.AddFloat("ActorID", 1);
				lEffElement.AddFloat("AnchorActorID", 2);
				CDArray lListener = lEffElement.AddArray("Listeners");
				if(lListener != null) lListener.AddFloat(2);
			}
		}
	}

	/// <summary>
	/// Uses a single screen billboard from mRaceSourceStr. Its Attach element writes no
	/// AnchorActorID, AnchorNode or Listeners, so it names only ActorID 1.
	/// </summary>
	protected virtual void CreateEffectOP21()
	{
		int lCurOP = OP_START_ID + 21;
		CDTable lData = AddTable("Effect_" + lCurOP);
		if(lData != null)
		{
			lData.AddFloat("ID", lCurOP);
			lData.AddString("Name", "复位指引");
			lData.AddFloat("Duration", 3);
			
			// 演员.
			CDArray lActor = lData.AddArray("Actors");
			if(lActor != null)
			{
				CDTable lActorTable = lActor.AddTable();
				lActorTable.AddFloat("ID", 1);
				lActorTable.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_ScreenBillBoard));
				lActorTable.AddString("Source", mRaceSourceStr + "FuWeiZhiYin/FuWeiZhiYin");
				
			}
			
			// 特效.
			CDArray lEffects = lData.AddArray("Effects");
			if(lEffects != null)
			{
				CDTable lEffElement = lEffects.AddTable();
				lEffElement.AddFloat("ID", 1);
				lEffElement.AddFloat("StartTime", 0);
				lEffElement.AddFloat("Duration", 1);
				lEffElement.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
				lEffElement.AddFloat("ActorID", 1);
			}
		}
	}

	/// <summary>
	/// Plays the "JingTouLuoDi" animation on a camera asset under mPropSourceStr for actor 1. The
	/// table Duration is 0.6 while the element Duration is 1.
	/// </summary>
	protected virtual void CreateEffectOP22()
	{
		int lCurOP = OP_START_ID + 22;
		CDTable lData = AddTable("Effect_" + lCurOP);
		if(lData != null)
		{
			lData.AddFloat("ID", lCurOP);
			lData.AddString("Name", "镜头落地");
			lData.AddFloat("Duration", 0.6f);
			
			// 演员.
			CDArray lActor = lData.AddArray("Actors");
			if(lActor != null)
			{
				CDTable lActorTable = lActor.AddTable();
				lActorTable.AddFloat("ID", 1);
				lActorTable.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				lActorTable.AddString("RunTimeID", "RTTI_EATargetID0");
				
			}
			
			// 特效.
			CDArray lEffects = lData.AddArray("Effects");
			if(lEffects != null)
			{
				CDTable lEffElement = lEffects.AddTable();
				lEffElement.AddFloat("ID", 1);
				lEffElement.AddFloat("StartTime", 0);
				lEffElement.AddFloat("Duration", 1);
				lEffElement.AddFloat("Type", EnumToFloat(EffectElementType.ET_CameraAnimation));
				lEffElement.AddFloat("ActorID", 1);
				lEffElement.AddString("Camera", mPropSourceStr + "JingTou/JingTou");
				lEffElement.AddString("Animation", "JingTouLuoDi");
			}
		}
	}

	/// <summary>
	/// The largest builder, with three actors and five elements. The table and every element use
	/// Duration -1, a value that appears nowhere else in this file. Actor 1 is the player craft,
	/// and actors 2 and 3 are scene effects with PrePlay set. The elements attach the two effects,
	/// apply a force and a camera effect to the craft, add a condition tied to ECT_HoldUpKey, and
	/// play a skeleton animation.
	/// </summary>
	protected virtual void CreateEffectOP24()
	{
		int lCurOP = OP_START_ID + 24;
		CDTable lData = AddTable("Effect_" + lCurOP);
		if(lData != null)
		{
			lData.AddFloat("ID", lCurOP);
			lData.AddString("Name", "冲刺氮气加速");
			lData.AddFloat("Duration", -1);

			// 演员.
			CDArray lActor = lData.AddArray("Actors");
			if(lActor != null)
			{
				CDTable lActorTable = lActor.AddTable();
				lActorTable.AddFloat("ID", 1);
				lActorTable.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				lActorTable.AddString("RunTimeID", "RTTI_EATargetID0");
				
				CDTable lActorTable1 = lActor.AddTable();
				lActorTable1.AddFloat("ID", 2);
				lActorTable1.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
				lActorTable1.AddString("Source", mPropSourceStr + "DanQiPenSheRed/DanQiPenSheRed");
				// PrePlay appears only in this builder, on both scene-effect actors; actor 3 sets
				// neither Hiden nor Frozen.
				lActorTable1.AddFloat("PrePlay", 1);
				lActorTable1.AddFloat("Hiden", 1);
				lActorTable1.AddFloat("Frozen", 1);
				
				CDTable lActorTable2 = lActor.AddTable();
				lActorTable2.AddFloat("ID", 3);
				lActorTable2.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
				lActorTable2.AddString("Source", mPropSourceStr + "DanQiZhuangFeng/DanQiZhuangFeng");
				lActorTable2.AddFloat("PrePlay", 1);
			}

			// 特效.
			CDArray lEffects = lData.AddArray("Effects");
			if(lEffects != null)
			{
				CDTable lEffElement = lEffects.AddTable();
				lEffElement.AddFloat("ID", 1);
				lEffElement.AddFloat("StartTime", 0);
				lEffElement.AddFloat("Duration", -1);
				// AttachMultiClone gets an AnchorNodes list instead of the single AnchorNode
				// string that the Attach elements use.
				lEffElement.AddFloat("Type", EnumToFloat(EffectElementType.ET_AttachMultiClone));
				lEffElement.AddFloat("ActorID", 2);
				lEffElement.AddFloat("AnchorActorID", 1);
				CDArray lAnchorNodes = lEffElement.AddArray("AnchorNodes");
				if(lAnchorNodes != null) 
				{ 
					// The list holds sixteen paths: four directly under mEffectRootStr, and twelve
					// under mEffectRootStrDeep in three groups of four.
					lAnchorNodes.AddString(mEffectRootStr + "tailpipe_1"); 
					lAnchorNodes.AddString(mEffectRootStr + "tailpipe_2");
					lAnchorNodes.AddString(mEffectRootStr + "tailpipe_3");
					lAnchorNodes.AddString(mEffectRootStr + "tailpipe_4");

					lAnchorNodes.AddString(mEffectRootStrDeep + "wingL/effect 1/tailpipe_1"); 
					lAnchorNodes.AddString(mEffectRootStrDeep + "wingR/effect 2/tailpipe_2"); 
					lAnchorNodes.AddString(mEffectRootStrDeep + "wingLF/effect 3/tailpipe_3"); 
					lAnchorNodes.AddString(mEffectRootStrDeep + "wingRF/effect 4/tailpipe_4");

					// This group repeats the wing folders from the group above but writes the
					// effect folder with a capital E and uses tailpipe_5 to tailpipe_8, so both
					// spellings end up in the list.
					lAnchorNodes.AddString(mEffectRootStrDeep + "wingL/Effect 1/tailpipe_5"); 
					lAnchorNodes.AddString(mEffectRootStrDeep + "wingR/Effect 2/tailpipe_6"); 
					lAnchorNodes.AddString(mEffectRootStrDeep + "wingLF/Effect 3/tailpipe_7"); 
					lAnchorNodes.AddString(mEffectRootStrDeep + "wingRF/Effect 4/tailpipe_8");

					// The deepest group lists the same tailpipe_5 to tailpipe_8 names under
					// WingL01/WingL02 and WingR01/WingR02, in the order 7, 8, 5, 6.
					lAnchorNodes.AddString(mEffectRootStrDeep + "WingL01/WingL02/wingLF/Effect 3/tailpipe_7"); 
					lAnchorNodes.AddString(mEffectRootStrDeep + "WingR01/WingR02/wingRF/Effect 4/tailpipe_8"); 
					lAnchorNodes.AddString(mEffectRootStrDeep + "WingL01/WingL02/wingL/Effect 1/tailpipe_5"); 
					lAnchorNodes.AddString(mEffectRootStrDeep + "WingR01/WingR02/wingR/Effect 2/tailpipe_6"); 
				}

				CDTable lEffElement1 = lEffects.AddTable();
				lEffElement1.AddFloat("ID", 2);
				lEffElement1.AddFloat("StartTime", 0);
				lEffElement1.AddFloat("Duration", -1);
				lEffElement1.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
				lEffElement1.AddFloat("ActorID", 3);
				lEffElement1.AddFloat("AnchorActorID", 1);
				// Actor 3 goes on the same center node path that OP12 uses, with the craft, actor
				// 1, as its listener.
				lEffElement1.AddString("AnchorNode", "Scene Root/ROOT/center");
				CDArray lArray1 = lEffElement1.AddArray("Listeners");
				if(lArray1 != null) { lArray1.AddFloat(1); }

				CDTable lEffElement2 = lEffects.AddTable();
				lEffElement2.AddFloat("ID", 3);
				lEffElement2.AddFloat("StartTime", 0);
				lEffElement2.AddFloat("Duration", -1);
				lEffElement2.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsForce));
				lEffElement2.AddFloat("ActorID", 1);
				// The Force values are paired with the Relative coordinate type; the three values
				// are 0, 0 and 10, in that order.
				lEffElement2.AddFloat("Coordinate", EnumToFloat(EffectCoordinateType.ECT_Relative));
				CDArray lArray2 = lEffElement2.AddArray("Force");
				if(lArray2 != null) { lArray2.AddFloat(0); lArray2.AddFloat(0); lArray2.AddFloat(10); }

				CDTable lEffElement3 = lEffects.AddTable();
				lEffElement3.AddFloat("ID", 4);
				lEffElement3.AddFloat("StartTime", 0);
				lEffElement3.AddFloat("Duration", -1);
				lEffElement3.AddFloat("Type", EnumToFloat(EffectElementType.ET_CameraEffect));
				lEffElement3.AddFloat("ActorID", 1);
				lEffElement3.AddFloat("CameraEffectType", EnumToFloat(EffectCameraEffectType.ECET_SpeedUp));

				// The variable names don't follow the IDs: lEffElement5 has ID 6 and is appended
				// before lEffElement4, which has ID 8. Array order follows the order of the code,
				// not the variable suffix.
				CDTable lEffElement5 = lEffects.AddTable();
				lEffElement5.AddFloat("ID", 6);
				lEffElement5.AddFloat("StartTime", 0);
				lEffElement5.AddFloat("Duration", -1);
				// The condition element has no ActorID. Condition is 1, and ConditionParam holds
				// the HoldUpKey enum as a float.
				lEffElement5.AddFloat("Type", EnumToFloat(EffectElementType.ET_Condition));
				lEffElement5.AddFloat("Condition", 1);
				lEffElement5.AddFloat("ConditionParam", EnumToFloat(EffectConditionType.ECT_HoldUpKey));

				CDTable lEffElement4 = lEffects.AddTable();
				lEffElement4.AddFloat("ID", 8);
				lEffElement4.AddFloat("StartTime", 0);
				lEffElement4.AddFloat("Duration", -1);
				lEffElement4.AddFloat("Type", EnumToFloat(EffectElementType.ET_SkeletonAnim));
				lEffElement4.AddFloat("ActorID", 1);
				lEffElement4.AddFloat("AnimID", EnumToFloat(ECraftAnim.FeiTingSpeedup));
				// StopSmooth and StopSmoothTime are written only on this animation element, both
				// set to 1.
				lEffElement4.AddFloat("StopSmooth", 1);
				lEffElement4.AddFloat("StopSmoothTime", 1);
			}
			}
	}
}
