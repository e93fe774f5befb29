/*
 * Runs one race car's state and presentation around its physics and AI object. The constructor
 * builds the rigidbody, AI, controller, behaviour component, notifier and tail unit for a player
 * or an AI car. Update then runs each frame in a fixed order: controller input, AI step, character
 * animation, effects, shadow fade, sounds, reflection, invincibility blink, freeze timer and drift
 * checks. Item effects set flags that Update later times out: losing collision starts a timed
 * shadow phase with body color fades, and freezing locks input and blinks the model until MeltCar
 * undoes it. Speed-up effect ids are kept in fields so a freeze or a drift end can delete them,
 * and sounds, shadow, character and pet are released in Destroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CarPhy;

[Serializable]
public class CraftBase : CraftObject {
	
	/// <summary>
	/// Shown speed that maps to the top engine pitch in UpdateCraftSound: a shown speed of 300
	/// gives 300/300*0.4+0.6 = 1.0.
	/// </summary>
	[NonSerialized]
	public const int MAX_SPEED_VAL = 300;
	
	/// <summary>
	/// Multiplier from the AI's CurrentSpeed to the shown speed, so a CurrentSpeed of 50 shows as
	/// 150.
	/// </summary>
	[NonSerialized]
	public const int SPEED_FACTOR = 3;

	/// <summary>
	/// Body _Color restored when the shadow phase ends, and the fade target during its last
	/// UN_COLLISION_TIME_HALF seconds.
	/// </summary>
	[NonSerialized]
	public static readonly Color SHADOW_SET_COLOR_START = new Color(1f, 1f, 1f, 1f);
	
	/// <summary>
	/// Counterpart used on the _Emission property when cube map updating is disabled in the quality
	/// settings.
	/// </summary>
	[NonSerialized]
	public static readonly Color LOW_SHADOW_SET_COLOR_START = new Color(1f, 1f, 1f, 1f);
	
	/// <summary>
	/// Color the body fades toward during the first UN_COLLISION_TIME_HALF seconds of the shadow
	/// phase.
	/// </summary>
	[NonSerialized]
	public static readonly Color SHADOW_SET_COLOR_END = new Color(1f, 1f, 1f, 1f);		
	
	/// <summary>
	/// Tint put on the character's material when a shadow phase starts.
	/// </summary>
	[NonSerialized]
	public static readonly Color SHADOW_SET_CHARACTER_COLOR_END = new Color(1f, 1f, 1f, 0.6f);
	
	/// <summary>
	/// Engine pitch starts at MIN_ENGINE_PITCH and rises by up to VOL_ENGINE_PITCH at
	/// MAX_SPEED_VAL; MAX_ENGINE_PITCH only caps the decayed pitch used while the car is not
	/// moving.
	/// </summary>
	[NonSerialized]
	protected const float MAX_ENGINE_PITCH = 1f;
	[NonSerialized]
	protected const float MIN_ENGINE_PITCH = 0.6f;
	/// <summary>
	/// Volumes given to the engine, drift and hinder sounds when CreateSound makes them.
	/// </summary>
	[NonSerialized]
	protected const float VOLUME_ENGINE = 0.8f;
	[NonSerialized]
	protected const float VOLUME_DIRFT = 0.8f;
	[NonSerialized]
	protected static readonly float VOL_ENGINE_PITCH = 0.4f;
	
	[NonSerialized]
	public const int CP_CHANGE_COUNT = 30;
	
	[NonSerialized]
	public static readonly Color REDSTAR_COLOR = new Color(1f, 0.07f, 0, 0.7f);

  /// <summary>
  /// Shadow phase length in seconds; SetCanCollision and SetExtraShadow overwrite it each time a
  /// phase starts.
  /// </summary>
  public float UN_COLLISION_TIME = 10f;
  /// <summary>
  /// Length of the color fade at each end of the shadow phase.
  /// </summary>
  public float UN_COLLISION_TIME_HALF = 1f;

  protected Player mPlayer;

  protected AIBase mCarAi;

  protected bool mEnable = true;

  protected CraftBehaviour mCarftBehaviour;

  /// <summary>
  /// A false value marks the shadow phase; mNoCollisionTimePass counts seconds into it and is reset
  /// when a phase starts or ends.
  /// </summary>
  protected bool mCanCollision = true;

  protected float mNoCollisionTimePass;

  /// <summary>
  /// Filled by FindBodyRenderer: the main body first, then one per wheel child, then the lights;
  /// color and shader changes go to all of them.
  /// </summary>
  protected List<MeshRenderer> mCarBodyRenderer = new List<MeshRenderer>();

  protected SkinnedMeshRenderer mCharacterBodyRenderer;

  protected CarPhyNotify mCarPhyNotify;

  protected TailUnit mTailUnit;

  protected LocalEnvironmentData mReflectionData;

  /// <summary>
  /// Last state passed to SetDriftState; Update and UpdateCraftSound compare it to DRIFT every
  /// frame.
  /// </summary>
  protected ECAR_STATE mDriftState = ECAR_STATE.NORMAL;

  protected ControllerBase mController;

  protected CraftShadow mShadow;

  protected bool mPlayPlayerAnim;

  protected bool mPlayCraftEffect;

  protected bool mPreCreateEffect;

  /// <summary>
  /// Gates UpdateCraftSound and the pause and resume calls; SetCraftSound sets it.
  /// </summary>
  protected bool mPlayCraftSound;

  protected Sound mEngineSound;

  protected ESndGameSound mEngineType;

  protected Sound mDriftSound;

  protected Sound mSpeedUpSound;

  protected Sound mSceneSpeedUpSound;

  protected Sound mSmallJetSound;

  protected Sound mShadowSound;

  protected Sound mDestroyHinder;

  /// <summary>
  /// Set by PauseSound and cleared by ResumeSound; while it is set, UpdateCraftSound leaves all
  /// sounds alone.
  /// </summary>
  protected bool mPauseGame;

  /// <summary>
  /// True when the pet's drift speed-up skill ratio is above zero; only SetupCarSpeedupMul, run for
  /// player cars, sets it.
  /// </summary>
  protected bool mDriftSpeedUp;

  protected CharacterObject mCharacterObject;

  protected PetObject mPetObject;

  protected CarWheel mCarWheel;

  public float N2OFactor = 2f;

  protected float mAxisOffset;

  private LensFlareCtrl mLensCtrl;

  private PhsType mPhsType;

  protected float mPreSpeed;

  protected float mWingTailSpeed = 200f;
  
  /// <summary>
  /// Ids of live speed-up effects from ShowSpeedUpEffect; 0 means none, which StopSpeedUpEffect and
  /// the drift speed-up methods test.
  /// </summary>
  private int mSpeedUpId;
  
  private int mSceneSpeedUpId;
  
  private int mSmallJetId;
  
  private int mCollisionSpeedId;
  
  private int mDriftSpeedId;

  /// <summary>
  /// While frozen, Update adds each frame's time to mFreezeTime and calls MeltCar once it passes
  /// FREEZE_TIME.
  /// </summary>
  protected bool mFreeze;

  protected float mFreezeTime;

  /// <summary>
  /// Starts at 1 second; FreezeCar sets it to 1.5 plus skill bonuses only for non-host players, and
  /// that value then holds for later freezes.
  /// </summary>
  protected float FREEZE_TIME = 1f;

  /// <summary>
  /// mInvincibleVisible is the visibility shown at the next blink toggle, and mLastInvincibleTime
  /// the time of the last toggle.
  /// </summary>
  protected bool mInvincible;

  protected float mInvincibleTimePass;

  protected bool mInvincibleVisible;

  protected float mLastInvincibleTime;

  protected CraftBase(Transform tranform, CraftData craftData, int phsType)
      :base(tranform, craftData) {
    Transform vTranform = tranform.Find("Scene Root/ROOT/carbone/MODE");

    // CreateController is virtual, so an override runs here, before a subclass's own constructor
    // body; mController must exist before InitTarget below and before any Update.
    mController = this.CreateController();

    mPhsType = (PhsType)phsType;
    // A player car keeps an existing Rigidbody's settings and only configures one it adds, while
    // an AI car below reconfigures it either way; in both cases the body is handed to the AI
    // object.
    if (phsType == (int)PhsType.Player)
    {
      Rigidbody vRigidbod = tranform.gameObject.GetComponent<Rigidbody>();
      if (!vRigidbod)
      {
        vRigidbod = tranform.gameObject.AddComponent<Rigidbody>();
        vRigidbod.mass = 1;
        vRigidbod.drag = 0;
        vRigidbod.angularDrag = 0;
        vRigidbod.useGravity = false;
        vRigidbod.isKinematic = false;
        vRigidbod.interpolation = RigidbodyInterpolation.Interpolate;
        vRigidbod.collisionDetectionMode = CollisionDetectionMode.Discrete;
        vRigidbod.constraints = RigidbodyConstraints.FreezeAll;
      }

      // Only player cars get lens control, the controller prefab, wheels, an engine type and
      // sounds; for AI cars mLensCtrl and mCarWheel stay null, which the update and effect code
      // check.
      mLensCtrl = new LensFlareCtrl();
      mLensCtrl.CreateCtrl(GetNative());
      GameObject vCarController = ObjectLoader.LoadGameObject("CarController/Controller");
      if (!vCarController) DebugLog.Error("Missing Controller");
      vCarController.transform.parent = GetCarNode();
      // The loaded prefab is renamed and placed at the car node's origin.
      vCarController.name = "Controller";
      vCarController.transform.localPosition = Vector3.zero;
      this.SetCenterOffset(CraftBase.MIN_ENGINE_PITCH);
      mCarWheel = new CarWheel(this);
      mCarAi = new CarCPPlayer(tranform, vRigidbod);
      
      this.SetupEngine(craftData);
      this.CreateSound(); 
    }
    else if (phsType == (int)PhsType.AI)
    {
      Rigidbody vRigidbod = tranform.gameObject.GetComponent<Rigidbody>();
      if (!vRigidbod)
        vRigidbod = tranform.gameObject.AddComponent<Rigidbody>();
      vRigidbod.mass = 1;
      vRigidbod.drag = 0;
      vRigidbod.angularDrag = 0;
      vRigidbod.useGravity = false;
      vRigidbod.isKinematic = false;
      vRigidbod.interpolation = RigidbodyInterpolation.Interpolate;
      vRigidbod.collisionDetectionMode = CollisionDetectionMode.Discrete;
      vRigidbod.constraints = RigidbodyConstraints.FreezeAll;

      mCarAi = new CarCPAI(tranform, vRigidbod);

      // AI cars get a marker effect 3.5 units above the car root, parented to it so it follows the
      // car.
      GameObject vEffectGO = ObjectLoader.LoadGameObject("Effect/Race/CarPoint/CarPoint");
      if (vEffectGO) {
        vEffectGO.transform.parent = this.GetNative();
        vEffectGO.transform.localPosition = new Vector3(0, 3.5f, 0);
        vEffectGO.transform.localRotation = Quaternion.identity;
      }
    }
	// Controller targets are set up after the AI is created for both car types; mCarAi stays
	// null for any other physics type.
	if (mController != null) mController.InitTarget();
    // The behaviour component is only added when a BoxCollider exists in the hierarchy; without
    // one the car has no CraftBehaviour.
    BoxCollider vCollider = tranform.gameObject.GetComponentInChildren<BoxCollider>();
    if (vCollider)
    {
      mCarftBehaviour = tranform.gameObject.GetComponent<CraftBehaviour>();
      if (!mCarftBehaviour) {
        mCarftBehaviour = tranform.gameObject.AddComponent<CraftBehaviour>();
      }
      // An existing component, as a new one, is initialized with this craft as its owner.
      mCarftBehaviour.Initialize(this);
    }
    else Debug.Log("Missing Collider " + tranform.name);

    // The notifier must exist before it is given to the AI, and SetupCarSpeedupMul needs mCarAi,
    // so these steps come after the branches above.
    mCarPhyNotify = new CarPhyNotify();
    mCarPhyNotify.Initialize(this);
    if (mCarAi != null) mCarAi.SetNotify(mCarPhyNotify);
	if(phsType == (int)PhsType.Player) this.SetupCarSpeedupMul();
    mTailUnit = new TailUnit();

    // mPlayCraftEffect is still false at this point, so this call deletes the WeiYan effect.
    this.SetCraftEffect(mPlayCraftEffect);
    // Renderers are gathered once the model hierarchy is in place; the character's renderer is
    // found later by SetCharacter.
    this.FindBodyRenderer();
  }
	
	public virtual bool IsEnable() {
		return mEnable;
	}
	
	public virtual void SetEnable(bool enable) {
		mEnable = enable;
		// Disabling also hides the car through ShowFeature(false); enabling leaves visibility as
		// it is.
		if (!mEnable) ShowFeature(false);
	}
	
	/// <summary>
	/// Showing starts the tail unit with the skidmarks prefab, and hiding terminates it.
	/// </summary>
	public virtual void SetShowDrift(bool show) {
		mTailUnit.SetShowDrift(show);
		if (show) mTailUnit.Initialize("Effect/Craft/Skidmarks/Skidmarks", this);
		else mTailUnit.Terminate();
	}
	
	/// <summary>
	/// Only the host player reacts. The first body renderer's reflect color seeds the environment
	/// data, and Update then calls its LateUpdate and copies its current color to every body
	/// renderer through UpdateReflection. The SuiDao tag picks data 1001, suspends weather and sets
	/// the lens to SuiDao; any other tag picks 1002, resumes weather and returns the lens to
	/// Normal; both refresh the real-time cube map.
	/// </summary>
	public virtual void OnTagChange(String tag) {
    if (GetPlayer().IsHost()) {
        // Without a body renderer there is no material to read, so the tag change is ignored.
        if (mCarBodyRenderer.Count == 0) return;
		    Material vMaterial = mCarBodyRenderer[0].material;
		    if (!vMaterial) return;
		    if ("SuiDao" == tag) {
          mReflectionData = Singleton<EnvironmentEffectManager>.Instance().GetLocalStaticEnvironmentEffectData(1001);
          if (mReflectionData != null) {
				    mReflectionData.SetCurrentColor(vMaterial.GetColor("_ReflectColor"));
				    mReflectionData.Play();
			    }
			    Singleton<SceneDirectorManager>.Instance().Suspend(ESCENE_EFFECT_CONTROL_TYPE.Weather);
				RealTimeCubeMapManager.Instance().UpdateCubeMap();
				if (mLensCtrl != null)mLensCtrl.UpdateState(ELENS_STATE.SuiDao);
		    }
		    else {
			    mReflectionData = Singleton<EnvironmentEffectManager>.Instance().GetLocalStaticEnvironmentEffectData(1002);
			    if (mReflectionData != null) {
				    mReflectionData.SetCurrentColor(vMaterial.GetColor("_ReflectColor"));
				    mReflectionData.Play();
			    }
			    Singleton<SceneDirectorManager>.Instance().Resume(ESCENE_EFFECT_CONTROL_TYPE.Weather);
				RealTimeCubeMapManager.Instance().UpdateCubeMap();
				if (mLensCtrl != null) mLensCtrl.UpdateState(ELENS_STATE.Normal);
		    }
      }
	}

	private void UpdateReflection() {
    if (mReflectionData != null)
      SetCarBodyColor("_ReflectColor", mReflectionData.GetCurrentColor());
   }
	
	/// <summary>
	/// Renderer.material gives each renderer its own material instance, so the color change stays
	/// on this car; null entries are skipped.
	/// </summary>
	private void SetCarBodyColor(String paramName, Color color) {
		for (int i = 0; i < mCarBodyRenderer.Count; i ++)
      if (mCarBodyRenderer[i])
      		mCarBodyRenderer[i].material.SetColor(paramName, color);
	}
	
	private void SetCarShader(Shader shader) {
	  for (int i = 0; i < mCarBodyRenderer.Count; i++)
        if (mCarBodyRenderer[i])
		    mCarBodyRenderer[i].material.shader = shader;
	}
	
	private void SetCharacterBodyColor(Color color) {
		if (mCharacterBodyRenderer) mCharacterBodyRenderer.material.color = color;
	}
	
	private void SetCharacterShader(Shader shader) {
		if (mCharacterBodyRenderer) mCharacterBodyRenderer.material.shader = shader;
	}

	/// <summary>
	/// With no tail unit the call returns before recording the state, so Update's drift checks keep
	/// seeing the old state.
	/// </summary>
	public virtual void SetDriftState(bool justBegin, bool justEnd, ECAR_STATE state) {
		if (mTailUnit == null) return;
		mDriftState = state;
		mTailUnit.SetDriftState(justBegin, justEnd);
	}

	/// <summary>
	/// Converts the world hit point into car-node space and reports a crash to the combo collector;
	/// the rotation looks along the car node's world position vector.
	/// </summary>
	public virtual void CollisionFire(Vector3 collisionPoint) {
		if (!GetCarNode()) return;
		CollisionFire(GetCarNode().InverseTransformPoint(collisionPoint), Quaternion.LookRotation(GetCarNode().position));
		ComboDataCollector.Instance().OnCraftCrash();
	}
	
	/// <summary>
	/// Loads a new effect object for each hit and parents it to the car node; when the prefab fails
	/// to load, no sound plays either.
	/// </summary>
	public virtual void CollisionFire(Vector3 localPos, Quaternion localRotate) {
		GameObject vEffect = ObjectLoader.LoadGameObject("Effect/Craft/PengZhuang/PengZhuang");
		if (!vEffect)
			return;
		
		Singleton<SoundManager>.Instance().PlaySound(ESndGameSound.Collided);
		vEffect.transform.parent = GetCarNode();
		vEffect.transform.localPosition = localPos;
		vEffect.transform.localRotation = localRotate;
	}
	
	/// <summary>
	/// Ignored unless the AI exists and has control, so nothing changes while waiting for start.
	/// Both directions reset the timer. Turning collision off with a player attached starts the
	/// shadow phase: the length is 10 plus the character and pet ShadowTimeAdd ratios (ratios 2 and
	/// 1.5 give 13.5 seconds), with the lens shadow state, its sound, and the character shader and
	/// tint. Turning it on only stops the shadow sound; UpdateShadowSet resets the colors.
	/// </summary>
	public virtual void SetCanCollision(bool collision) {
		if (mCarAi != null && mCarAi.EnableControl) {
			mCanCollision = collision;
			mNoCollisionTimePass = 0;
			if (!collision) {
				if (mPlayer != null) {
					float extratShadowTime = 0;
					extratShadowTime += CharacterManager.Instance().GetCurCharacterSkillRatio(ESkillType.ST_ShadowTimeAdd);
					extratShadowTime += PetManager.Instance().GetCurPetSkillRatio(ESkillType.ST_ShadowTimeAdd);
					UN_COLLISION_TIME = 10f + extratShadowTime;
					mPlayer.UpdateUseItemCount();
					if (mLensCtrl != null) {
						mLensCtrl.UpdateState(ELENS_STATE.Shadow);
						if (mShadowSound != null) mShadowSound.Play(ESndGameSound.Prop_Shadow);
					}
					SetCharacterShader(Shader.Find("FendaVex/MultiPlantForCar"));
					SetCharacterBodyColor(SHADOW_SET_CHARACTER_COLOR_END);
					AchievementCollector.Instance().IncAndSyncAchieveData(EAchvDataType.DT_UseShadowCnt, 1);
				}
			} else {
				if (mShadowSound != null) mShadowSound.Stop();
			}
		}
	}
	
	/// <summary>
	/// Starts a free shadow phase from the pet's GetShadowFree skill, using the ratio itself as the
	/// length, so a ratio of 4 gives 4 seconds. Skipped when a phase is already running or the
	/// ratio is zero or less.
	/// </summary>
	public virtual void SetExtraShadow() {
		if (!mCanCollision) return;
		float extraTime = PetManager.Instance().GetCurPetSkillRatio(ESkillType.ST_GetShadowFree);
		if (extraTime <= 0) return;
		if (mCarAi != null && mCarAi.EnableControl) {
			mCanCollision = false;
			mNoCollisionTimePass = 0;
			if (mPlayer != null) {
				UN_COLLISION_TIME = extraTime;
				if (mLensCtrl != null) {
					mLensCtrl.UpdateState(ELENS_STATE.Shadow);
					if (mShadowSound != null) mShadowSound.Play(ESndGameSound.Prop_Shadow);
				}
				SetCharacterShader(Shader.Find("FendaVex/MultiPlantForCar"));
				SetCharacterBodyColor(SHADOW_SET_CHARACTER_COLOR_END);
				// Unlike SetCanCollision, this path marks an item as in use and triggers the pet
				// skill instead of counting an item use.
				SetUsingItem(true);
				PetSkillTrigger.Instance().TriggerPetSkill(ESkillType.ST_GetShadowFree);
			}
		}
	}
	
	public virtual bool CanCollision() {
		return mCanCollision;
	}
	
	public virtual ControllerBase GetController() {
		return mController;
	}
	
	public virtual void SetController(ControllerBase controller) {
		mController = controller;
	}
	
	public virtual void SetFinishMatch(bool finish) {
		if (mController != null) mController.SetFinishMatch(finish);
	}
	
	public virtual bool IsFinishMatch() {
		return mController != null ? mController.IsFinishMatch() : false;
	}
	
	/// <summary>
	/// Starting item use also plays the UseItem character animation; Update clears the flag once
	/// that animation stops or a finish or speed-up takes over.
	/// </summary>
	public virtual void SetUsingItem(bool usingItem) {
		if (mController != null) {
			mController.SetUsingItem(usingItem);
			if (usingItem) PlayCharacterAnim(ECharacterAnimType.UseItem);
		}
	}
	
	public virtual bool IsUsingItem() {
		return mController != null ? mController.IsUsingItem() : false;
	}
	
	public virtual void SetVelocity(Vector3 vel) {
	}
	
	public virtual void SetOnceOnlyForce(Vector3 vec)
	{
	}
	
	/// <summary>
	/// Moves the MODE node to the given local height, keeping its x and z.
	/// </summary>
	private void AdjustAxis(float offset) {
		Transform vCarNode = FindNode("Scene Root/ROOT/carbone/MODE");
		if (vCarNode) {
			Vector3 vPos = vCarNode.localPosition;
			vPos.y = offset;
			vCarNode.localPosition = vPos;
		}
	}
	
	private Transform GetCharacterSeat() {
		Transform vCarRoot = GetCarMain();
		return vCarRoot ? vCarRoot.Find("PlayerSeat") : null;
	}
	
	/// <summary>
	/// Seats the character at PlayerSeat under the car main node with an identity local transform,
	/// and AI cars switch it to a mesh filter. A null character or a missing seat logs an error and
	/// changes nothing.
	/// </summary>
	public virtual void SetCharacter(CharacterObject co)
	{
	  if (co == null) {
		DebugLog.Error("Set Null Character to car");
		return;
	  }
	  Transform vSeat = GetCharacterSeat();
	  if (!vSeat) {
		DebugLog.Error("Missing Seat!!!!");
		return;
	  }
	  mCharacterObject = co;
	  mCharacterObject.SetParent(vSeat);
	  mCharacterObject.SetLocalPRS(Vector3.zero, Quaternion.identity, Vector3.one);
	  if (PhsType.AI == mPhsType)
		  mCharacterObject.ToMeshFilter();
	  FindCharacterRenderer();
	}
 
	/// <summary>
	/// A null pet or a missing pet node logs an error and leaves mPetObject as it was; AI cars
	/// switch the pet to a mesh filter.
	/// </summary>
	public virtual void SetPet(PetObject po) 
	{
      if (po == null) {
        DebugLog.Error("Set Null Pet to car");
        return;
      }
      Transform petTr = GetPetNode();
      if (!petTr) {
        DebugLog.Error("Missing Pet!!!!");
        return;
      }
      Debug.LogWarning("Pet Node Pos = " + petTr.localPosition);
      mPetObject = po;
      mPetObject.SetParent(petTr);
      mPetObject.AttachToCraftObject(this);
      if (PhsType.AI == mPhsType)
        mPetObject.ToMeshFilter();
    }
 
	public virtual void PlayCharacterAnim(ECharacterAnimType playAnim)
	{
	  if (mCharacterObject == null) return;
	  mCharacterObject.PlayAnimSmooth(playAnim);
	}
 
	public virtual void PlayPetAnim(EPetAnimType playAnim)
	{
	  if (mPetObject == null) return;
	  mPetObject.PlayAnimSmooth(playAnim);
	}

	/// <summary>
	/// Releases in order: controller reference, lens control, tail unit, character and pet, every
	/// sound, the shadow, and finally the base object.
	/// </summary>
	public override void Destroy()
	{
      mController = null;
      mCarftBehaviour = null;
      if (mLensCtrl != null) mLensCtrl.Destroy();
      if (mTailUnit != null) {
        mTailUnit.Terminate();
        mTailUnit = null;
      }
      if (mCharacterObject != null) mCharacterObject.Destroy();
      if (mPetObject != null) mPetObject.Destroy();
      this.DeleteSound();
      this.DeleteShadow();
 	 
      base.Destroy();
	}
	
	public virtual Vector4 GetCurrentTerrainColor() {
		return Vector4.zero;
	}
	
	/// <summary>
	/// Plays only when this car has sounds (player cars, or after SetCraftSound(true)) and the
	/// sound setting is on.
	/// </summary>
	public virtual void DestroyHinder() {
		if (mDestroyHinder != null && PlayerSetting.mSoundOn) mDestroyHinder.Play(ESndGameSound.DestroyHinder);
	}
 
	/// <summary>
	/// Creates only the missing sound objects, so a repeated call keeps the existing ones; the
	/// boost, jet and shadow sounds start stopped, while engine, drift and hinder get their
	/// volumes.
	/// </summary>
	protected virtual void CreateSound() {
		if (mEngineSound == null)
			mEngineSound = Singleton<SoundManager>.Instance().CreateSound(GetNativeObj());
		if (mEngineSound != null)
			mEngineSound.SetVolume(VOLUME_ENGINE);
		if (mSpeedUpSound == null)
			mSpeedUpSound = Singleton<SoundManager>.Instance().CreateSound(GetNativeObj());
		if (mSpeedUpSound != null)
			mSpeedUpSound.Stop();
		if (mSceneSpeedUpSound == null)
			mSceneSpeedUpSound = Singleton<SoundManager>.Instance().CreateSound(GetNativeObj());
		if (mSceneSpeedUpSound != null)
			mSceneSpeedUpSound.Stop();
		if (mSmallJetSound == null)
			mSmallJetSound = Singleton<SoundManager>.Instance().CreateSound(GetNativeObj());
		if (mSmallJetSound != null)
			mSmallJetSound.Stop();
		if (mShadowSound == null)
			mShadowSound = Singleton<SoundManager>.Instance().CreateSound(GetNativeObj());
		if (mShadowSound != null)
			mShadowSound.Stop();
		if (mDriftSound == null)
			mDriftSound = Singleton<SoundManager>.Instance().CreateSound(GetNativeObj());
		if (mDriftSound != null)
			mDriftSound.SetVolume(VOLUME_DIRFT);
		if (mDestroyHinder == null)
			mDestroyHinder = Singleton<SoundManager>.Instance().CreateSound(GetNativeObj());
		if (mDestroyHinder != null)
			mDestroyHinder.SetVolume(VOLUME_DIRFT);
	}
 
	/// <summary>
	/// Deletes and nulls every sound; later play calls then do nothing because they check for null.
	/// </summary>
	protected virtual void DeleteSound() {
		if (mEngineSound != null) {
			mEngineSound.Delete();
			mEngineSound = null;
		}
		if (mDriftSound != null) {
			mDriftSound.Delete();
			mDriftSound = null;
		}
		if (mSpeedUpSound != null) {
			mSpeedUpSound.Delete();
			mSpeedUpSound = null;
		}
		if (mSceneSpeedUpSound != null) {
			mSceneSpeedUpSound.Delete();
			mSceneSpeedUpSound = null;
		}
		if (mSmallJetSound != null) {
			mSmallJetSound.Delete();
			mSmallJetSound = null;
		}
		if (mShadowSound != null) {
			mShadowSound.Delete();
			mShadowSound = null;
		}
		if (mDestroyHinder != null) {
			mDestroyHinder.Delete();
			mDestroyHinder = null;
		}
	}

  /// <summary>
  /// Each effect is created and deleted at once, and mPreCreateEffect then blocks any further run.
  /// </summary>
  protected virtual void PreCreateEffect()
    {
    if (mPreCreateEffect) return;
    this.CreateEffectWeiYan();
    this.DeleteEffectWeiYan();
    this.CreateEffectJiaSuWeiBu();
    this.DeleteEffectJiaSuWeiBu();
    this.CreateEffectZhuangFeng();
    this.DeleteEffectZhuangFeng();
    mPreCreateEffect = true;
  }
 
	/// <summary>
	/// The body renderer is added even when none is found, keeping index 0 for the body that
	/// OnTagChange, ResetCarBodyColor and the fade read; wheels and lights only add renderers that
	/// exist. Each call appends, so a second call would add the same renderers again.
	/// </summary>
	protected virtual void FindBodyRenderer()
 	{
	  MeshRenderer vBodyRenderer;
	  if (GetCarMain()) {
        vBodyRenderer = GetCarMain().GetComponentInChildren<MeshRenderer>();
        if (!vBodyRenderer) Debug.Log("Missing Car Body");
		mCarBodyRenderer.Add(vBodyRenderer);
	  }
 
	  if (GetCarWheel()) {
	  	Transform vWheel = GetCarWheel();
        // Each wheel child contributes the first renderer found in that child or its descendants.
        foreach (Transform vWheelItem in vWheel) {
          vBodyRenderer = vWheelItem.GetComponentInChildren<MeshRenderer>();

          if (vBodyRenderer) mCarBodyRenderer.Add(vBodyRenderer);
        }
	  }
 
	  if (GetCarLight()) {
        vBodyRenderer = GetCarLight().GetComponentInChildren<MeshRenderer>();
        if (vBodyRenderer)
          mCarBodyRenderer.Add(vBodyRenderer);
	  }
	}
 
	/// <summary>
	/// Takes the character's first skinned mesh renderer; when there is none the field becomes null
	/// and the character color and shader calls skip it.
	/// </summary>
	protected virtual void FindCharacterRenderer()
	{
	  if (mCharacterObject != null && mCharacterObject.GetNative()) {
       SkinnedMeshRenderer vRenderer = mCharacterObject.GetNative().GetComponentInChildren<SkinnedMeshRenderer>();
       if (!vRenderer) Debug.Log("Missing a Bear");
       mCharacterBodyRenderer = vRenderer;
	  }
	}
 
  /// <summary>
  /// Subclasses override this to supply their own controller; it runs inside the constructor.
  /// </summary>
  protected virtual ControllerBase CreateController() {
    return new ControllerBase();
  }
 
	/// <summary>
	/// Needs a BoxCollider under the car root; without one mShadow keeps its previous value.
	/// </summary>
	public virtual void CreateShadow(string prefName) {
    BoxCollider vCollider = GetNative().gameObject.GetComponentInChildren<BoxCollider>();
    if (vCollider)
      mShadow =new CraftShadow(GetCarMain().gameObject, prefName);
  }
 
	public virtual void ShowShadow(bool on) {
    if (mShadow != null)
      mShadow.Show(on);
  }
 
	public virtual void DeleteShadow() {
    if (mShadow != null) mShadow.Destroy();
    mShadow = null;
  }
 
	public virtual void SetPlayer(Player player) {
		mPlayer = player;
	}
 
	public virtual Player GetPlayer() {
		return mPlayer;
	}
 
	public virtual AIBase GetCarAi() {
		return mCarAi;
	}
 
	public virtual void SetInitPos(bool init) {
		if (mCarAi != null)
			mCarAi.InitPos = init;
	}
 
	/// <summary>
	/// Waiting blocks the controller and removes AI control, and ending the wait gives control
	/// back; SetCanCollision, SetExtraShadow and the speed-up calls check that control.
	/// </summary>
	public virtual void SetWaitForStart(bool wait) {
		if (mController != null) mController.SetWaitForStart(wait);
		if (mCarAi != null)
			mCarAi.EnableControl = !wait;
	}
 
	/// <summary>
	/// Also moves the AI, so mCarAi must exist here.
	/// </summary>
	public override void SetPosition(Vector3 pos) {
		base.SetPosition(pos);
		mCarAi.ResetPosition(pos);
	}
 
	/// <summary>
	/// The vector overload only turns the model, while the quaternion overload also resets the AI's
	/// direction.
	/// </summary>
	public virtual void ResetDirection(Vector3 dir) {
		this.ResetModelDirection(dir);	
	}

  public virtual void ResetDirection(Quaternion dir) {
    ResetModelDirection(dir);
    mCarAi.ResetDirection(dir);
  }
	
	public virtual void SetCharacterAnim(bool show) {
		mPlayPlayerAnim = show;
	}
	
	/// <summary>
	/// Turning effects off deletes the WeiYan effect; turning them on only sets the flag.
	/// </summary>
	public virtual void SetCraftEffect(bool show) {
		mPlayCraftEffect = show;
		if (show) return;
		DeleteEffectWeiYan();
	}
	
	/// <summary>
	/// Off stops the engine and deletes all sounds; on recreates whichever are missing.
	/// </summary>
	public virtual void SetCraftSound(bool show) {
		mPlayCraftSound = show;
		if (!mPlayCraftSound) {
			StopEngineSound();
			DeleteSound();
		}
		else CreateSound();
    }
	
	public virtual void UpdateShadowPos() {
		if (mShadow != null) mShadow.UpdateShadowPos();
	}
 
	/// <summary>
	/// Starts the engine loop on first use, then on every call sets the pitch to val scaled by
	/// G.SoundMax.
	/// </summary>
	public virtual void PlayEngineSound(float val) {
		if (mEngineSound == null) return;
		if (!mEngineSound.IsPlaying()) mEngineSound.PlayLoop(mEngineType);
		mEngineSound.SetPitch(val * G.SoundMax);
	}
 
	public virtual void StopEngineSound() {
		if (mEngineSound != null && mEngineSound.IsPlaying()) mEngineSound.Stop();
	}
 
	public virtual void PlayDriftSound(float val) {
		if (mDriftSound == null) return;
		if (!mDriftSound.IsPlaying()) mDriftSound.PlayLoop(ESndGameSound.Drift);
		mDriftSound.SetPitch(val * G.SoundMax);
	}
 
	public virtual void StopDriftSound() {
		if (mDriftSound != null && mDriftSound.IsPlaying()) mDriftSound.Stop();
	}
	
	public virtual bool IsSpeedForward() {
      return true;
    }

	public virtual float GetCurSpeed() {
      return (mCarAi == null) ? 0 : mCarAi.CurrentSpeed;
    }

	/// <summary>
	/// Only a TraceHostPlayerController yields a shown speed; other controllers report 0, so their
	/// engine pitch decays and their wheels get speed 0. A CurrentSpeed of 40 shows as 120.
	/// </summary>
	public virtual float GetCurShowSpeed() {
		TraceHostPlayerController controller = GetController() as TraceHostPlayerController;
		return controller == null ? 0 : GetCurSpeed() * CraftBase.SPEED_FACTOR;
    }
	 
	/// <summary>
	/// Indexes the enum's names by the value, which matches only while ECraftAnim values run 0, 1,
	/// 2 and on with no gaps.
	/// </summary>
	private string AnimationIDToName(ECraftAnim anim) {    	
		string[] names = Enum.GetNames(typeof(ECraftAnim));
    	return names[(int)anim];    	
	}

	/// <summary>
	/// True only when the native object has an Animation component, a state named after the enum
	/// value, and that state is playing.
	/// </summary>
	public virtual bool IsPlayingAnimation3(ECraftAnim anim) {
		return GetNative() && GetNative().animation && GetNative().animation[AnimationIDToName(anim)] && GetNative().animation.IsPlaying(AnimationIDToName(anim));
	}

	/// <summary>
	/// The effect is created at a world position and then given the matching car-local position
	/// before attaching, so it moves with the car.
	/// </summary>
	public virtual void CreateLifeEffect(string name, Vector3 pos, Vector3 normal, float life) {
		int id = Singleton<EffectManager>.Instance().CreateLifeTimeEffect(name, pos, normal, life);
		Effect effect = Singleton<EffectManager>.Instance().GetEffect(id);
		if (effect != null) {
			Vector3 localPos = InverseTransformPoint(pos);
			effect.mLocalPosition = localPos;
			effect.AttachTo(GetNative());
		}
	}

  /// <summary>
  /// Sets the pause flag even when craft sound is off, so UpdateCraftSound stays idle until
  /// ResumeSound.
  /// </summary>
  public virtual void PauseSound() {
    if (mPlayCraftSound) {
      if (mEngineSound != null) mEngineSound.Pause();
      if (mDriftSound != null) mDriftSound.Pause();
    }
    mPauseGame = true;
  }

  /// <summary>
  /// Only the engine sound gets a continue call here; the drift sound does not.
  /// </summary>
  public virtual void ResumeSound() {
    if (mPlayCraftSound && mEngineSound != null)
        mEngineSound.ContinuePlay();
    mPauseGame = false;
  }

  public virtual void UpdateCraftSound(float deltaTime) {
    if (!mPlayCraftSound) return;
    if (mPauseGame) return;
    // pitch starts at zero each call, so outside a drift the decay below always clamps to zero and
    // the drift sound plays at pitch zero rather than fading out.
    float pitch = 0;
    // While drifting, pitch is the absolute drift side clamped to 0..1.5, so a DriftSide of -0.8
    // gives 0.8 and -2 gives 1.5.
    if ((int)ECAR_STATE.DRIFT == (int)mDriftState)
      pitch = Mathf.Clamp(Mathf.Abs(mCarAi.DriftSide), 0, 1.5f);
    else
      pitch = Mathf.Clamp(pitch - (deltaTime * 3f), 0, 1.5f);
    PlayDriftSound(pitch);
    float vSpeed = GetCurShowSpeed();
    // At zero or negative shown speed the engine reuses the drift pitch less deltaTime*3, capped
    // at 1, so a drift pitch of 0.8 at deltaTime 0.02 gives 0.74.
    if (vSpeed <= 0) {
      pitch = Mathf.Clamp(pitch - (deltaTime * 3f), 0, MAX_ENGINE_PITCH);
      PlayEngineSound(pitch);
      return;
    }
    // Otherwise pitch grows linearly with shown speed: 150 gives 150/300*0.4+0.6 = 0.8 and 300
    // gives 1.0; speeds above 300 go past 1.0 as nothing clamps here.
    pitch = (float)(vSpeed / CraftBase.MAX_SPEED_VAL) * VOL_ENGINE_PITCH + CraftBase.MIN_ENGINE_PITCH;
    PlayEngineSound(pitch);
  }
	 
	/// <summary>
	/// Returns at once when disabled. The controller reads input first; while waiting for start its
	/// data is pushed and reset before the AI step and the copy to the AI, and popped after the
	/// animation choice, so each PushData has one PopData.
	/// </summary>
	public virtual void Update(float deltaTime) {
		if (!mEnable) return;
		
    mController.ProcessControll(deltaTime);
    if (mController.IsWaitForStart()) {
      mController.PushData();
      mController.ResetData();
    }
    // mController and mCarAi must both be set here, so only Player and AI physics types can be
    // updated.
    mCarAi.Update(deltaTime);
    mCarAi.SetController(mController.CopyToCarController());
    if (mCharacterObject != null && mController != null) {
      mCharacterObject.Update(deltaTime);
      // Animation priority is finish, then speed-up, then item use, then tilt steering when
      // gravity control is on, then the left or right key, and Drive otherwise; finish and
      // speed-up also end item use.
      ECharacterAnimType playingAnim = ECharacterAnimType.Drive;
      if (IsFinishMatch())
      {
        playingAnim = ECharacterAnimType.Finish;
        SetUsingItem(false);
      }
      else if (mCarAi.IsSpeedUp || mCarAi.IsSceneSpeedUp)
      {
        playingAnim = ECharacterAnimType.SpeedUP;
        SetUsingItem(false);
      }
      else if (IsUsingItem())
      {
        if (!mCharacterObject.IsAnimationPlaying())
          SetUsingItem(false);
        else
          playingAnim = ECharacterAnimType.UseItem;
      }
      else if (GravityManager.Instance().GetGravity())
      {
        // Tilt within 0.1 either way counts as straight, so -0.05 keeps Drive and -0.3 turns left.
        float tilt = GravityManager.Instance().GetRawHorizontal();
        float gap = 0.1f;
        if (tilt < -gap)
          playingAnim = ECharacterAnimType.TurnLeft;
        else if (tilt > gap)
          playingAnim = ECharacterAnimType.TurnRight;
      }
      else if (mController.mIsLeftKeyDown)
        playingAnim = ECharacterAnimType.TurnLeft;
      else if (mController.mIsRightKeyDown)
        playingAnim = ECharacterAnimType.TurnRight;
      mCharacterObject.PlayAnimSmooth(playingAnim);
    }
    
    if (mController.IsWaitForStart()) mController.PopData();
	
  	if (mLensCtrl != null) mLensCtrl.Update(deltaTime);
  	if (mTailUnit != null) mTailUnit.Update(deltaTime);

    if (mCarWheel != null) mCarWheel.UpdateWheels(GetCurShowSpeed(), deltaTime);
    
    if (mPetObject != null) mPetObject.Update(deltaTime);
    
    // The timed parts follow: shadow fade, shadow position, sounds, reflection color, invincible
    // blink, then the freeze timeout.
    UpdateShadowSet(deltaTime);
    this.UpdateShadowPos();
    UpdateCraftSound(deltaTime);
    
    if (mReflectionData != null) {
    	mReflectionData.LateUpdate(deltaTime);
        UpdateReflection();
    }
		UpdateInvincible(deltaTime);
    
    if (mFreeze) {
    	mFreezeTime += deltaTime;
    	if (mFreezeTime > FREEZE_TIME) 
    		MeltCar();
    }
    
    // Every drifting frame reports to the combo collector and tries the drift speed-up, which
    // CreateDriftSpeedUp limits to one live effect.
    if ((int)mDriftState == (int)ECAR_STATE.DRIFT) {
      ComboDataCollector.Instance().OnCraftDrifting(this.GetCurSpeed());
	  CreateDriftSpeedUp();
	}
  }

  /// <summary>
  /// During the shadow phase it counts time and fades colors; at UN_COLLISION_TIME it resets
  /// colors, restores collision through SetCanCollision and ends the lens state.
  /// </summary>
  private void UpdateShadowSet(float deltaTime) {
    if (!mCanCollision) {
      mNoCollisionTimePass += deltaTime;
      this.UpdateCarBodyColor(deltaTime);
      if (mNoCollisionTimePass >= UN_COLLISION_TIME) {
        mNoCollisionTimePass = 0;
        this.ResetCarBodyColor();
        SetCanCollision(true);
    if (mLensCtrl != null) mLensCtrl.EndState();
      }
    }
  }

  /// <summary>
  /// With cube map updates disabled only _Emission is reset; otherwise _Color is reset, the
  /// character returns to the Diffuse shader and the first body renderer to Reflective/Diffuse.
  /// </summary>
  private void ResetCarBodyColor() {
    if (EUPDATE_CUBE_MAP_TYPE.DISABLE == QualitySettingManager.Instance().GetCubemapUpdateType())
      InteralResetCarBodyColor("_Emission", LOW_SHADOW_SET_COLOR_START);
    else {
      InteralResetCarBodyColor("_Color", SHADOW_SET_COLOR_START);
      SetCharacterShader(Shader.Find("Diffuse"));
      if (mCarBodyRenderer.Count > 0) mCarBodyRenderer[0].material.shader = Shader.Find("Reflective/Diffuse");
    }
  }

  private void InteralResetCarBodyColor(string paramName, Color colorToSet) {
    SetCarBodyColor(paramName, colorToSet);
    SetCharacterBodyColor(colorToSet);
  }

  private void UpdateCarBodyColor(float deltaTime) {
    if (EUPDATE_CUBE_MAP_TYPE.DISABLE == QualitySettingManager.Instance().GetCubemapUpdateType())
      InternalUpdateCarBodyColor("_Emission", LOW_SHADOW_SET_COLOR_START, deltaTime);
    else
      InternalUpdateCarBodyColor("_Color", SHADOW_SET_COLOR_START, deltaTime);
  }
	
  /// <summary>
  /// Maps car class 1 to 4 onto EngineD down to EngineA; null data gives EngineD, and any other
  /// class leaves mEngineType as it was.
  /// </summary>
  private void SetupEngine(CraftData craftData) {
    if (craftData == null) {
      this.mEngineType = ESndGameSound.EngineD;
      return;
    }
    if (1 == craftData.mCarClass)
      this.mEngineType = ESndGameSound.EngineD;
    else if (2 == craftData.mCarClass)
      this.mEngineType = ESndGameSound.EngineC;
    else if (3 == craftData.mCarClass)
      this.mEngineType = ESndGameSound.EngineB;
    else if (4 == craftData.mCarClass)
      this.mEngineType = ESndGameSound.EngineA;
  }

  private void InternalUpdateCarBodyColor(string paramName, Color colorToSet, float deltaTime) {
    // A model without a body (blank art) has no renderer to fade.
    if (mCarBodyRenderer.Count == 0) return;
    Color currentColor;
    int boxId = 0;
    // Only the two ends of the phase change color, and in between the color holds. Each frame
    // lerps from the color read back from the first renderer, so the steps compound. With 10 and 1
    // seconds, t=0.5 lerps halfway toward SHADOW_SET_COLOR_END; from t=9 the target is colorToSet,
    // and t=9.5 gives a factor of 1-(10-9.5)/1 = 0.5.
    if (mNoCollisionTimePass < UN_COLLISION_TIME_HALF) {
      currentColor = mCarBodyRenderer[boxId].material.GetColor(paramName);
      currentColor = Color.Lerp(currentColor, SHADOW_SET_COLOR_END, mNoCollisionTimePass / UN_COLLISION_TIME_HALF);
      SetCarBodyColor(paramName, currentColor);
    }
    else if (mNoCollisionTimePass > (UN_COLLISION_TIME - UN_COLLISION_TIME_HALF)) {
      currentColor = mCarBodyRenderer[boxId].material.GetColor(paramName);
      currentColor = Color.Lerp(currentColor, colorToSet, UN_COLLISION_TIME_HALF - (UN_COLLISION_TIME - mNoCollisionTimePass) / UN_COLLISION_TIME_HALF);
      SetCarBodyColor(paramName, currentColor);
    }
  }
  
  /// <summary>
  /// Only with AI control; for the host it also counts an item use.
  /// </summary>
  public virtual void SpeedUp() {
    if (mCarAi != null && mCarAi.EnableControl) {
	    mCarAi.SpeedUp();
	    if (GetPlayer().IsHost() && mPlayer != null) mPlayer.UpdateUseItemCount();
	  }
  }
  
  public virtual void SceneSpeedUp() {
    if (mCarAi != null && mCarAi.EnableControl)
      mCarAi.SceneSpeedUp();
  }
  
  public virtual void SmallJet() {
    if (mCarAi != null && mCarAi.EnableControl)
      mCarAi.SmallJet();
  }
  
  public virtual void CollisionSpeedUp() {
    if (mCarAi != null && mCarAi.EnableControl)
      mCarAi.CollisionSpeedUp();
  }

  public virtual bool IsInvincible() {
  	return mInvincible;
  }

	/// <summary>
	/// Ignored while already invincible, so freezes neither stack nor extend. Locks input and
	/// starts the blink with mLastInvincibleTime at -0.2, so the first Update toggles at once; for
	/// non-host players FREEZE_TIME becomes 1.5 plus the MisTimeAdd ratios.
	/// </summary>
	public virtual void FreezeCar() {
    if (mInvincible) return;
    GetController().SetWaitForStart(true);
    mInvincible = true;
    mInvincibleTimePass = 0;
    mLastInvincibleTime = -0.2f;
    mInvincibleVisible = false;
		float extraTime = 0;
		if (GetPlayer() != null && !GetPlayer().IsHost()) {
			extraTime += CharacterManager.Instance().GetCurCharacterSkillRatio(ESkillType.ST_MisTimeAdd);
			extraTime += PetManager.Instance().GetCurPetSkillRatio(ESkillType.ST_MisTimeAdd);
			FREEZE_TIME = 1.5f + extraTime;	
		}
    // The AI loses control and freezes, and the drift, jet and speed-up car effects stop; the host
    // also vibrates and deletes its speed-up effects and sounds. A player must be attached here.
    if (mCarAi != null) {
      mCarAi.LostControl = true;
      mCarAi.Freeze();
      CarEffectManager.Instance().StopEffect(GetPlayer().GetPlayerId(), (int)ECAR_EFFECT_TYPE.DRIFTING);
      CarEffectManager.Instance().StopEffect(GetPlayer().GetPlayerId(), (int)ECAR_EFFECT_TYPE.SmallJet);
      CarEffectManager.Instance().StopEffect(GetPlayer().GetPlayerId(), (int)ECAR_EFFECT_TYPE.SpeedUp);
      if (GetPlayer().IsHost()) {
        VibrateManager.Instance().Vibrate();
        StopSpeedUpEffect();
      }
    }
    mFreeze = true;
    mFreezeTime = 0;
	
    // The character's hit sound plays only if it has one and no FreezePropHitSound event is
    // pending; playing it registers that event with 3, so hits close together share one sound.
    if (mCharacterObject != null && mCharacterObject.GetPropHitSound() != ESndGameSound.None &&
        !EventFreezer.Instance().ContainsEvent(EFreezeEventType.FreezePropHitSound)) {
      Singleton<SoundManager>.Instance().PlaySound(mCharacterObject.GetPropHitSound());
      EventFreezer.Instance().AddFreezeEvent(EFreezeEventType.FreezePropHitSound, 3);
    }
  }

  /// <summary>
  /// Toggles visibility once more than 0.1 seconds have passed since the last toggle; the first
  /// toggle hides the car because mInvincibleVisible starts false.
  /// </summary>
  public virtual void UpdateInvincible(float deltaTime) {
  	if (!mInvincible) return;
  	mInvincibleTimePass += deltaTime;
  	if (mInvincibleTimePass - mLastInvincibleTime > 0.1f) {
		ShowFeature(mInvincibleVisible);
		mInvincibleVisible = !mInvincibleVisible;
		mLastInvincibleTime = mInvincibleTimePass;
  	}
  }

  public virtual void SlowDown(float lostPercent) {
    mCarAi.SlowDown(lostPercent);
  }

  /// <summary>
  /// Undoes FreezeCar: returns input and AI control, ends invincibility and shows the car again.
  /// </summary>
  public virtual void MeltCar() {
    GetController().SetWaitForStart(false);
    if (mCarAi != null)mCarAi.LostControl = false;
    mInvincible = false;
    mInvincibleTimePass = 0;
    mLastInvincibleTime = 0;
    mInvincibleVisible = false;
    ShowFeature(true);
    mFreeze = false;
    mFreezeTime = 0;
  }

	public virtual Vector3 GetVelocity() {
		return mCarAi != null ? mCarAi.GetVelocity() : Vector3.zero;
	}

	public override Vector3 GetPosition() {
		return GetNative().position;
	}

	public override Quaternion GetRotation() {
		return GetNative().rotation;
	}
	
	public virtual float GetRollTobase() {
		return 0;
	}
	
	/// <summary>
	/// Stops without an AI, a current level, AI points or a race; otherwise it computes the start
	/// sample from startPoint and the first AI checkpoint data, and the AI then initializes from
	/// it.
	/// </summary>
	public virtual void CalculateTrace(bool isHost, StartPoint startPoint, int lap) {
		if (mCarAi == null) return;
		Level level = Singleton<LevelManager>.Instance().GetCurrentLevel();
		if (level == null) return;
		CheckPoint[] cpList = level.GetAIPointList();
		if (cpList == null || cpList.Length <= 0) return;
		Race race = Singleton<RaceManager>.Instance().GetRace();
		if (race == null) return;
		Singleton<RaceSampleManager>.Instance().CalculateSelftStartSample(mCarAi, startPoint, level.GetAICpData(0));
		mCarAi.InitializeSample();
	}

  /// <summary>
  /// Only the first contact point is used, and unlike CollisionFire(Vector3) no crash is reported
  /// to the combo collector.
  /// </summary>
  public virtual void OnCarCollider(Collision onePoint) {
	  Transform vCarNode = GetCarNode();
    if (!vCarNode) return;
	  Vector3 vPos = vCarNode.InverseTransformPoint(onePoint.contacts[0].point);
	  Quaternion vRotate = Quaternion.LookRotation(vCarNode.position);
	  CollisionFire(vPos, vRotate);
  }

  /// <summary>
  /// Each type's effect time comes from the AI, while collision speed-up uses a fixed 1 second with
  /// the jet look. Each id is kept for StopSpeedUpEffect, and a new boost of the same type replaces
  /// the stored id.
  /// </summary>
  public virtual void OnSpeedUp(ESPEEDUP_TYPE type) {
	if (GetCarAi() == null) return;
    float upTime = GetCarAi().GetSpeedUpTime(type);
    switch (type) {
    	case ESPEEDUP_TYPE.Speed_Up:
			mSpeedUpId = ShowSpeedUpEffect(GetPlayer().GetPlayerId(), ECAR_EFFECT_TYPE.SpeedUp, upTime, ESndGameSound.SpeedUp);
			break;
		case ESPEEDUP_TYPE.Scene_Speed_Up:
			mSceneSpeedUpId = ShowSpeedUpEffect(GetPlayer().GetPlayerId(), ECAR_EFFECT_TYPE.SceneSpeedUp, upTime, ESndGameSound.SceneSpeedUp);
			break;
		case ESPEEDUP_TYPE.Small_Jet:
			mSmallJetId = ShowSpeedUpEffect(GetPlayer().GetPlayerId(), ECAR_EFFECT_TYPE.SmallJet, upTime, ESndGameSound.SmallJet);
			ComboDataCollector.Instance().OnCraftSurpass();
			break;
		case ESPEEDUP_TYPE.Collision_Speed_Up:
			mCollisionSpeedId = ShowSpeedUpEffect(GetPlayer().GetPlayerId(), ECAR_EFFECT_TYPE.SmallJet, 1, ESndGameSound.SmallJet);
			break;
	}
  }
	
	/// <summary>
	/// Deletes every live speed-up effect and stops its sound, with the collision and drift entries
	/// sharing the jet sound; every id goes back to 0.
	/// </summary>
	private void StopSpeedUpEffect() {
		if (mSpeedUpId != 0) {
			Singleton<EffectManager>.Instance().DeleteEffect(mSpeedUpId);
			if (mSpeedUpSound != null) mSpeedUpSound.Stop();
		}
		if (mSceneSpeedUpId != 0) {
			Singleton<EffectManager>.Instance().DeleteEffect(mSceneSpeedUpId);
			if (mSceneSpeedUpSound != null) mSceneSpeedUpSound.Stop();
		}
		if (mSmallJetId != 0) {
			Singleton<EffectManager>.Instance().DeleteEffect(mSmallJetId);
			if (mSmallJetSound != null) mSmallJetSound.Stop();
		}
		if (mCollisionSpeedId != 0) {
			Singleton<EffectManager>.Instance().DeleteEffect(mCollisionSpeedId);
			if (mSmallJetSound != null) mSmallJetSound.Stop();
		}
		if (mDriftSpeedId != 0) {
			Singleton<EffectManager>.Instance().DeleteEffect(mDriftSpeedId);
			if (mSmallJetSound != null) mSmallJetSound.Stop();
		}
		mSmallJetId = 0;
		mSceneSpeedUpId = 0;
		mSpeedUpId = 0;
		mCollisionSpeedId = 0;
		mDriftSpeedId = 0;
	}
  
  /// <summary>
  /// Plays the per-player car effect for showTime, then a life-time effect attached to the car
  /// node: SmallSpeedUp for the jet type, speedUp otherwise. Returns 0 and plays no sound when that
  /// effect was not created; otherwise the sound matching soundType plays.
  /// </summary>
  private int ShowSpeedUpEffect(int playerId, ECAR_EFFECT_TYPE effectType, float showTime, ESndGameSound soundType) {
	int effectId = 0;
	CarEffectManager.Instance().PlayEffectByTime(playerId, (int)effectType, showTime);
	if (ECAR_EFFECT_TYPE.SmallJet == effectType) effectId = Singleton<EffectManager>.Instance().CreateLifeTimeEffect("SmallSpeedUp", Vector3.zero, Vector3.zero, showTime);
	else effectId = Singleton<EffectManager>.Instance().CreateLifeTimeEffect("speedUp", Vector3.zero, Vector3.zero, showTime);
	if (0 == effectId) return 0;
	Effect vEffect = Singleton<EffectManager>.Instance().GetEffect(effectId);
	if (vEffect != null) vEffect.AttachTo(GetCarNode());
	switch (soundType) {
		case ESndGameSound.SpeedUp:
			if (mSpeedUpSound != null) mSpeedUpSound.Play(soundType);
			break;
		case ESndGameSound.SceneSpeedUp:
			if (mSceneSpeedUpSound != null) mSceneSpeedUpSound.Play(soundType);
			break;
		case ESndGameSound.SmallJet:
			if (mSmallJetSound != null) mSmallJetSound.Play(soundType);
			break;
	}
	return effectId;
  }
	
  /// <summary>
  /// Sums the character and pet N2OTimeAdd ratios as the multiplier for boost, scene boost and jet,
  /// but not collision boost; scene boost also gets the pet's ExtraAccTimeAdd as an addition.
  /// </summary>
  private void SetupCarSpeedupMul() {
    if (mCarAi == null) return;
    float mul = CharacterManager.Instance().GetCurCharacterSkillRatio(ESkillType.ST_N2OTimeAdd);
    mul += PetManager.Instance().GetCurPetSkillRatio(ESkillType.ST_N2OTimeAdd);
    mCarAi.SetSpeedupMul(ESPEEDUP_TYPE.Speed_Up, mul);
    mCarAi.SetSpeedupMul(ESPEEDUP_TYPE.Scene_Speed_Up, mul);
    mCarAi.SetSpeedupMul(ESPEEDUP_TYPE.Small_Jet, mul);
	
	float extraAcc = PetManager.Instance().GetCurPetSkillRatio(ESkillType.ST_ExtraAccTimeAdd);
	mCarAi.SetSpeedupAddition(ESPEEDUP_TYPE.Scene_Speed_Up, extraAcc);
	
	mDriftSpeedUp = PetManager.Instance().GetCurPetSkillRatio(ESkillType.ST_DriftSpeedUp) > 0;	
  }
	
  /// <summary>
  /// A 999-second effect stays until StopDriftSpeedUp or StopSpeedUpEffect deletes it; the id guard
  /// keeps it to one at a time, and each creation triggers the pet skill.
  /// </summary>
  public virtual void CreateDriftSpeedUp() {
  	if (!mDriftSpeedUp || mDriftSpeedId != 0) 
		return;
	mDriftSpeedId = ShowSpeedUpEffect(GetPlayer().GetPlayerId(), ECAR_EFFECT_TYPE.SmallJet, 999.0f, ESndGameSound.SmallJet);
	PetSkillTrigger.Instance().TriggerPetSkill(ESkillType.ST_DriftSpeedUp);
  }
	
  /// <summary>
  /// Undoes CreateDriftSpeedUp: deletes the effect, stops the jet car effect and sound, and clears
  /// the id.
  /// </summary>
  public virtual void StopDriftSpeedUp() {
  	if (!mDriftSpeedUp || mDriftSpeedId == 0) 
		return;
	Singleton<EffectManager>.Instance().DeleteEffect(mDriftSpeedId);
	CarEffectManager.Instance().StopEffect(GetPlayer().GetPlayerId(), (int)ECAR_EFFECT_TYPE.SmallJet);
	if (mSmallJetSound != null) mSmallJetSound.Stop();
	mDriftSpeedId = 0;
  }
}
