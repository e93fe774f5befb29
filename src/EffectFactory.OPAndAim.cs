public partial class EffectFactory
{
	#region 操作
	/// <summary>
	/// Builds the definition for the op effect whose id is OP_START_ID plus EEOT_CutOperate: two
	/// screen billboard actors that are attached one after the other. The method is virtual, so a
	/// subclass can replace this single definition and leave the other effects in this region as
	/// they are.
	/// </summary>
	protected virtual void CreateEffectOP23()
    {
        // The id is a base constant plus the enum's integer value. Each op effect therefore gets
        // its own id as long as the enum values differ. The same number is used as the table key
        // and as the ID field.
        int effect_id = OP_START_ID + (int)EffectElementOpType.EEOT_CutOperate;
        // The key is "Effect_" followed by the id, so an id of N is stored under "Effect_N". If
        // AddTable returns null, every write below is skipped.
        CDTable effect_table = AddTable("Effect_" + effect_id);
        if (effect_table != null)
        {
            // Every numeric field in these tables is written as a float, including the
            // whole-number IDs and the enum types passed through EnumToFloat.
            effect_table.AddFloat("ID",effect_id);
            effect_table.AddString("Name","测试");
            effect_table.AddFloat("Duration",2.0f);
            // Actors lists the objects the effect works on. Each actor gets an ID that the entries
            // in Effects refer back to through ActorID and AnchorActorID, so those numbers must
            // match an ID declared in this same array.
            CDArray actor_array = effect_table.AddArray("Actors");
            if (actor_array != null)
            {
                CDTable actor1_table = actor_array.AddTable();
                actor1_table.AddFloat("ID",1);
                actor1_table.AddFloat("Type",EnumToFloat(EffecctActorType.EAT_ScreenBillBoard));
                actor1_table.AddString("Source", EffectFactory.mTaskSourceStr+"FuWeiZhiYin/FuWeiZhiYin");
                // Both billboard actors here set Hiden and Frozen to 1, whereas the scene effect
                // actors in the later methods set them to 0.
                actor1_table.AddFloat("Hiden", 1);
                actor1_table.AddFloat("Frozen", 1);
                
                CDTable actor2_table = actor_array.AddTable();
                actor2_table.AddFloat("ID",2);
                actor2_table.AddFloat("Type",EnumToFloat(EffecctActorType.EAT_ScreenBillBoard));
                actor2_table.AddString("Source", EffectFactory.mZoneSourceStr+"FuWeiJingGao/FuWeiJingGao");
                actor2_table.AddFloat("Hiden", 1);
                actor2_table.AddFloat("Frozen", 1);
            }
            // Effects lists the timed elements. Each element has a StartTime and a Duration
            // measured on the same clock as the table's own Duration.
            CDArray effect_array = effect_table.AddArray("Effects");
            if (effect_array != null)
            {
                CDTable effect1_table = effect_array.AddTable();
                effect1_table.AddFloat("ID",1);
                // Element 1 covers 0 to 0.5 on actor 1, and element 2 (below) covers 0.5 to 1.0 on
                // actor 2. The two billboards therefore attach in turn, and both finish well
                // inside the table's 2.0 total.
                effect1_table.AddFloat("StartTime",0);
                effect1_table.AddFloat("Duration",0.5f);
                effect1_table.AddFloat("Type",EnumToFloat(EffectElementType.ET_Attach));
                effect1_table.AddFloat("ActorID",1);

                CDTable effect2_table = effect_array.AddTable();
                effect2_table.AddFloat("ID",2);
                effect2_table.AddFloat("StartTime",0.5f);
                effect2_table.AddFloat("Duration",0.5f);
                effect2_table.AddFloat("Type",EnumToFloat(EffectElementType.ET_Attach));
                effect2_table.AddFloat("ActorID",2);
                // Only the second element carries mIsAcceptExtra, which is set to 1.
                effect2_table.AddFloat("mIsAcceptExtra",1);
            }
        }        
    }	
	
	/// <summary>
	/// Defines the EEOT_PetAbility effect. A scene effect is attached to a runtime object and has
	/// its texture changed, with both elements running over the same 0 to 1.0 span inside a 1.1
	/// total.
	/// </summary>
	protected virtual void CreateEffectOP25()
    {
        int effect_id = OP_START_ID + (int)EffectElementOpType.EEOT_PetAbility;
        CDTable effect_table = AddTable("Effect_" + effect_id);
        if (effect_table != null)
        {
            effect_table.AddFloat("ID",effect_id);
            effect_table.AddString("Name","触发宠物技能特效");
            effect_table.AddFloat("Duration",1.1f);
            CDArray actor_array = effect_table.AddArray("Actors");
            if (actor_array != null)
            {
                CDTable actor1_table = actor_array.AddTable();
                actor1_table.AddFloat("ID",1);
                // Actor 1 has no Source. Its type and id are given as the string keys
                // RTTI_EATargetType0 and RTTI_EATargetID0, so which object it is depends on those
                // keys rather than on a fixed asset path.
                actor1_table.AddFloat("Type",EnumToFloat(EffecctActorType.EAT_RunTimeObject));
                actor1_table.AddString("RunTimeType","RTTI_EATargetType0");
                actor1_table.AddString("RunTimeID","RTTI_EATargetID0");

                CDTable actor2_table = actor_array.AddTable();
                actor2_table.AddFloat("ID",2);
                actor2_table.AddFloat("Type",EnumToFloat(EffecctActorType.EAT_SceneEffect));
                actor2_table.AddString("Source", EffectFactory.mPetSourceStr+"PetAbility/PetAbility");
                // Hiden and Frozen are 0 here, the opposite of the billboard actors in
                // CreateEffectOP23.
                actor2_table.AddFloat("Hiden", 0);
                actor2_table.AddFloat("Frozen", 0);
            }
            CDArray effect_array = effect_table.AddArray("Effects");
            if (effect_array != null)
            {
                CDTable effect1_table = effect_array.AddTable();
                effect1_table.AddFloat("ID",1);
                effect1_table.AddFloat("StartTime",0);
                effect1_table.AddFloat("Duration",1.0f);
                effect1_table.AddFloat("Type",EnumToFloat(EffectElementType.ET_Attach));
                // Element 1 places actor 2 onto actor 1 at the node path root/Effect. The anchor
                // is referred to by ID, so actor 1 must stay declared with ID 1 above.
                effect1_table.AddFloat("ActorID",2);
                effect1_table.AddFloat("AnchorActorID",1);
				effect1_table.AddString("AnchorNode","root/Effect");
				// Listeners holds the single value 1 and is created only on this attach element.
				// The AddFloat is skipped if AddArray returns null.
				CDArray effect_listeners_array = effect1_table.AddArray("Listeners");
				if (effect_listeners_array != null)
					effect_listeners_array.AddFloat(1); 
								
                CDTable effect2_table = effect_array.AddTable();
                effect2_table.AddFloat("ID",2);
                effect2_table.AddFloat("StartTime",0);
                effect2_table.AddFloat("Duration",1.0f);
                // Element 2 starts at the same time 0 as element 1 and also targets actor 2. Its
                // node and texture are given as the runtime keys RTTI_Node0 and RTTI_Texture0
                // instead of literal names.
                effect2_table.AddFloat("Type",EnumToFloat(EffectElementType.ET_ChangeTexture));
                effect2_table.AddFloat("ActorID",2);
                effect2_table.AddString("RunTimeNode","RTTI_Node0");
                effect2_table.AddString("RunTimeTexture","RTTI_Texture0");
            }
        }
	}
	
	/// <summary>
	/// Defines the EEOT_ChangeProperty effect between two player craft actors, one bound through
	/// the executor id key and one through the target id key. A single property element then acts
	/// from the first toward the second.
	/// </summary>
	protected virtual void CreateEffectOP26()
    {
        int effect_id = OP_START_ID + (int)EffectElementOpType.EEOT_ChangeProperty;
        CDTable effect_table = AddTable("Effect_" + effect_id);
        if (effect_table != null)
        {
            effect_table.AddFloat("ID",effect_id);
            effect_table.AddString("Name","定向改自己属性");
            effect_table.AddFloat("Duration",0.5f);
            CDArray actor_array = effect_table.AddArray("Actors");
            if (actor_array != null)
            {
                CDTable actor1_table = actor_array.AddTable();
                actor1_table.AddFloat("ID",1);
                actor1_table.AddFloat("Type",EnumToFloat(EffecctActorType.EAT_PlayerCraft));
                // Actor 1 uses RTTI_EAExecutorID0 and actor 2 (below) uses RTTI_EATargetID0. These
                // two different keys are what keep the two sides of the property change apart,
                // since both actors share the same type.
                actor1_table.AddString("RunTimeID","RTTI_EAExecutorID0");
				
                CDTable actor2_table = actor_array.AddTable();
                actor2_table.AddFloat("ID",2);
                actor2_table.AddFloat("Type",EnumToFloat(EffecctActorType.EAT_PlayerCraft));
                actor2_table.AddString("RunTimeID","RTTI_EATargetID0");
            }
            CDArray effect_array = effect_table.AddArray("Effects");
            if (effect_array != null)
            {
                CDTable effect1_table = effect_array.AddTable();
                effect1_table.AddFloat("ID",1);
                effect1_table.AddFloat("StartTime",0);
                effect1_table.AddFloat("Duration",1.0f);
                // The property element acts on actor 1 and names actor 2 in PropTarget. The
                // property type and both of its values come from runtime parameter keys (an int, a
                // float and a second int) rather than from numbers in this table.
                effect1_table.AddFloat("Type",EnumToFloat(EffectElementType.ET_Property));
                effect1_table.AddFloat("ActorID",1);
                effect1_table.AddString("RunTimePropertyType","RTTI_EEParamInt0");
                effect1_table.AddString("RunTimePropertyValue","RTTI_EEParamFloat0");
                effect1_table.AddString("RunTimePropertyValue1","RTTI_EEParamInt1");
                effect1_table.AddFloat("PropTarget",2);
                // PropertyValueType is the literal string Target.
                effect1_table.AddString("PropertyValueType","Target");
            }
        }
	
	}
	
	/// <summary>
	/// Defines the EEOT_GemStarShield effect. A scene effect loaded under mPropSourceStr is
	/// anchored to a runtime target at the node Scene Root/ROOT/center for 1.0, inside a 3.0 total.
	/// </summary>
	protected virtual void CreateEffectOP27()
    {
        int effect_id = OP_START_ID + (int)EffectElementOpType.EEOT_GemStarShield;
        CDTable effect_table = AddTable("Effect_" + effect_id);
        if (effect_table != null)
        {
            effect_table.AddFloat("ID",effect_id);
            effect_table.AddString("Name","盾牌特效");
            effect_table.AddFloat("Duration",3.0f);
            CDArray actor_array = effect_table.AddArray("Actors");
            if (actor_array != null)
            {
                CDTable actor1_table = actor_array.AddTable();
                actor1_table.AddFloat("ID",1);
				// As in the other runtime-object actors, the type and id come from the target keys
				// rather than from a Source path.
				actor1_table.AddFloat("Type",EnumToFloat(EffecctActorType.EAT_RunTimeObject));
                actor1_table.AddString("RunTimeType","RTTI_EATargetType0");
                actor1_table.AddString("RunTimeID","RTTI_EATargetID0");
				
                CDTable actor2_table = actor_array.AddTable();
                actor2_table.AddFloat("ID",2);
                actor2_table.AddFloat("Type",EnumToFloat(EffecctActorType.EAT_SceneEffect));
                actor2_table.AddString("Source", EffectFactory.mPropSourceStr+"BaoShiDunPai/BaoShiDunPai");
                actor2_table.AddFloat("Hiden", 0);
                actor2_table.AddFloat("Frozen", 0);                
            }
            CDArray effect_array = effect_table.AddArray("Effects");
            if (effect_array != null)
            {               
                CDTable effect1_table = effect_array.AddTable();
                effect1_table.AddFloat("ID",1);
                effect1_table.AddFloat("StartTime",0);
                effect1_table.AddFloat("Duration",1.0f);
                effect1_table.AddFloat("Type",EnumToFloat(EffectElementType.ET_Attach));
                // The attach element places actor 2 (the scene effect) on actor 1 (the runtime
                // target) at the center node path given below.
                effect1_table.AddFloat("ActorID",2);
                effect1_table.AddFloat("AnchorActorID",1);
            	effect1_table.AddString("AnchorNode","Scene Root/ROOT/center");
				// Listeners again holds just the value 1. It is added only when AddArray returns a
				// non-null array.
				CDArray effect_listeners_array = effect1_table.AddArray("Listeners");
				if (effect_listeners_array != null)
					effect_listeners_array.AddFloat(1); 				 
            }
        }
	
	}
	
	/// <summary>
	/// Uses the same layout as CreateEffectOP27: a runtime target actor plus a scene effect
	/// anchored at Scene Root/ROOT/center with a single-value Listeners list. Only the id, the
	/// name, the 1.0 total duration and the Source asset differ.
	/// </summary>
	protected virtual void CreateEffectOP28()
    {
        int effect_id = OP_START_ID + (int)EffectElementOpType.EEOT_GemStarShieldHit;
        CDTable effect_table = AddTable("Effect_" + effect_id);
        if (effect_table != null)
        {
            effect_table.AddFloat("ID",effect_id);
            effect_table.AddString("Name","宝石盾牌特效抗击");
            effect_table.AddFloat("Duration",1.0f);
            CDArray actor_array = effect_table.AddArray("Actors");
            if (actor_array != null)
            {
                CDTable actor1_table = actor_array.AddTable();
                actor1_table.AddFloat("ID",1);
				actor1_table.AddFloat("Type",EnumToFloat(EffecctActorType.EAT_RunTimeObject));
                actor1_table.AddString("RunTimeType","RTTI_EATargetType0");
                actor1_table.AddString("RunTimeID","RTTI_EATargetID0");
				
                CDTable actor2_table = actor_array.AddTable();
                actor2_table.AddFloat("ID",2);
                actor2_table.AddFloat("Type",EnumToFloat(EffecctActorType.EAT_SceneEffect));
                // The asset path extends the one used in CreateEffectOP27 with an extra suffix,
                // under the same mPropSourceStr prefix.
                actor2_table.AddString("Source", EffectFactory.mPropSourceStr+"BaoShiDunPaiFangYu/BaoShiDunPaiFangYu");
                actor2_table.AddFloat("Hiden", 0);
                actor2_table.AddFloat("Frozen", 0);                
            }
            CDArray effect_array = effect_table.AddArray("Effects");
            if (effect_array != null)
            {               
                CDTable effect1_table = effect_array.AddTable();
                effect1_table.AddFloat("ID",1);
                effect1_table.AddFloat("StartTime",0);
                effect1_table.AddFloat("Duration",1.0f);
                effect1_table.AddFloat("Type",EnumToFloat(EffectElementType.ET_Attach));
                effect1_table.AddFloat("ActorID",2);
                effect1_table.AddFloat("AnchorActorID",1);
            	effect1_table.AddString("AnchorNode","Scene Root/ROOT/center");
				CDArray effect_listeners_array = effect1_table.AddArray("Listeners");
				if (effect_listeners_array != null)
					effect_listeners_array.AddFloat(1); 				 
            }
        }
	}
	
	/// <summary>
	/// Defines the EEOT_GemExplosion effect with three actors: the runtime target, a scene effect
	/// and a screen billboard, both assets loaded from paths under mGemSourceStr. Three elements
	/// all run in the same 0 to 1.0 window inside a 1.1 total.
	/// </summary>
	protected virtual void CreateEffectOP29()
    {
        int effect_id = OP_START_ID + (int)EffectElementOpType.EEOT_GemExplosion;
        CDTable effect_table = AddTable("Effect_" + effect_id);
        if (effect_table != null)
        {
            effect_table.AddFloat("ID",effect_id);
            effect_table.AddString("Name","宝石触发特效");
            effect_table.AddFloat("Duration",1.1f);
            CDArray actor_array = effect_table.AddArray("Actors");
            if (actor_array != null)
            {
                CDTable actor1_table = actor_array.AddTable();
                actor1_table.AddFloat("ID",1);
				actor1_table.AddFloat("Type",EnumToFloat(EffecctActorType.EAT_RunTimeObject));
                actor1_table.AddString("RunTimeType","RTTI_EATargetType0");
                actor1_table.AddString("RunTimeID","RTTI_EATargetID0");
				
                CDTable actor2_table = actor_array.AddTable();
                actor2_table.AddFloat("ID",2);
                actor2_table.AddFloat("Type",EnumToFloat(EffecctActorType.EAT_SceneEffect));
                actor2_table.AddString("Source", EffectFactory.mGemSourceStr+"CraftEffect/CraftEffect");
                actor2_table.AddFloat("Hiden", 0);
                actor2_table.AddFloat("Frozen", 0);
				
                CDTable actor3_table = actor_array.AddTable();
                actor3_table.AddFloat("ID",3);
                // The third actor is a billboard with Hiden and Frozen set to 1, while the scene
                // effect above uses 0 for both. This follows the same split as the other methods
                // in this file.
                actor3_table.AddFloat("Type",EnumToFloat(EffecctActorType.EAT_ScreenBillBoard));
                actor3_table.AddString("Source", EffectFactory.mGemSourceStr+"ScreenEffect/ScreenEffect");
                actor3_table.AddFloat("Hiden", 1);
                actor3_table.AddFloat("Frozen", 1);
            }
            CDArray effect_array = effect_table.AddArray("Effects");
            if (effect_array != null)
            {               
                CDTable effect1_table = effect_array.AddTable();
                effect1_table.AddFloat("ID",1);
                effect1_table.AddFloat("StartTime",0);
                effect1_table.AddFloat("Duration",1.0f);
                effect1_table.AddFloat("Type",EnumToFloat(EffectElementType.ET_Attach));
                // Element 1 attaches the scene effect (actor 2) to the target (actor 1) at the
                // center node and registers a Listeners value of 1.
                effect1_table.AddFloat("ActorID",2);
                effect1_table.AddFloat("AnchorActorID",1);
            	effect1_table.AddString("AnchorNode","Scene Root/ROOT/center");
				CDArray effect2_listeners_array = effect1_table.AddArray("Listeners");
				if (effect2_listeners_array != null)
					effect2_listeners_array.AddFloat(1); 
				
                CDTable effect2_table = effect_array.AddTable();
                effect2_table.AddFloat("ID",2);
                effect2_table.AddFloat("StartTime",0);
                effect2_table.AddFloat("Duration",1.0f);
                // Element 2 changes the texture on actor 3, the billboard, using the runtime node
                // and texture keys.
                effect2_table.AddFloat("Type",EnumToFloat(EffectElementType.ET_ChangeTexture));
                effect2_table.AddFloat("ActorID",3);
                effect2_table.AddString("RunTimeNode","RTTI_Node0");
                effect2_table.AddString("RunTimeTexture","RTTI_Texture0");
				
                CDTable effect3_table = effect_array.AddTable();
                effect3_table.AddFloat("ID",3);
                effect3_table.AddFloat("StartTime",0);
                effect3_table.AddFloat("Duration",1.0f);
                // Element 3 also anchors actor 3 to actor 1 but gives no AnchorNode. Only the
                // anchor actor is named here, unlike element 1, which also supplies a node path.
                effect3_table.AddFloat("Type",EnumToFloat(EffectElementType.ET_Attach));
                effect3_table.AddFloat("ActorID",3);
                effect3_table.AddFloat("AnchorActorID",1);
				
            }
        }

		
    }
	
	/// <summary>
	/// Defines the EEOT_CameraEffect effect: a single camera animation element bound to a player
	/// craft that is picked through the target id key.
	/// </summary>
	protected virtual void CreateEffectOP30()
    {
        int effect_id = OP_START_ID + (int)EffectElementOpType.EEOT_CameraEffect;
        CDTable effect_table = AddTable("Effect_" + effect_id);
        if (effect_table != null)
        {
            effect_table.AddFloat("ID",effect_id);
            effect_table.AddString("Name","镜头小震");
            effect_table.AddFloat("Duration",0.5f);
            CDArray actor_array = effect_table.AddArray("Actors");
            if (actor_array != null)
            {
				
                CDTable actor1_table = actor_array.AddTable();
                actor1_table.AddFloat("ID",1);
                // This player craft actor uses only RunTimeID and has no RunTimeType, unlike the
                // runtime-object actors elsewhere in this file.
                actor1_table.AddFloat("Type",EnumToFloat(EffecctActorType.EAT_PlayerCraft));
                actor1_table.AddString("RunTimeID","RTTI_EATargetID0");
            }
            CDArray effect_array = effect_table.AddArray("Effects");
            if (effect_array != null)
            {
                // This is the only element in the list, and the ID written for it is 1, which is
                // the value ActorID lookups and other entries see.
                CDTable effect2_table = effect_array.AddTable();
                effect2_table.AddFloat("ID",1);
                effect2_table.AddFloat("StartTime",0);
                effect2_table.AddFloat("Duration",1.0f);
                effect2_table.AddFloat("Type",EnumToFloat(EffectElementType.ET_CameraAnimation));
                effect2_table.AddFloat("ActorID",1);
                // Camera is an asset path under mPropSourceStr and Animation is a name, both given
                // as literal strings rather than runtime keys.
                effect2_table.AddString("Camera", EffectFactory.mPropSourceStr+"JingTou/JingTou");
                effect2_table.AddString("Animation","JingTouXiaoZhen");
								
            }
        }
    }
	
	/// <summary>
	/// Defines the effect whose id comes from EEOT_End: one screen billboard from mRaceSourceStr,
	/// attached for 1.0 out of a 3.0 total.
	/// </summary>
	protected virtual void CreateEffectOP31()
    {
        int effect_id = OP_START_ID + (int)EffectElementOpType.EEOT_End;
        CDTable effect_table = AddTable("Effect_" + effect_id);
        if (effect_table != null)
        {
            effect_table.AddFloat("ID",effect_id);
            effect_table.AddString("Name","爬升指引");
            effect_table.AddFloat("Duration",3.0f);
            CDArray actor_array = effect_table.AddArray("Actors");
            if (actor_array != null)
            {
                CDTable actor1_table = actor_array.AddTable();
                actor1_table.AddFloat("ID",1);
                actor1_table.AddFloat("Type",EnumToFloat(EffecctActorType.EAT_ScreenBillBoard));
                // This actor sets only ID, Type and Source. It writes no Hiden or Frozen fields,
                // unlike the billboards in CreateEffectOP23 and CreateEffectOP29.
                actor1_table.AddString("Source", EffectFactory.mRaceSourceStr+"PaShengZhiYin/PaShengZhiYin");
            }
            CDArray effect_array = effect_table.AddArray("Effects");
            if (effect_array != null)
            {               
                CDTable effect1_table = effect_array.AddTable();
                effect1_table.AddFloat("ID",1);
                effect1_table.AddFloat("StartTime",0);
                effect1_table.AddFloat("Duration",1.0f);
                effect1_table.AddFloat("Type",EnumToFloat(EffectElementType.ET_Attach));
                effect1_table.AddFloat("ActorID",1);
            }
        }
	
	}
	
	/// <summary>
	/// Defines the EEOT_GetEnd effect with a single screen billboard actor from mRaceSourceStr. No
	/// Effects array is added, so the table carries an actor but no timed elements.
	/// </summary>
	protected virtual void CreateEffectOP32()
    {
        int effect_id = OP_START_ID + (int)EffectElementOpType.EEOT_GetEnd; //赛道通过
        CDTable effect_table = AddTable("Effect_" + effect_id);
        if (effect_table != null)
        {
            effect_table.AddFloat("ID",effect_id);
            effect_table.AddString("Name","完成");
            effect_table.AddFloat("Duration",1.0f);
            CDArray actor_array = effect_table.AddArray("Actors");
            if (actor_array != null)
            {
                CDTable actor1_table = actor_array.AddTable();
                actor1_table.AddFloat("ID",1);
                actor1_table.AddFloat("Type",EnumToFloat(EffecctActorType.EAT_ScreenBillBoard));
                actor1_table.AddString("Source", EffectFactory.mRaceSourceStr+"WanChenBiSai_web/WanChenBiSai_web"); 
            }
        }
	
	}
	
	#endregion
	
	#region 瞄准
	/// <summary>
	/// Defines the first aim effect, stored at AIM_START_ID itself. The three methods after it use
	/// AIM_START_ID plus 1, 2 and 3, so the four aim effects sit on consecutive ids and any change
	/// to the base moves all of them.
	/// </summary>
	protected virtual void CreateEffectAim1()
    {
        int effect_id = AIM_START_ID; 
        CDTable effect_table = AddTable("Effect_" + effect_id);
        if (effect_table != null)
        {
            effect_table.AddFloat("ID",effect_id);
            effect_table.AddString("Name","瞄准");
            // The table Duration is -1, and the aim element below uses -1 too, whereas the op
            // effects above all use positive lengths.
            effect_table.AddFloat("Duration",-1.0f);
            CDArray actor_array = effect_table.AddArray("Actors");
            if (actor_array != null)
            {
                CDTable actor1_table = actor_array.AddTable();
                actor1_table.AddFloat("ID",1);
                // The only actor is a scene effect with no anchor. The aim element works on it
                // directly through ActorID 1.
                actor1_table.AddFloat("Type",EnumToFloat(EffecctActorType.EAT_SceneEffect));
                actor1_table.AddString("Source", EffectFactory.mPropSourceStr+"MiaoZhun/MiaoZhun");
            }
            CDArray effect_array = effect_table.AddArray("Effects");
            if (effect_array != null)
            {               
                CDTable effect1_table = effect_array.AddTable();
                effect1_table.AddFloat("ID",1);
                effect1_table.AddFloat("StartTime",0);
                effect1_table.AddFloat("Duration",-1.0f);
                // The aim element reads no runtime input keys of its own. Instead it names two
                // output keys, RTTI_O_EASTargetType and RTTI_O_EASTargetID, set further down.
                effect1_table.AddFloat("Type",EnumToFloat(EffectElementType.ET_AimSingle));
                effect1_table.AddFloat("ActorID",1);
				// The flag starts at 1 and has 2 added to it, so AimTargetType is written as 3,
				// the value with both the 1 bit and the 2 bit set.
				int nTargetTypeFlag = 1;				
				nTargetTypeFlag = nTargetTypeFlag + 2;
                effect1_table.AddFloat("AimTargetType",nTargetTypeFlag);
                // AimDistance is 70, the near and far distances are 10 and 20, and the near and
                // far angles are 0.35 and 0.8. All are written as literal floats with no units
                // recorded in the table.
                effect1_table.AddFloat("AimDistance",70);
				effect1_table.AddFloat("NearDistance",10);
				effect1_table.AddFloat("FarDistance",20);				
				effect1_table.AddFloat("NearAngle",0.35f);
				effect1_table.AddFloat("FarAngle",0.8f);
				// The output key names share the same prefix pattern as the input keys used
				// elsewhere, but they are written under RunTimeOutPutType and RunTimeOutPutID
				// instead.
				effect1_table.AddString("RunTimeOutPutType","RTTI_O_EASTargetType");
				effect1_table.AddString("RunTimeOutPutID","RTTI_O_EASTargetID");
				// Offset is a three-value array written in the order 0, 0.8, 0, so the middle
				// value is the only non-zero one. Its values are added only when AddArray returns
				// a non-null array.
				CDArray offset_array = effect1_table.AddArray("Offset");
				if (offset_array != null)
				{
					offset_array.AddFloat(0);	
					offset_array.AddFloat(0.8f);
					offset_array.AddFloat(0);
				}
                // The sound element sets no ActorID. It runs from 0 to 1.0 with PlayAlways set to
                // 1, and the sound is named by the literal path Prop/Prop_MiaoZhun.
                CDTable effect2_table = effect_array.AddTable();
                effect2_table.AddFloat("ID",2);
                effect2_table.AddFloat("StartTime",0);
                effect2_table.AddFloat("Duration",1.0f);
				effect2_table.AddFloat("Type",EnumToFloat(EffectElementType.ET_PlaySound));
				effect2_table.AddFloat("PlayAlways",1);
				effect2_table.AddString("SoundName","Prop/Prop_MiaoZhun");
                
            }
        }

    }
	
	/// <summary>
	/// Defines the aim effect at AIM_START_ID + 1. A scene effect is attached to a runtime target
	/// for the -1 duration, and a sound is tied to that same target.
	/// </summary>
	protected virtual void CreateEffectAim2()
    {
        int effect_id = AIM_START_ID + 1; 
        CDTable effect_table = AddTable("Effect_" + effect_id);
        if (effect_table != null)
        {
            effect_table.AddFloat("ID",effect_id);
            effect_table.AddString("Name","被瞄准");
            effect_table.AddFloat("Duration",-1.0f);
            CDArray actor_array = effect_table.AddArray("Actors");
            if (actor_array != null)
            {
                CDTable actor1_table = actor_array.AddTable();
				actor1_table.AddFloat("ID",1);
                actor1_table.AddFloat("Type",EnumToFloat(EffecctActorType.EAT_RunTimeObject));
                // The target actor is bound through the same RTTI_EATargetType0 and
                // RTTI_EATargetID0 keys used by the op effects, not through the output keys
                // written by CreateEffectAim1.
                actor1_table.AddString("RunTimeType","RTTI_EATargetType0");
                actor1_table.AddString("RunTimeID","RTTI_EATargetID0");
                
				CDTable actor2_table = actor_array.AddTable();
                actor2_table.AddFloat("ID",2);
                actor2_table.AddFloat("Type",EnumToFloat(EffecctActorType.EAT_SceneEffect));
                actor2_table.AddString("Source", EffectFactory.mPropSourceStr+"BeiMiaoZhun/BeiMiaoZhun");
            }
            CDArray effect_array = effect_table.AddArray("Effects");
            if (effect_array != null)
            {               
                CDTable effect1_table = effect_array.AddTable();
                effect1_table.AddFloat("ID",1);
                effect1_table.AddFloat("StartTime",0);
                effect1_table.AddFloat("Duration",-1.0f);
                effect1_table.AddFloat("Type",EnumToFloat(EffectElementType.ET_Attach));
                effect1_table.AddFloat("ActorID",2);
                effect1_table.AddFloat("AnchorActorID",1);
                // The anchor node is mEffectRootStr with "aim" appended. Changing that root string
                // moves the attach point of both this effect and CreateEffectAim4.
                effect1_table.AddString("AnchorNode",mEffectRootStr+"aim");
				
                CDTable effect2_table = effect_array.AddTable();
                effect2_table.AddFloat("ID",2);
                effect2_table.AddFloat("StartTime",0);
                effect2_table.AddFloat("Duration",-1.0f);
				effect2_table.AddFloat("Type",EnumToFloat(EffectElementType.ET_PlaySound));
				// The sound refers to actor 1 through TargetEffectActorID rather than ActorID, and
				// it keeps the -1 duration of the rest of this effect.
				effect2_table.AddFloat("TargetEffectActorID",1);
				effect2_table.AddString("SoundName","Prop/Prop_BeiMiaoZhun");
            }
        }

    }
	/// <summary>
	/// Defines the aim effect at AIM_START_ID + 2. It binds its only actor through the executor
	/// keys rather than the target keys, and it only plays a sound for 1.0.
	/// </summary>
	protected virtual void CreateEffectAim3()
    {
        int effect_id = AIM_START_ID + 2;
        CDTable effect_table = AddTable("Effect_" + effect_id);
        if (effect_table != null)
        {
            effect_table.AddFloat("ID",effect_id);
            effect_table.AddString("Name","瞄准失败");
            effect_table.AddFloat("Duration",1.0f);
            CDArray actor_array = effect_table.AddArray("Actors");
            if (actor_array != null)
            {
                CDTable actor1_table = actor_array.AddTable();
                actor1_table.AddFloat("ID",1);
				actor1_table.AddFloat("Type",EnumToFloat(EffecctActorType.EAT_RunTimeObject));
                // RTTI_EAExecutorType0 and RTTI_EAExecutorID0 select the executing side, the
                // counterpart of the target keys used by the other aim effects.
                actor1_table.AddString("RunTimeType","RTTI_EAExecutorType0");
				actor1_table.AddString("RunTimeID","RTTI_EAExecutorID0");
            }
            CDArray effect_array = effect_table.AddArray("Effects");
            if (effect_array != null)
            {           
                CDTable effect2_table = effect_array.AddTable();
                effect2_table.AddFloat("ID",1);
                effect2_table.AddFloat("StartTime",0);
                effect2_table.AddFloat("Duration",1.0f);
                effect2_table.AddFloat("Type",EnumToFloat(EffectElementType.ET_PlaySound));
				// ExecutorEffectActorID points the sound at actor 1, the executor-bound actor
				// declared above. That actor has no attach element of its own.
				effect2_table.AddFloat("ExecutorEffectActorID",1);
				effect2_table.AddString("SoundName","Prop/Prop_DiuShi");
            }
        }
    }    
	
	/// <summary>
	/// Defines the aim effect at AIM_START_ID + 3. It repeats the actor and attach setup of
	/// CreateEffectAim2, with the same BeiMiaoZhun asset, anchor node and -1 duration, but has no
	/// sound element.
	/// </summary>
	protected virtual void CreateEffectAim4()
    {
        int effect_id = AIM_START_ID + 3;
        CDTable effect_table = AddTable("Effect_" + effect_id);
        if (effect_table != null)
        {
            effect_table.AddFloat("ID",effect_id);
            effect_table.AddString("Name","导弹跟随");
            effect_table.AddFloat("Duration",-1.0f);
            CDArray actor_array = effect_table.AddArray("Actors");
            if (actor_array != null)
            {
                CDTable actor1_table = actor_array.AddTable();
				actor1_table.AddFloat("ID",1);
                actor1_table.AddFloat("Type",EnumToFloat(EffecctActorType.EAT_RunTimeObject));
                actor1_table.AddString("RunTimeType","RTTI_EATargetType0");
                actor1_table.AddString("RunTimeID","RTTI_EATargetID0");
               
				CDTable actor2_table = actor_array.AddTable();
                actor2_table.AddFloat("ID",2);
                actor2_table.AddFloat("Type",EnumToFloat(EffecctActorType.EAT_SceneEffect));
                actor2_table.AddString("Source", EffectFactory.mPropSourceStr+"BeiMiaoZhun/BeiMiaoZhun");
            }
            CDArray effect_array = effect_table.AddArray("Effects");
            if (effect_array != null)
            {               
                CDTable effect1_table = effect_array.AddTable();
                effect1_table.AddFloat("ID",1);
                effect1_table.AddFloat("StartTime",0);
                effect1_table.AddFloat("Duration",-1.0f);
                effect1_table.AddFloat("Type",EnumToFloat(EffectElementType.ET_Attach));
                effect1_table.AddFloat("ActorID",2);
                effect1_table.AddFloat("AnchorActorID",1);
                // Because this anchor is built from the same mEffectRootStr plus "aim" as
                // CreateEffectAim2, both effects attach at one node on the target.
                effect1_table.AddString("AnchorNode",mEffectRootStr+"aim");
            }
        }

    }		
	#endregion

}
