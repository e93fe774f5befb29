/*
 * Builds seven prop effect definitions as nested tables, numbered 8 through 14 past PROP_START_ID.
 * Each method follows the same path: it creates the top-level table and stops if that comes back
 * null. It then writes the ID, name and total duration, and fills an Actors array and an Effects
 * array. Elements point at actors through ActorID and AnchorActorID, whose values match the ID
 * field of an actor table written earlier in the same method, so actor IDs and element references
 * must change together. Every numeric field is written with AddFloat, so enum values pass through
 * EnumToFloat first.
 */
using System;
using Boo.Lang.Runtime;

public partial class EffectFactory
{
	/// <summary>
	/// A single player craft actor spawns one scene object from the prop effector templates. Being
	/// protected virtual, the definition can be replaced by a derived class.
	/// </summary>
	protected virtual void CreateEffectProp8()
	{
		// Holds PROP_START_ID + 8 and is used both as the ID field and in the table key; with a
		// PROP_START_ID of 1000, for example, the key is "Effect_1008".
		int time = PROP_START_ID + 8;
		
		CDTable effect = AddTable("Effect_" + time);
		
		// A null table ends the method before anything is written into it, while the later null
		// checks on Actors and Effects skip only their own array and let the method go on.
		if (RuntimeServices.EqualityOperator( effect, null ))
		{
			return;
		}
		
		effect.AddFloat("ID", time);									
		effect.AddString("Name", "释放云朵");					
		effect.AddFloat("Duration", 3.0f);
		
		// Actor ID 1 is the only actor, so every actor reference in the element below uses 1.
		CDArray actors = effect.AddArray("Actors");
		
		if (!RuntimeServices.EqualityOperator( actors, null ))
		{
			CDTable actor = actors.AddTable();		
			actor.AddFloat("ID", 1);
			actor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
			actor.AddString("RunTimeID", "RTTI_EAExecutorID0");
		}
		
		CDArray effects = effect.AddArray("Effects");
		
		if (!RuntimeServices.EqualityOperator( effects, null ))
		{		
			CDTable iArtillery = effects.AddTable();	
			iArtillery.AddFloat("ID", 1);
			iArtillery.AddFloat("StartTime", 0);
			iArtillery.AddFloat("Duration", 1.0f);
			// Spawns the template at the prop effector base plus 4; Prop10 uses base plus 3 with
			// the same element type.
			iArtillery.AddFloat("Type", EnumToFloat(EffectElementType.ET_CreateSceneObject)); 
			iArtillery.AddFloat("ActorID", 1);//玩家自己
			iArtillery.AddFloat("SceneObjectTemplatID",SceneObjectFactory.PROPEFFECTOR_START_ID + 4);			
			// EOT_None comes with no OffsetDistance, unlike Prop10, which pairs EOT_Distance with
			// a distance of 120.
			iArtillery.AddFloat("OffsetType", EnumToFloat(EffectOffsetType.EOT_None));
			iArtillery.AddFloat("IgnoreActorId", 1);
			iArtillery.AddFloat("AnchorActorId", 1);
		}
	}
	
	/// <summary>
	/// Three actors: the player craft, an object resolved at runtime, and a scene effect loaded
	/// from a path under mPropSourceStr. The elements attach the scene effect to the runtime
	/// object, freeze that object and change one of its properties.
	/// </summary>
	protected virtual void CreateEffectProp9()
	{		
		int time = PROP_START_ID + 9;
		
		CDTable effect = AddTable("Effect_" + time);
		
		if (RuntimeServices.EqualityOperator( effect, null ))
		{
			return;
		}
		
		effect.AddFloat("ID", time);									
		effect.AddString("Name", "淘气精灵");					
		effect.AddFloat("Duration", 4.0f);
		
		CDArray actors = effect.AddArray("Actors");
		
		if (!RuntimeServices.EqualityOperator( actors, null ))
		{
			CDTable actor = actors.AddTable();		
			actor.AddFloat("ID", 1);
			actor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
			actor.AddString("RunTimeID", "RTTI_EAExecutorID0");
			
			// Actor 2 has no fixed source and is found at runtime from its type and ID strings;
			// all three elements below use it as their target.
			CDTable actor_target = actors.AddTable();		
			actor_target.AddFloat("ID", 2);
			actor_target.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_RunTimeObject));
			actor_target.AddString("RunTimeType", "RTTI_EATargetType0");
			actor_target.AddString("RunTimeID", "RTTI_EATargetID0");			
			
			CDTable actor_source = actors.AddTable();		
			actor_source.AddFloat("ID", 3);
			actor_source.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
			// The source path is mPropSourceStr followed by a folder and an asset name, a pattern
			// the later scene effect actors share.
			actor_source.AddString("Source", mPropSourceStr + "TaoQiJingLing/TaoQiJingLing");
		}
		
		CDArray effects = effect.AddArray("Effects");
		
		if (!RuntimeServices.EqualityOperator( effects, null ))
		{				
			// Attaches actor 3 to actor 2 at the named node; AttachByOffsetZero is written as 0.
			CDTable attach = effects.AddTable();	
			attach.AddFloat("ID", 1);
			attach.AddFloat("StartTime", 0);
			attach.AddFloat("Duration", 1.0f);
			attach.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach)); 
			attach.AddFloat("ActorID", 3);//特效Actor
			attach.AddFloat("AnchorActorID", 2);//目标
			attach.AddFloat("AttachByOffsetZero", 0);
			attach.AddString("AnchorNode", "Scene Root/ROOT/center");
			// Listeners holds the single value 2, the same number as the ID given to the freeze
			// element written next.
			CDArray lsn2 = attach.AddArray("Listeners");
			if(!RuntimeServices.EqualityOperator( lsn2, null ))
				lsn2.AddFloat(2.0f);
			
			// FreezeType 2 and IsKeyEffect 1 are stored as plain floats, and IsKeyEffect is set on
			// this element only.
			CDTable freeze = effects.AddTable();	
			freeze.AddFloat("ID", 2);
			freeze.AddFloat("StartTime", 0);
			freeze.AddFloat("Duration", 1.0f);
			freeze.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsFreeze)); 
			freeze.AddFloat("ActorID", 2);//目标
			freeze.AddFloat("FreezeType", 2.0f);
			freeze.AddFloat("IsKeyEffect", 1.0f);
			
			// ID 100 is a label, not a position, so element IDs within one effect need not be
			// consecutive.
			CDTable prop = effects.AddTable();	
			prop.AddFloat("ID", 100);
			// Starting at 0.01 and lasting 0.99, this element ends at 1.0, when the other two
			// elements end, but starts just after them.
			prop.AddFloat("StartTime", 0.01f);
			prop.AddFloat("Duration", 0.99f);
			prop.AddFloat("Type", EnumToFloat(EffectElementType.ET_Property));
			prop.AddFloat("ActorID", 2);//目标
			prop.AddFloat("PropertyType", 2);
			prop.AddFloat("PropertyValue", 0);
			prop.AddFloat("PropertyValueExtra", 9);
			prop.AddFloat("PropExecutor", 1);
			// PropertyValue and PropertyValueExtra are fixed numbers, while RunTimePropertyValue1
			// names a parameter supplied at runtime.
			prop.AddString("RunTimePropertyValue1", "RTTI_EEParamInt1");
		}
	}
	
	/// <summary>
	/// Spawns prop effector template 3 from the player craft, placed with a distance offset of 120.
	/// </summary>
	protected virtual void CreateEffectProp10()
	{
		int time = PROP_START_ID + 10;
		
		CDTable effect = AddTable("Effect_" + time);
		
		if (RuntimeServices.EqualityOperator( effect, null ))
		{
			return;
		}
		
		effect.AddFloat("ID", time);									
		effect.AddString("Name", "释放龙卷风");					
		// The 1.3 total duration runs past the single element's 1.0 span.
		effect.AddFloat("Duration", 1.3f);
		
		CDArray actors = effect.AddArray("Actors");
		
		if (!RuntimeServices.EqualityOperator( actors, null ))
		{
			CDTable actor = actors.AddTable();		
			actor.AddFloat("ID", 1);
			actor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
			actor.AddString("RunTimeID", "RTTI_EAExecutorID0");
		}
		
		CDArray effects = effect.AddArray("Effects");
		if (!RuntimeServices.EqualityOperator( effects, null ))
		{
			CDTable tritex = effects.AddTable();
			tritex.AddFloat("ID", 1);
			tritex.AddFloat("StartTime", 0.0f);
			tritex.AddFloat("Duration", 1.0f);
			tritex.AddFloat("Type", EnumToFloat(EffectElementType.ET_CreateSceneObject));
			tritex.AddFloat("ActorID", 1);
			tritex.AddFloat("SceneObjectTemplatID", SceneObjectFactory.PROPEFFECTOR_START_ID + 3);
			tritex.AddFloat("OffsetType", EnumToFloat(EffectOffsetType.EOT_Distance));
			tritex.AddFloat("OffsetDistance", 120.0f);
		}
	}
	
	/// <summary>
	/// Applies one property change of PropertyType 7 to the player craft, with its value taken from
	/// the runtime parameter RTTI_EEParamInt1. Prop13 has the same shape with PropertyType 8 and a
	/// 3.0 total duration.
	/// </summary>
	protected virtual void CreateEffectProp11()
	{
		int time = PROP_START_ID + 11;
		
		CDTable effect = AddTable("Effect_" + time);
		
		if (RuntimeServices.EqualityOperator( effect, null ))
		{
			return;
		}
		
		effect.AddFloat("ID", time);									
		effect.AddString("Name", "组队盾牌");					
		effect.AddFloat("Duration", 1.0f);
		
		CDArray actors = effect.AddArray("Actors");
		
		if (!RuntimeServices.EqualityOperator( actors, null ))
		{
			CDTable actor = actors.AddTable();		
			actor.AddFloat("ID", 1);
			actor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
			actor.AddString("RunTimeID", "RTTI_EAExecutorID0");
		}
		
		CDArray effects = effect.AddArray("Effects");
		
		if (!RuntimeServices.EqualityOperator( effects, null ))
		{	
			CDTable chp = effects.AddTable();	
			chp.AddFloat("ID", 1);
			chp.AddFloat("StartTime", 0);
			chp.AddFloat("Duration", 1.0f);
			chp.AddFloat("Type", EnumToFloat(EffectElementType.ET_Property)); 
			chp.AddFloat("ActorID", 1);//玩家自己
			chp.AddFloat("PropertyType", 7); 
			chp.AddString("RunTimePropertyValue1", "RTTI_EEParamInt1");
		}
	}
	
	/// <summary>
	/// The largest definition here, with three actors and seven elements: a clone attach over many
	/// anchor nodes, an attach of the actor 3 effect, a physics force, a camera effect, a held-key
	/// condition, a skeleton animation and an attach with a runtime source. Prop14 repeats it with
	/// another actor 2 source and a runtime force.
	/// </summary>
	protected virtual void CreateEffectProp12()
	{
		int time = PROP_START_ID + 12;
		
		CDTable effect = AddTable("Effect_" + time);
		
		if (RuntimeServices.EqualityOperator( effect, null ))
		{
			return;
		}
		
		effect.AddFloat("ID", time);									
		effect.AddString("Name", "组队氮气");					
		effect.AddFloat("Duration", 3.5f);
		
		CDArray actors = effect.AddArray("Actors");
		
		if (!RuntimeServices.EqualityOperator( actors, null ))
		{
			CDTable actor = actors.AddTable();		
			actor.AddFloat("ID", 1);
			actor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
			// Actor 1 here uses RunTimeID "RTTI_EATargetID0", where Prop8 to Prop11 and Prop13 use
			// "RTTI_EAExecutorID0"; Prop14 matches this method.
			actor.AddString("RunTimeID", "RTTI_EATargetID0");
			
			CDTable actor_source = actors.AddTable();		
			actor_source.AddFloat("ID", 2);
			actor_source.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
			actor_source.AddString("Source", mPropSourceStr + "DanQiPenShe/DanQiPenShe");
			// PrePlay, Hiden and Frozen are each set to 1 on actor 2, while actor 3 sets only
			// PrePlay.
			actor_source.AddFloat("PrePlay",1);
			actor_source.AddFloat("Hiden",1);
			actor_source.AddFloat("Frozen",1);
			
			CDTable flash = actors.AddTable();		
			flash.AddFloat("ID", 3);
			flash.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
			flash.AddString("Source", mPropSourceStr + "DanQiZhuangFeng/DanQiZhuangFeng");
			flash.AddFloat("PrePlay",1);
		}
		
		CDArray effects = effect.AddArray("Effects");
		
		if (!RuntimeServices.EqualityOperator( effects, null ))
		{				
			CDTable weapon = effects.AddTable();	
			weapon.AddFloat("ID", 1);
			weapon.AddFloat("StartTime", 0.0f);
			weapon.AddFloat("Duration", 1.0f);	
			// ET_AttachMultiClone takes an AnchorNodes array, where the ET_Attach elements take a
			// single AnchorNode string.
			weapon.AddFloat("Type", EnumToFloat(EffectElementType.ET_AttachMultiClone));
			weapon.AddFloat("ActorID", 2);//发射的武器
			weapon.AddFloat("AnchorActorID", 1);
			// Sixteen node paths: four directly under mEffectRootStr and twelve under
			// mEffectRootStrDeep. Several differ only in letter case, as in "effect 1" and "Effect
			// 1", or in the extra WingL01/WingL02 levels, so each string must stay exactly as
			// written.
			CDArray weapon2AncNodes = weapon.AddArray("AnchorNodes");
			if(!RuntimeServices.EqualityOperator( weapon2AncNodes, null ))
			{
				weapon2AncNodes.AddString(mEffectRootStr + "tailpipe_1");
				weapon2AncNodes.AddString(mEffectRootStr + "tailpipe_2");
				weapon2AncNodes.AddString(mEffectRootStr + "tailpipe_3");
				weapon2AncNodes.AddString(mEffectRootStr + "tailpipe_4");
				weapon2AncNodes.AddString(mEffectRootStrDeep + "wingL/effect 1/tailpipe_1");
				weapon2AncNodes.AddString(mEffectRootStrDeep + "wingR/effect 2/tailpipe_2");
				weapon2AncNodes.AddString(mEffectRootStrDeep + "wingLF/effect 3/tailpipe_3");
				weapon2AncNodes.AddString(mEffectRootStrDeep + "wingRF/effect 4/tailpipe_4");					
				weapon2AncNodes.AddString(mEffectRootStrDeep + "wingL/Effect 1/tailpipe_5");
				weapon2AncNodes.AddString(mEffectRootStrDeep + "wingR/Effect 2/tailpipe_6");
				weapon2AncNodes.AddString(mEffectRootStrDeep + "wingLF/Effect 3/tailpipe_7");
				weapon2AncNodes.AddString(mEffectRootStrDeep + "wingRF/Effect 4/tailpipe_8");
				weapon2AncNodes.AddString(mEffectRootStrDeep + "WingL01/WingL02/wingLF/Effect 3/tailpipe_7");
				weapon2AncNodes.AddString(mEffectRootStrDeep + "WingR01/WingR02/wingRF/Effect 4/tailpipe_8");
				weapon2AncNodes.AddString(mEffectRootStrDeep + "WingL01/WingL02/wingL/Effect 1/tailpipe_5");
				weapon2AncNodes.AddString(mEffectRootStrDeep + "WingR01/WingR02/wingR/Effect 2/tailpipe_6");
			}
			
			CDTable attach8 = effects.AddTable();	
			attach8.AddFloat("ID", 2);
			attach8.AddFloat("StartTime", 0);
			attach8.AddFloat("Duration", 1.0f);
			attach8.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
			attach8.AddFloat("ActorID", 3);//闪光
			attach8.AddFloat("AnchorActorID", 1);
			// This is the same node string used in Prop9 and by the last element of this method.
			attach8.AddString("AnchorNode", "Scene Root/ROOT/center");
			CDArray lsn8 = attach8.AddArray("Listeners");
			if(!RuntimeServices.EqualityOperator( lsn8, null ))
				lsn8.AddFloat(1.0f);
			
			CDTable phsforce8 = effects.AddTable();	
			phsforce8.AddFloat("ID", 3);
			phsforce8.AddFloat("StartTime", 0);
			phsforce8.AddFloat("Duration", 1.0f);	
			phsforce8.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsForce));
			phsforce8.AddFloat("ActorID", 1);
			// Coordinate stores ECT_Relative; Prop14 keeps this value but reads the vector from a
			// runtime parameter instead of a Force array.
			phsforce8.AddFloat("Coordinate", EnumToFloat(EffectCoordinateType.ECT_Relative));	
			// Force holds three components written in order as 0, 0 and 12.
			CDArray force19 = phsforce8.AddArray("Force");
			if(!RuntimeServices.EqualityOperator( force19, null ))
			{
				force19.AddFloat(0);
				force19.AddFloat(0);
				force19.AddFloat(12);
			}

			CDTable ce8 = effects.AddTable();	
			ce8.AddFloat("ID", 4);
			ce8.AddFloat("StartTime", 0);
			ce8.AddFloat("Duration", 1.0f);
			ce8.AddFloat("Type", EnumToFloat(EffectElementType.ET_CameraEffect));	
			ce8.AddFloat("ActorID", 1);
			ce8.AddFloat("CameraEffectType", EnumToFloat(EffectCameraEffectType.ECET_SpeedUp));																
			
			// The condition element has no ActorID and stores Condition 1 with ECT_HoldUpKey as
			// its parameter. Element IDs jump from 4 to 6 here and on to 8 and 9.
			CDTable CondK = effects.AddTable();	
			CondK.AddFloat("ID", 6);
			CondK.AddFloat("StartTime", 0);
			CondK.AddFloat("Duration", 1.0f);
			CondK.AddFloat("Type", EnumToFloat(EffectElementType.ET_Condition));
			CondK.AddFloat("Condition", 1);
			CondK.AddFloat("ConditionParam", EnumToFloat(EffectConditionType.ECT_HoldUpKey));
			
			CDTable anim = effects.AddTable();	
			anim.AddFloat("ID", 8);
			anim.AddFloat("StartTime", 0);
			anim.AddFloat("Duration", 1.0f);
			anim.AddFloat("Type", EnumToFloat(EffectElementType.ET_SkeletonAnim));
			anim.AddFloat("ActorID", 1);
			anim.AddFloat("AnimID", EnumToFloat(ECraftAnim.FeiTingSpeedup));
			// StopSmooth 1 goes with StopSmoothTime 1.0, the same length as the element's
			// duration.
			anim.AddFloat("StopSmooth", 1);
			anim.AddFloat("StopSmoothTime", 1.0f);
			
			// This is an ET_Attach element of actor 3 at the center node; it sets RunTimeSource in
			// addition to the fixed Source already set on actor 3.
			CDTable CondA = effects.AddTable();	
			CondA.AddFloat("ID", 9);
			CondA.AddFloat("StartTime", 0);
			CondA.AddFloat("Duration", 1.0f);
			CondA.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
			CondA.AddFloat("ActorID", 3);
			CondA.AddFloat("AnchorActorID", 1);//发射的角色
			CondA.AddString("AnchorNode", "Scene Root/ROOT/center");		
	       	CondA.AddString("RunTimeSource","RTTI_Source0");/////从传入参数中用字符串选择资源			
		}
	}
	
	/// <summary>
	/// Same shape as Prop11, but with PropertyType 8 and a 3.0 total duration in place of 1.0.
	/// </summary>
	protected virtual void CreateEffectProp13()
	{
		int time = PROP_START_ID + 13;
		
		CDTable effect = AddTable("Effect_" + time);
		
		if (RuntimeServices.EqualityOperator( effect, null ))
		{
			return;
		}
		
		effect.AddFloat("ID", time);									
		effect.AddString("Name", "宝石盾牌");					
		effect.AddFloat("Duration", 3.0f);
		
		CDArray actors = effect.AddArray("Actors");
		
		if (!RuntimeServices.EqualityOperator( actors, null ))
		{
			CDTable actor = actors.AddTable();		
			actor.AddFloat("ID", 1);
			actor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
			actor.AddString("RunTimeID", "RTTI_EAExecutorID0");
		}
		
		CDArray effects = effect.AddArray("Effects");	
		
		if (!RuntimeServices.EqualityOperator( effects, null ))
		{
			CDTable chp = effects.AddTable();	
			chp.AddFloat("ID", 1);
			chp.AddFloat("StartTime", 0);
			chp.AddFloat("Duration", 1.0f);
			chp.AddFloat("Type", EnumToFloat(EffectElementType.ET_Property)); 
			chp.AddFloat("ActorID", 1);//玩家自己
			chp.AddFloat("PropertyType", 8); 
			chp.AddString("RunTimePropertyValue1", "RTTI_EEParamInt1");
		}
	}
	
	/// <summary>
	/// Repeats Prop12 element for element; the differences are the Name, a total duration of 3.0
	/// instead of 3.5, actor 2's source folder, and where the force comes from.
	/// </summary>
	protected virtual void CreateEffectProp14()
	{
		int time = PROP_START_ID + 14;
		
		CDTable effect = AddTable("Effect_" + time);
		
		if (RuntimeServices.EqualityOperator( effect, null ))
		{
			return;
		}
		
		effect.AddFloat("ID", time);									
		effect.AddString("Name", "氮气加速(绿)");					
		effect.AddFloat("Duration", 3.0f);
		
		CDArray actors = effect.AddArray("Actors");
		
		if (!RuntimeServices.EqualityOperator( actors, null ))
		{
			CDTable actor = actors.AddTable();		
			actor.AddFloat("ID", 1);
			actor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
			actor.AddString("RunTimeID", "RTTI_EATargetID0");
			
			CDTable actor_source = actors.AddTable();		
			actor_source.AddFloat("ID", 2);
			actor_source.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
			// Only actor 2's source differs from Prop12, and actor 3 loads the same asset in both
			// methods.
			actor_source.AddString("Source", mPropSourceStr + "DaoJuPenShe/DaoJuPenShe");
			actor_source.AddFloat("PrePlay",1);
			actor_source.AddFloat("Hiden",1);
			actor_source.AddFloat("Frozen",1);
			
			CDTable flash = actors.AddTable();		
			flash.AddFloat("ID", 3);
			flash.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
			flash.AddString("Source", mPropSourceStr + "DanQiZhuangFeng/DanQiZhuangFeng");
			flash.AddFloat("PrePlay",1);
		}
		
		CDArray effects = effect.AddArray("Effects");
		
		if (!RuntimeServices.EqualityOperator( effects, null ))
		{				
			CDTable weapon = effects.AddTable();	
			weapon.AddFloat("ID", 1);
			weapon.AddFloat("StartTime", 0.0f);
			weapon.AddFloat("Duration", 1.0f);	
			weapon.AddFloat("Type", EnumToFloat(EffectElementType.ET_AttachMultiClone));
			weapon.AddFloat("ActorID", 2);//发射的武器
			weapon.AddFloat("AnchorActorID", 1);
			// The same sixteen anchor paths as in Prop12, so an edit to one list usually needs the
			// same edit to the other.
			CDArray weapon2AncNodes = weapon.AddArray("AnchorNodes");
			if(!RuntimeServices.EqualityOperator( weapon2AncNodes, null ))
			{
				weapon2AncNodes.AddString(mEffectRootStr + "tailpipe_1");
				weapon2AncNodes.AddString(mEffectRootStr + "tailpipe_2");
				weapon2AncNodes.AddString(mEffectRootStr + "tailpipe_3");
				weapon2AncNodes.AddString(mEffectRootStr + "tailpipe_4");
				weapon2AncNodes.AddString(mEffectRootStrDeep + "wingL/effect 1/tailpipe_1");
				weapon2AncNodes.AddString(mEffectRootStrDeep + "wingR/effect 2/tailpipe_2");
				weapon2AncNodes.AddString(mEffectRootStrDeep + "wingLF/effect 3/tailpipe_3");
				weapon2AncNodes.AddString(mEffectRootStrDeep + "wingRF/effect 4/tailpipe_4");					
				weapon2AncNodes.AddString(mEffectRootStrDeep + "wingL/Effect 1/tailpipe_5");
				weapon2AncNodes.AddString(mEffectRootStrDeep + "wingR/Effect 2/tailpipe_6");
				weapon2AncNodes.AddString(mEffectRootStrDeep + "wingLF/Effect 3/tailpipe_7");
				weapon2AncNodes.AddString(mEffectRootStrDeep + "wingRF/Effect 4/tailpipe_8");
				weapon2AncNodes.AddString(mEffectRootStrDeep + "WingL01/WingL02/wingLF/Effect 3/tailpipe_7");
				weapon2AncNodes.AddString(mEffectRootStrDeep + "WingR01/WingR02/wingRF/Effect 4/tailpipe_8");
				weapon2AncNodes.AddString(mEffectRootStrDeep + "WingL01/WingL02/wingL/Effect 1/tailpipe_5");
				weapon2AncNodes.AddString(mEffectRootStrDeep + "WingR01/WingR02/wingR/Effect 2/tailpipe_6");
			}
			
			CDTable attach8 = effects.AddTable();	
			attach8.AddFloat("ID", 2);
			attach8.AddFloat("StartTime", 0);
			attach8.AddFloat("Duration", 1.0f);
			attach8.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
			attach8.AddFloat("ActorID", 3);//闪光
			attach8.AddFloat("AnchorActorID", 1);
			attach8.AddString("AnchorNode", "Scene Root/ROOT/center");
			CDArray lsn8 = attach8.AddArray("Listeners");
			if(!RuntimeServices.EqualityOperator( lsn8, null ))
				lsn8.AddFloat(1.0f);
			
			CDTable phsforce8 = effects.AddTable();	
			phsforce8.AddFloat("ID", 3);
			phsforce8.AddFloat("StartTime", 0);
			phsforce8.AddFloat("Duration", 1.0f);	
			phsforce8.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsForce));
			phsforce8.AddFloat("ActorID", 1);
			phsforce8.AddFloat("Coordinate", EnumToFloat(EffectCoordinateType.ECT_Relative));	
			// The force vector comes from the runtime parameter named here instead of the fixed 0,
			// 0, 12 used in Prop12, so no Force array is written.
			phsforce8.AddString("RunTimeForce", "RTTI_EEParamVector30");

			CDTable ce8 = effects.AddTable();	
			ce8.AddFloat("ID", 4);
			ce8.AddFloat("StartTime", 0);
			ce8.AddFloat("Duration", 1.0f);
			ce8.AddFloat("Type", EnumToFloat(EffectElementType.ET_CameraEffect));	
			ce8.AddFloat("ActorID", 1);
			ce8.AddFloat("CameraEffectType", EnumToFloat(EffectCameraEffectType.ECET_SpeedUp));																
			
			CDTable CondK = effects.AddTable();	
			CondK.AddFloat("ID", 6);
			CondK.AddFloat("StartTime", 0);
			CondK.AddFloat("Duration", 1.0f);
			CondK.AddFloat("Type", EnumToFloat(EffectElementType.ET_Condition));
			CondK.AddFloat("Condition", 1);
			CondK.AddFloat("ConditionParam", EnumToFloat(EffectConditionType.ECT_HoldUpKey));
			
			CDTable anim = effects.AddTable();	
			anim.AddFloat("ID", 8);
			anim.AddFloat("StartTime", 0);
			anim.AddFloat("Duration", 1.0f);
			anim.AddFloat("Type", EnumToFloat(EffectElementType.ET_SkeletonAnim));
			anim.AddFloat("ActorID", 1);
			anim.AddFloat("AnimID", EnumToFloat(ECraftAnim.FeiTingSpeedup));
			anim.AddFloat("StopSmooth", 1);
			anim.AddFloat("StopSmoothTime", 1.0f);
			
			// Matches the last element of Prop12: an attach of actor 3 to actor 1 at the center
			// node with a RunTimeSource parameter.
			CDTable CondA = effects.AddTable();	
			CondA.AddFloat("ID", 9);
			CondA.AddFloat("StartTime", 0);
			CondA.AddFloat("Duration", 1.0f);
			CondA.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
			CondA.AddFloat("ActorID", 3);
			CondA.AddFloat("AnchorActorID", 1);//发射的角色
			CondA.AddString("AnchorNode", "Scene Root/ROOT/center");		
	       	CondA.AddString("RunTimeSource","RTTI_Source0");/////从传入参数中用字符串选择资源			
		}
	}
}
