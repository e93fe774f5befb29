public partial class EffectFactory {
	
	/// <summary>
	/// Each CreateEffect method in this class follows one pattern. AddTable creates a table keyed
	/// "Effect_"+id, and if it returns null the method writes nothing. Otherwise the table gets ID,
	/// Name and total Duration, then an Actors array and an Effects array. Elements point at actors
	/// through ActorID, AnchorActorID and similar fields, which must match the ID values written in
	/// Actors, not the order or the variable names. The methods are protected virtual, so a
	/// subclass can replace any one effect definition.
	/// </summary>
	protected virtual void CreateEffectProp15 () {
		int id = PROP_START_ID+15;
		// The table key and the ID field are both derived from id, so changing the offset here
		// changes both together.
		CDTable table = AddTable ("Effect_"+id);
		if(table != null)
		{
			table.AddFloat("ID", id);
			table.AddString("Name", "氮气加速(金)");
			table.AddFloat("Duration", 3);
			// Actor 1 is the player craft; its RunTimeID is the name string RTTI_EATargetID0, not
			// a number. Actors 2 and 3 are scene effects whose Source paths are built on
			// mPropSourceStr.
			CDArray actorsArray = table.AddArray("Actors");
			// A null array skips only this block; the Effects block below is still attempted.
			if(actorsArray != null) {
					CDTable actorTable1 = actorsArray.AddTable();
					actorTable1.AddFloat("ID", 1);
					actorTable1.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
					actorTable1.AddString ("RunTimeID", "RTTI_EATargetID0");
					CDTable actorTable2 = actorsArray.AddTable();
					actorTable2.AddFloat("ID", 2);
					actorTable2.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
					// Actor 2 sets Hiden and Frozen as well as PrePlay, while actor 3 sets only
					// PrePlay.
					actorTable2.AddString("Source", mPropSourceStr + "DanQiPenSheGold/DanQiPenSheGold");
					actorTable2.AddFloat("PrePlay", 1);
					actorTable2.AddFloat("Hiden", 1);
					actorTable2.AddFloat("Frozen", 1);
					CDTable actorTable3 = actorsArray.AddTable();
					actorTable3.AddFloat("ID", 3);
					actorTable3.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
					actorTable3.AddString("Source", mPropSourceStr + "DanQiZhuangFeng/DanQiZhuangFeng");
					actorTable3.AddFloat("PrePlay", 1);
			}
			// Every element of this effect starts at 0 and lasts 1, while the table Duration is 3.
			CDArray effectsArray = table.AddArray("Effects");
			if(effectsArray != null) {
					CDTable effectTable1 = effectsArray.AddTable();
					effectTable1.AddFloat("ID", 1);
					effectTable1.AddFloat("StartTime", 0);
					effectTable1.AddFloat("Duration", 1);
					// This element takes a list of nodes under AnchorNodes, where the single
					// attach elements below take one AnchorNode string.
					effectTable1.AddFloat("Type", EnumToFloat(EffectElementType.ET_AttachMultiClone));
					effectTable1.AddFloat("ActorID", 2);
					effectTable1.AddFloat("AnchorActorID", 1);
					CDArray anchorNodesArray = effectTable1.AddArray("AnchorNodes");
					if(anchorNodesArray != null) {
							// Sixteen paths follow: four under mEffectRootStr and twelve under
							// mEffectRootStrDeep. Lowercase "effect" and capitalized "Effect"
							// folders are separate entries, as are the nested WingL01/WingL02 and
							// WingR01/WingR02 ones, so editing one spelling leaves the others in
							// place.
							anchorNodesArray.AddString(mEffectRootStr+ "tailpipe_1");
							anchorNodesArray.AddString(mEffectRootStr+ "tailpipe_2");
							anchorNodesArray.AddString(mEffectRootStr+ "tailpipe_3");
							anchorNodesArray.AddString(mEffectRootStr+ "tailpipe_4");
							anchorNodesArray.AddString(mEffectRootStrDeep+ "wingL/effect 1/tailpipe_1");
							anchorNodesArray.AddString(mEffectRootStrDeep+ "wingR/effect 2/tailpipe_2");
							anchorNodesArray.AddString(mEffectRootStrDeep+ "wingLF/effect 3/tailpipe_3");
							anchorNodesArray.AddString(mEffectRootStrDeep+ "wingRF/effect 4/tailpipe_4");
							anchorNodesArray.AddString(mEffectRootStrDeep+ "wingL/Effect 1/tailpipe_5");
							anchorNodesArray.AddString(mEffectRootStrDeep+ "wingR/Effect 2/tailpipe_6");
							anchorNodesArray.AddString(mEffectRootStrDeep+ "wingLF/Effect 3/tailpipe_7");
							anchorNodesArray.AddString(mEffectRootStrDeep+ "wingRF/Effect 4/tailpipe_8");
							anchorNodesArray.AddString(mEffectRootStrDeep+ "WingL01/WingL02/wingLF/Effect 3/tailpipe_7");
							anchorNodesArray.AddString(mEffectRootStrDeep+ "WingR01/WingR02/wingRF/Effect 4/tailpipe_8");
							anchorNodesArray.AddString(mEffectRootStrDeep+ "WingL01/WingL02/wingL/Effect 1/tailpipe_5");
							anchorNodesArray.AddString(mEffectRootStrDeep+ "WingR01/WingR02/wingR/Effect 2/tailpipe_6");
					}
					CDTable effectTable2 = effectsArray.AddTable();
					effectTable2.AddFloat("ID", 2);
					effectTable2.AddFloat("StartTime", 0);
					effectTable2.AddFloat("Duration", 1);
					effectTable2.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
					effectTable2.AddFloat("ActorID", 3);
					effectTable2.AddFloat("AnchorActorID", 1);
					// Elements 2 and 9 both attach actor 3 to this same node of actor 1. Only
					// element 9 adds a runtime source, and it has no Listeners array.
					effectTable2.AddString("AnchorNode", "Scene Root/ROOT/center");
					CDArray listenersArray2 = effectTable2.AddArray("Listeners");
					if(listenersArray2 != null)
					listenersArray2.AddFloat(1);
					CDTable effectTable3 = effectsArray.AddTable();
					effectTable3.AddFloat("ID", 3);
					effectTable3.AddFloat("StartTime", 0);
					effectTable3.AddFloat("Duration", 1);
					effectTable3.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsForce));
					effectTable3.AddFloat("ActorID", 1);
					effectTable3.AddFloat("Coordinate", EnumToFloat(EffectCoordinateType.ECT_Relative));
					// The force vector is given as a runtime name rather than numbers, and
					// Coordinate marks it as relative.
					effectTable3.AddString("RunTimeForce", "RTTI_EEParamVector30");
					// The variable is effectTable5 but its ID is 4. IDs in this array run 1, 2, 3,
					// 4, 6, 8, 9, so look elements up by their ID value.
					CDTable effectTable5 = effectsArray.AddTable();
					effectTable5.AddFloat("ID", 4);
					effectTable5.AddFloat("StartTime", 0);
					effectTable5.AddFloat("Duration", 1);
					effectTable5.AddFloat("Type", EnumToFloat(EffectElementType.ET_CameraEffect));
					effectTable5.AddFloat("ActorID", 1);
					effectTable5.AddFloat("CameraEffectType", EnumToFloat(EffectCameraEffectType.ECET_SpeedUp));
					CDTable effectTable6 = effectsArray.AddTable();
					effectTable6.AddFloat("ID", 6);
					effectTable6.AddFloat("StartTime", 0);
					effectTable6.AddFloat("Duration", 1);
					// This element has no ActorID. Condition is a plain 1, while ConditionParam
					// goes through EnumToFloat.
					effectTable6.AddFloat("Type", EnumToFloat(EffectElementType.ET_Condition));
					effectTable6.AddFloat("Condition", 1);
					effectTable6.AddFloat("ConditionParam", EnumToFloat(EffectConditionType.ECT_HoldUpKey));
					CDTable effectTable7 = effectsArray.AddTable();
					effectTable7.AddFloat("ID", 8);
					effectTable7.AddFloat("StartTime", 0);
					effectTable7.AddFloat("Duration", 1);
					effectTable7.AddFloat("Type", EnumToFloat(EffectElementType.ET_SkeletonAnim));
					effectTable7.AddFloat("ActorID", 1);
					effectTable7.AddFloat("AnimID", EnumToFloat(ECraftAnim.FeiTingSpeedup));
					// StopSmooth and StopSmoothTime are both 1, the same as the element's
					// Duration.
					effectTable7.AddFloat("StopSmooth", 1);
					effectTable7.AddFloat("StopSmoothTime", 1);
					CDTable effectTable8 = effectsArray.AddTable();
					effectTable8.AddFloat("ID", 9);
					effectTable8.AddFloat("StartTime", 0);
					effectTable8.AddFloat("Duration", 1);
					effectTable8.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
					effectTable8.AddFloat("ActorID", 3);
					effectTable8.AddFloat("AnchorActorID", 1);
					effectTable8.AddString("AnchorNode", "Scene Root/ROOT/center");
					effectTable8.AddString("RunTimeSource", "RTTI_Source0");
			}
		}
	}
	
	/// <summary>
	/// Builds prop effect PROP_START_ID+16 with four actors. Actor 1 is the executing player craft,
	/// actor 2 is a runtime target whose type and id come by name, and actors 3 and 4 are hidden,
	/// frozen scene effects. Its elements form a timeline inside the 4-unit Duration: a launch
	/// phase that moves actor 3, then an impact group that almost entirely starts at 0.875.
	/// </summary>
	protected virtual void CreateEffectProp16 () {
		int id = PROP_START_ID+16;
		CDTable table = AddTable ("Effect_"+id);
		if(table != null)
		{
			table.AddFloat("ID", id);
			table.AddString("Name", "AI飞弹");
			table.AddFloat("Duration", 4);
			CDArray actorsArray = table.AddArray("Actors");
			if(actorsArray != null) {
					CDTable actorTable1 = actorsArray.AddTable();
					actorTable1.AddFloat("ID", 1);
					actorTable1.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
					// Unlike the other effects here, actor 1 takes the executor id while actor 2
					// takes the target id.
					actorTable1.AddString ("RunTimeID", "RTTI_EAExecutorID0");
					CDTable actorTable2 = actorsArray.AddTable();
					actorTable2.AddFloat("ID", 2);
					actorTable2.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_RunTimeObject));
					actorTable2.AddString("RunTimeType", "RTTI_EATargetType0");
					actorTable2.AddString("RunTimeID", "RTTI_EATargetID0");
					CDTable actorTable3 = actorsArray.AddTable();
					actorTable3.AddFloat("ID", 3);
					actorTable3.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
					actorTable3.AddString("Source", mPropSourceStr + "FeiDan/FeiDan");
					actorTable3.AddFloat("Hiden", 1);
					actorTable3.AddFloat("Frozen", 1);
					CDTable actorTable4 = actorsArray.AddTable();
					actorTable4.AddFloat("ID", 4);
					actorTable4.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
					actorTable4.AddString("Source", mPropSourceStr + "BaoZha/BaoZha");
					actorTable4.AddFloat("Hiden", 1);
					actorTable4.AddFloat("Frozen", 1);
			}
			CDArray effectsArray = table.AddArray("Effects");
			if(effectsArray != null) {
					// Element 1 has StartTime 0 and Duration 0, moving actor 3 to the "Scene
					// Root/emitter" node of actor 1 at the very start.
					CDTable effectTable1 = effectsArray.AddTable();
					effectTable1.AddFloat("ID", 1);
					effectTable1.AddFloat("StartTime", 0);
					effectTable1.AddFloat("Duration", 0);
					effectTable1.AddFloat("Type", EnumToFloat(EffectElementType.ET_MoveSelf));
					effectTable1.AddFloat("ActorID", 3);
					effectTable1.AddFloat("MoveTargetType", EnumToFloat(EffectMoveTargetType.EMTT_ToActor));
					effectTable1.AddFloat("MoveTargetActorID", 1);
					effectTable1.AddString("MoveTargetActorNode", "Scene Root/emitter");
					// Element 2 runs from 0.25 for 0.875, so it ends at 1.125. That overlaps the
					// impact group beginning at 0.875 by 0.25.
					CDTable effectTable2 = effectsArray.AddTable();
					effectTable2.AddFloat("ID", 2);
					effectTable2.AddFloat("StartTime", 0.25f);
					effectTable2.AddFloat("Duration", 0.875f);
					effectTable2.AddFloat("Type", EnumToFloat(EffectElementType.ET_MoveSelf));
					effectTable2.AddFloat("ActorID", 3);
					effectTable2.AddFloat("MoveTargetType", EnumToFloat(EffectMoveTargetType.EMTT_ToActor));
					effectTable2.AddFloat("MoveTargetActorID", 2);
					effectTable2.AddString("MoveTargetActorNode", "Scene Root/ROOT/center");
					CDTable effectTable3 = effectsArray.AddTable();
					// IDs in this effect are neither sequential nor in file order (1, 2, 22, 5, 7,
					// 71, 8, ...), so match elements by ID value, not by variable name.
					effectTable3.AddFloat("ID", 22);
					effectTable3.AddFloat("StartTime", 0.875f);
					effectTable3.AddFloat("Duration", 0.125f);
					effectTable3.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
					effectTable3.AddFloat("ActorID", 3);
					// This element names only actor 3 and two listener entries; it has no
					// AnchorActorID or AnchorNode.
					CDArray listenersArray3 = effectTable3.AddArray("Listeners");
					if(listenersArray3 != null) {
					listenersArray3.AddFloat(1);
					listenersArray3.AddFloat(2);
					}
					CDTable effectTable4 = effectsArray.AddTable();
					effectTable4.AddFloat("ID", 5);
					effectTable4.AddFloat("StartTime", 0.875f);
					effectTable4.AddFloat("Duration", 0.124f);
					effectTable4.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
					effectTable4.AddFloat("ActorID", 4);
					effectTable4.AddFloat("AnchorActorID", 2);
					// Actor 4 is attached to actor 2 at the deep BaoZha node path below, with
					// AttachByOffsetZero set.
					effectTable4.AddFloat("AttachByOffsetZero", 1);
					effectTable4.AddString("AnchorNode", "Scene Root/ROOT/carbone/MODE/carmode/carbody/car/effect/BaoZha");
					CDArray listenersArray4 = effectTable4.AddArray("Listeners");
					if(listenersArray4 != null) {
					listenersArray4.AddFloat(1);
					listenersArray4.AddFloat(2);
					}
					CDTable effectTable5 = effectsArray.AddTable();
					effectTable5.AddFloat("ID", 7);
					effectTable5.AddFloat("StartTime", 0.875f);
					effectTable5.AddFloat("Duration", 0.125f);
					effectTable5.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsFreeze));
					effectTable5.AddFloat("ActorID", 2);
					effectTable5.AddFloat("FreezeType", 1);
					// IsKeyEffect is set on the freeze, slow-down, animation, camera and two of
					// the property elements (IDs 7, 71, 8, 15, 13, 14). The attach, trigger and
					// sound elements, element 16 and the final element do not set it.
					effectTable5.AddFloat("IsKeyEffect", 1);
					CDTable effectTable6 = effectsArray.AddTable();
					effectTable6.AddFloat("ID", 71);
					effectTable6.AddFloat("StartTime", 0.875f);
					effectTable6.AddFloat("Duration", 0.125f);
					effectTable6.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsSlowDown));
					effectTable6.AddFloat("ActorID", 2);
					// TargetSpeed is a fixed 70, stored as a float like every numeric field here.
					effectTable6.AddFloat("TargetSpeed", 70);
					effectTable6.AddFloat("IsKeyEffect", 1);
					CDTable effectTable7 = effectsArray.AddTable();
					effectTable7.AddFloat("ID", 8);
					effectTable7.AddFloat("StartTime", 0.875f);
					effectTable7.AddFloat("Duration", 0.125f);
					effectTable7.AddFloat("Type", EnumToFloat(EffectElementType.ET_SkeletonAnim));
					effectTable7.AddFloat("ActorID", 2);
					effectTable7.AddFloat("IsKeyEffect", 1);
					effectTable7.AddFloat("AnimID", EnumToFloat(ECraftAnim.FeiTingZhaFei));
					effectTable7.AddFloat("Rewind", 1);
					CDTable effectTable8 = effectsArray.AddTable();
					effectTable8.AddFloat("ID", 9);
					effectTable8.AddFloat("StartTime", 0.875f);
					effectTable8.AddFloat("Duration", 0.125f);
					effectTable8.AddFloat("Type", EnumToFloat(EffectElementType.ET_Trigger));
					effectTable8.AddFloat("ActorID", 2);
					effectTable8.AddFloat("TriggerID", 1);
					CDTable effectTable9 = effectsArray.AddTable();
					effectTable9.AddFloat("ID", 12);
					effectTable9.AddFloat("StartTime", 0.875f);
					effectTable9.AddFloat("Duration", 0.124f);
					effectTable9.AddFloat("Type", EnumToFloat(EffectElementType.ET_PlaySound));
					// The sound element names three actors by ID: 1 as executor, 2 as target and 4
					// as sound source, with distances from 5 to 30.
					effectTable9.AddFloat("ExecutorEffectActorID", 1);
					effectTable9.AddFloat("TargetEffectActorID", 2);
					effectTable9.AddFloat("SoundEffectActorID", 4);
					effectTable9.AddFloat("MinDistance", 5);
					effectTable9.AddFloat("MaxDistance", 30);
					effectTable9.AddString("SoundName", "Prop_BaoZha");
					CDTable effectTable10 = effectsArray.AddTable();
					effectTable10.AddFloat("ID", 13);
					effectTable10.AddFloat("StartTime", 0.875f);
					effectTable10.AddFloat("Duration", 0.125f);
					effectTable10.AddFloat("Type", EnumToFloat(EffectElementType.ET_Property));
					effectTable10.AddFloat("ActorID", 2);
					// PropertyType values 4, 5 and 7 in this effect are plain numbers, whereas
					// PropertyValue in elements 14 and 16 comes from PropFactory.PropType through
					// EnumToFloat.
					effectTable10.AddFloat("PropertyType", 4);
					effectTable10.AddFloat("PropertyValue", 2);
					effectTable10.AddString("RunTimePropertyValue1", "RTTI_EEParamInt1");
					effectTable10.AddFloat("IsKeyEffect", 1);
					CDTable effectTable11 = effectsArray.AddTable();
					effectTable11.AddFloat("ID", 14);
					effectTable11.AddFloat("StartTime", 0.875f);
					effectTable11.AddFloat("Duration", 0.125f);
					effectTable11.AddFloat("Type", EnumToFloat(EffectElementType.ET_Property));
					effectTable11.AddFloat("ActorID", 2);
					effectTable11.AddFloat("PropertyType", 5);
					// Elements 14 and 16 share PropertyType 5 but carry the N2O and HuDun values.
					// Only element 14 adds the runtime value and the key flag.
					effectTable11.AddFloat("PropertyValue", EnumToFloat(PropFactory.PropType.N2O));
					effectTable11.AddString("RunTimePropertyValue1", "RTTI_EEParamInt1");
					effectTable11.AddFloat("IsKeyEffect", 1);
					CDTable effectTable12 = effectsArray.AddTable();
					effectTable12.AddFloat("ID", 15);
					effectTable12.AddFloat("StartTime", 0.875f);
					effectTable12.AddFloat("Duration", 0.125f);
					effectTable12.AddFloat("Type", EnumToFloat(EffectElementType.ET_CameraAnimation));
					effectTable12.AddFloat("ActorID", 2);
					effectTable12.AddString("Camera", mPropSourceStr + "JingTou/JingTou");
					effectTable12.AddString("Animation", "JingTouZhenDong");
					effectTable12.AddFloat("IsKeyEffect", 1);
					CDTable effectTable13 = effectsArray.AddTable();
					effectTable13.AddFloat("ID", 16);
					effectTable13.AddFloat("StartTime", 0.875f);
					effectTable13.AddFloat("Duration", 0.125f);
					effectTable13.AddFloat("Type", EnumToFloat(EffectElementType.ET_Property));
					effectTable13.AddFloat("ActorID", 2);
					effectTable13.AddFloat("PropertyType", 5);
					effectTable13.AddFloat("PropertyValue", EnumToFloat(PropFactory.PropType.HuDun));
					CDTable effectTable14 = effectsArray.AddTable();
					// This element runs from 0 for 1, unlike the impact group. It stores
					// NeedToRecover 1 and RecoverValue 0 alongside PropertyValue 1.
					effectTable14.AddFloat("ID", 1);
					effectTable14.AddFloat("StartTime", 0);
					effectTable14.AddFloat("Duration", 1);
					effectTable14.AddFloat("Type", EnumToFloat(EffectElementType.ET_Property));
					effectTable14.AddFloat("ActorID", 2);
					effectTable14.AddFloat("PropertyType", 7);
					effectTable14.AddFloat("PropertyValue", 1);
					effectTable14.AddFloat("NeedToRecover", 1);
					effectTable14.AddFloat("RecoverValue", 0);
			}
		}
	}
	
	/// <summary>
	/// Builds the scene-object effect whose id is SO_START_ID+SceneObjectFactory.PROPGIVER_START_ID
	/// with no further offset, unlike SO2 to SO4, which add one. Its two elements both run from 0
	/// for the whole 1-unit Duration. One attaches a scene effect to actor 1, and the other sets a
	/// property on actor 1.
	/// </summary>
	protected virtual void CreateEffectSO1 () {
		int id = SO_START_ID+SceneObjectFactory.PROPGIVER_START_ID;
		CDTable table = AddTable ("Effect_"+id);
		if(table != null)
		{
			table.AddFloat("ID", id);
			table.AddString("Name", "获取道具");
			table.AddFloat("Duration", 1);
			CDArray actorsArray = table.AddArray("Actors");
			if(actorsArray != null) {
					CDTable actorTable1 = actorsArray.AddTable();
					actorTable1.AddFloat("ID", 1);
					actorTable1.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
					actorTable1.AddString ("RunTimeID", "RTTI_EATargetID0");
					CDTable actorTable2 = actorsArray.AddTable();
					actorTable2.AddFloat("ID", 2);
					actorTable2.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
					actorTable2.AddString("Source", mPropSourceStr + "DaoJuLiHua/DaoJuLiHua");
					// Hiden and Frozen are written explicitly as 0 here, where the prop effects
					// write 1 or omit them.
					actorTable2.AddFloat("Hiden", 0);
					actorTable2.AddFloat("Frozen", 0);
			}
			CDArray effectsArray = table.AddArray("Effects");
			if(effectsArray != null) {
					CDTable effectTable1 = effectsArray.AddTable();
					effectTable1.AddFloat("ID", 1);
					effectTable1.AddFloat("StartTime", 0);
					effectTable1.AddFloat("Duration", 1);
					effectTable1.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
					effectTable1.AddFloat("ActorID", 2);
					effectTable1.AddFloat("AnchorActorID", 1);
					effectTable1.AddString("AnchorNode", "Scene Root/ROOT/center");
					CDArray listenersArray1 = effectTable1.AddArray("Listeners");
					if(listenersArray1 != null)
					listenersArray1.AddFloat(1);
					CDTable effectTable2 = effectsArray.AddTable();
					effectTable2.AddFloat("ID", 2);
					effectTable2.AddFloat("StartTime", 0);
					effectTable2.AddFloat("Duration", 1);
					effectTable2.AddFloat("Type", EnumToFloat(EffectElementType.ET_Property));
					effectTable2.AddFloat("ActorID", 1);
					// The property's type, value and second value all come as runtime names, so
					// this element carries no fixed PropertyType or PropertyValue.
					effectTable2.AddString("RunTimePropertyType", "RTTI_EEParamInt0");
					effectTable2.AddString("RunTimePropertyValue", "RTTI_EEParamFloat0");
					effectTable2.AddString("RunTimePropertyValue1", "RTTI_EEParamInt1");
			}
		}
	}
	
	/// <summary>
	/// Builds scene-object effect SO_START_ID+PROPEFFECTOR_START_ID+2. It targets a runtime object
	/// as actor 1, and actor 3 is the creator runtime object. CreateEffectSO3 has the same actor
	/// layout and the same four element kinds. The two differ in effect source, animation, anchor
	/// node, PropertyValueExtra and element order.
	/// </summary>
	protected virtual void CreateEffectSO2 () {
		int id = SO_START_ID+SceneObjectFactory.PROPEFFECTOR_START_ID+2;
		CDTable table = AddTable ("Effect_"+id);
		if(table != null)
		{
			table.AddFloat("ID", id);
			table.AddString("Name", "小精灵激活");
			table.AddFloat("Duration", 2);
			CDArray actorsArray = table.AddArray("Actors");
			if(actorsArray != null) {
					CDTable actorTable1 = actorsArray.AddTable();
					actorTable1.AddFloat("ID", 1);
					actorTable1.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_RunTimeObject));
					actorTable1.AddString("RunTimeType", "RTTI_EATargetType0");
					actorTable1.AddString("RunTimeID", "RTTI_EATargetID0");
					CDTable actorTable2 = actorsArray.AddTable();
					actorTable2.AddFloat("ID", 2);
					actorTable2.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
					actorTable2.AddString("Source", mPropSourceStr + "XiaoJingLingActive/XiaoJingLingActive");
					CDTable actorTable3 = actorsArray.AddTable();
					actorTable3.AddFloat("ID", 3);
					actorTable3.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_RunTimeObject));
					actorTable3.AddString("RunTimeType", "RTTI_EACreatorType0");
					actorTable3.AddString("RunTimeID", "RTTI_EACreatorID0");
			}
			CDArray effectsArray = table.AddArray("Effects");
			if(effectsArray != null) {
					CDTable effectTable1 = effectsArray.AddTable();
					effectTable1.AddFloat("ID", 1);
					effectTable1.AddFloat("StartTime", 0);
					effectTable1.AddFloat("Duration", 1);
					effectTable1.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
					effectTable1.AddFloat("ActorID", 2);
					effectTable1.AddFloat("AnchorActorID", 1);
					effectTable1.AddString("AnchorNode", "Scene Root/ROOT/center");
					CDArray listenersArray1 = effectTable1.AddArray("Listeners");
					if(listenersArray1 != null)
					listenersArray1.AddFloat(1);
					// Variable names and IDs cross here: effectTable4 has ID 2 and effectTable2
					// has ID 4.
					CDTable effectTable4 = effectsArray.AddTable();
					effectTable4.AddFloat("ID", 2);
					effectTable4.AddFloat("StartTime", 0);
					effectTable4.AddFloat("Duration", 1);
					effectTable4.AddFloat("Type", EnumToFloat(EffectElementType.ET_SkeletonAnim));
					effectTable4.AddFloat("ActorID", 1);
					effectTable4.AddFloat("IsKeyEffect", 1);
					effectTable4.AddFloat("AnimID", EnumToFloat(ECraftAnim.FeiTingZhen));
					effectTable4.AddFloat("Rewind", 1);
					CDTable effectTable2 = effectsArray.AddTable();
					effectTable2.AddFloat("ID", 4);
					effectTable2.AddFloat("StartTime", 0);
					effectTable2.AddFloat("Duration", 1);
					effectTable2.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsFreeze));
					effectTable2.AddFloat("ActorID", 1);
					effectTable2.AddFloat("FreezeType", 1);
					effectTable2.AddFloat("IsKeyEffect", 1);
					CDTable effectTable3 = effectsArray.AddTable();
					effectTable3.AddFloat("ID", 100);
					// Starts at 0.01 and lasts 0.99, so it ends at 1.00 with the elements that run
					// from 0 for 1, but begins 0.01 after them.
					effectTable3.AddFloat("StartTime", 0.01f);
					effectTable3.AddFloat("Duration", 0.99f);
					effectTable3.AddFloat("Type", EnumToFloat(EffectElementType.ET_Property));
					effectTable3.AddFloat("ActorID", 1);
					effectTable3.AddFloat("PropertyType", 2);
					effectTable3.AddFloat("PropertyValue", 0);
					// PropertyValueExtra is 6 here and 10 in CreateEffectSO3; PropertyType 2 and
					// PropertyValue 0 are the same in both.
					effectTable3.AddFloat("PropertyValueExtra", 6);
					// PropExecutor 3 matches the ID of the creator actor defined in Actors above.
					effectTable3.AddFloat("PropExecutor", 3);
					effectTable3.AddString("RunTimePropertyValue1", "RTTI_EEParamInt1");
			}
		}
	}
	
	/// <summary>
	/// Builds scene-object effect SO_START_ID+PROPEFFECTOR_START_ID+3 with the same three actors as
	/// SO2 but a different scene-effect source. Here the freeze element comes first, and the attach
	/// anchor is carbone rather than center.
	/// </summary>
	protected virtual void CreateEffectSO3 () {
		int id = SO_START_ID+SceneObjectFactory.PROPEFFECTOR_START_ID+3;
		CDTable table = AddTable ("Effect_"+id);
		if(table != null)
		{
			table.AddFloat("ID", id);
			table.AddString("Name", "大旋风");
			table.AddFloat("Duration", 2);
			CDArray actorsArray = table.AddArray("Actors");
			if(actorsArray != null) {
					CDTable actorTable1 = actorsArray.AddTable();
					actorTable1.AddFloat("ID", 1);
					actorTable1.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_RunTimeObject));
					actorTable1.AddString("RunTimeType", "RTTI_EATargetType0");
					actorTable1.AddString("RunTimeID", "RTTI_EATargetID0");
					CDTable actorTable2 = actorsArray.AddTable();
					actorTable2.AddFloat("ID", 2);
					actorTable2.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
					actorTable2.AddString("Source", mPropSourceStr + "XiaoXuanFeng/XiaoXuanFeng");
					CDTable actorTable3 = actorsArray.AddTable();
					actorTable3.AddFloat("ID", 3);
					actorTable3.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_RunTimeObject));
					actorTable3.AddString("RunTimeType", "RTTI_EACreatorType0");
					actorTable3.AddString("RunTimeID", "RTTI_EACreatorID0");
			}
			CDArray effectsArray = table.AddArray("Effects");
			if(effectsArray != null) {
					CDTable effectTable1 = effectsArray.AddTable();
					effectTable1.AddFloat("ID", 1);
					effectTable1.AddFloat("StartTime", 0);
					effectTable1.AddFloat("Duration", 1);
					effectTable1.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsFreeze));
					effectTable1.AddFloat("ActorID", 1);
					effectTable1.AddFloat("IsKeyEffect", 1);
					CDTable effectTable2 = effectsArray.AddTable();
					effectTable2.AddFloat("ID", 2);
					effectTable2.AddFloat("StartTime", 0);
					effectTable2.AddFloat("Duration", 1);
					effectTable2.AddFloat("Type", EnumToFloat(EffectElementType.ET_SkeletonAnim));
					effectTable2.AddFloat("ActorID", 1);
					effectTable2.AddFloat("IsKeyEffect", 1);
					effectTable2.AddFloat("AnimID", EnumToFloat(ECraftAnim.FeiTingChuiQi));
					effectTable2.AddFloat("Rewind", 1);
					CDTable effectTable3 = effectsArray.AddTable();
					effectTable3.AddFloat("ID", 3);
					effectTable3.AddFloat("StartTime", 0);
					effectTable3.AddFloat("Duration", 1);
					effectTable3.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
					effectTable3.AddFloat("ActorID", 2);
					effectTable3.AddFloat("AnchorActorID", 1);
					// This anchor is "Scene Root/ROOT/carbone", where the other single attach
					// elements in this file use ".../center" or a deeper path.
					effectTable3.AddString("AnchorNode", "Scene Root/ROOT/carbone");
					CDArray listenersArray3 = effectTable3.AddArray("Listeners");
					if(listenersArray3 != null)
					listenersArray3.AddFloat(1);
					CDTable effectTable4 = effectsArray.AddTable();
					effectTable4.AddFloat("ID", 100);
					effectTable4.AddFloat("StartTime", 0.01f);
					effectTable4.AddFloat("Duration", 0.99f);
					effectTable4.AddFloat("Type", EnumToFloat(EffectElementType.ET_Property));
					effectTable4.AddFloat("ActorID", 1);
					effectTable4.AddFloat("PropertyType", 2);
					effectTable4.AddFloat("PropertyValue", 0);
					effectTable4.AddFloat("PropertyValueExtra", 10);
					effectTable4.AddFloat("PropExecutor", 3);
					effectTable4.AddString("RunTimePropertyValue1", "RTTI_EEParamInt1");
			}
		}
	}
	
	/// <summary>
	/// Builds zone effect SO_START_ID+ZONEEFFECTOR_START_ID+1 with one runtime-object actor and one
	/// zone element. The table and the element both use Duration -1, a value no other effect in
	/// this file uses.
	/// </summary>
	protected virtual void CreateEffectSO4 () {
		int id = SO_START_ID+SceneObjectFactory.ZONEEFFECTOR_START_ID+1;
		CDTable table = AddTable ("Effect_"+id);
		if(table != null)
		{
			table.AddFloat("ID", id);
			table.AddString("Name", "水面（地形效果)");
			table.AddFloat("Duration", -1);
			CDArray actorsArray = table.AddArray("Actors");
			if(actorsArray != null) {
					CDTable actorTable1 = actorsArray.AddTable();
					actorTable1.AddFloat("ID", 1);
					actorTable1.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_RunTimeObject));
					actorTable1.AddString("RunTimeType", "RTTI_EATargetType0");
					actorTable1.AddString("RunTimeID", "RTTI_EATargetID0");
			}
			CDArray effectsArray = table.AddArray("Effects");
			if(effectsArray != null) {
					CDTable effectTable1 = effectsArray.AddTable();
					effectTable1.AddFloat("ID", 1);
					effectTable1.AddFloat("StartTime", 0);
					effectTable1.AddFloat("Duration", -1);
					effectTable1.AddFloat("Type", EnumToFloat(EffectElementType.ET_ZoneEffect));
					effectTable1.AddFloat("ActorID", 1);
					// OnlyForHost and ControlParticle are flags written as 1.
					effectTable1.AddFloat("OnlyForHost", 1);
					effectTable1.AddFloat("EffectAttachType", EnumToFloat(ZoneEffectAttachType.ZEAT_Terrain));
					// EffectName and SoundName are complete paths, not built on mPropSourceStr as
					// the prop effect sources are.
					effectTable1.AddString("EffectName", "Effect/Craft/JianShuiHua/JianShuiHua");
					effectTable1.AddString("SoundName", "Zone/Zone_JianShuiHua");
					effectTable1.AddFloat("TerrainHeightLimit", 2);
					effectTable1.AddFloat("ControlParticle", 1);
					// The speed bounds (30 and 350) and particle bounds (0 and 10) are stored as
					// independent floats; nothing here checks that each floor stays below its
					// ceiling.
					effectTable1.AddFloat("SpeedFloor", 30);
					effectTable1.AddFloat("SpeedCeiling", 350);
					effectTable1.AddFloat("ParticleFloor", 0);
					effectTable1.AddFloat("ParticleCeiling", 10);
					// PrePlay is 0.2 here, where Prop15 writes 1.
					effectTable1.AddFloat("PrePlay", 0.2f);
			}
		}
	}
}
