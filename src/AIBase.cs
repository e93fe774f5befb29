using System;
using UnityEngine;
using CarPhy;

/// <summary>
/// The driving of one car in plain kinematics (the engine's physics is not simulated): speed,
/// speed-ups, drift and collisions. Each FixedUpdate (through the Stepper on the car) it moves the
/// transform by Step; the craft's Update feeds it the input (SetController) every frame.
/// </summary>
[Serializable]
public class AIBase
{
	// Units a second of a car with MAX_SPEED 1; AI paths are timed with it.
	public static float mBalanceSpeed = 60f;

	// Base seconds of each speed-up, by ESPEEDUP_TYPE.
	protected static readonly float[] SPEED_UP_TIME = { 3f, 2f, 1f, 1f };
	// Top speed added by each speed-up, as a part of the balance speed (times MAX_SPEED_UP).
	protected static readonly float[] SPEED_UP_ADD = { 0.5f, 0.4f, 0.25f, 0.25f };

	protected Transform mTransform;
	protected Rigidbody mRigidbody;
	protected CarParam mCarParam = new CarParam();
	protected CarController mController = new CarController();
	protected ICarPhyNotify mNotify;
	protected float[] mSpeedUpLeft = new float[4];
	protected float[] mSpeedUpMul = new float[4];
	protected float[] mSpeedUpAdd = new float[4];
	protected float mDriftTime;
	protected float mLastUpdateTime = -1f;
	protected Vector3 mPush;

	public bool EnableControl { get; set; }
	public bool InitPos { get; set; }
	public bool LostControl { get; set; }
	public float CurrentSpeed { get; protected set; }
	public float DeltaTime { get; set; }
	public float DriftSide { get; protected set; }
	public float LastDriftSide { get; protected set; }
	public ECAR_STATE CURRENT_CAR_STATE { get; protected set; }
	public string CURRENT_GROUND_NAME { get; protected set; }
	public int CurrentIndex { get; protected set; }
	// Offset from the AI path; z is the sideways part (to the right), y the height.
	public Vector3 Offset { get; set; }
	public AIOffset AIOFFSET { get; set; }
	// Set by the car's controller: its top speed as a part of the car's own.
	public float SpeedScale { get; set; }

	public bool IsSpeedUp
	{
		get { return mSpeedUpLeft[(int)ESPEEDUP_TYPE.Speed_Up] > 0 || mSpeedUpLeft[(int)ESPEEDUP_TYPE.Small_Jet] > 0 || mSpeedUpLeft[(int)ESPEEDUP_TYPE.Collision_Speed_Up] > 0; }
	}

	public bool IsSceneSpeedUp
	{
		get { return mSpeedUpLeft[(int)ESPEEDUP_TYPE.Scene_Speed_Up] > 0; }
	}

	public bool SPEED_UP
	{
		get { return IsSpeedUp || IsSceneSpeedUp; }
	}

	public AIBase(Transform transform, Rigidbody rigidbody)
	{
		mTransform = transform;
		mRigidbody = rigidbody;
		CURRENT_CAR_STATE = ECAR_STATE.NORMAL;
		CURRENT_GROUND_NAME = string.Empty;
		SpeedScale = 1f;
		if (transform)
		{
			Stepper stepper = transform.gameObject.GetComponent<Stepper>();
			if (!stepper) stepper = transform.gameObject.AddComponent<Stepper>();
			stepper.mAi = this;
		}
	}

	public virtual void SetNotify(ICarPhyNotify notify) { mNotify = notify; }

	public virtual void SetCarParam(CarParam param)
	{
		if (param != null) mCarParam = param;
	}

	public virtual void SetController(CarController controller)
	{
		if (controller != null) mController = controller;
	}

	// The sideways offset of the car's lane (its grid slot's x).
	public virtual void SetAIOffset(float x)
	{
		Offset = new Vector3(0, 0, x);
	}

	// Where a car at offset is beside the sample.
	public static Vector3 GetOffsetPoint(AISampleInfo sample, Vector3 offset)
	{
		return sample.mPosition + sample.mRotation * new Vector3(offset.z, offset.y, 0);
	}

	public virtual void SetSpeedupMul(ESPEEDUP_TYPE type, float mul) { mSpeedUpMul[(int)type] = mul; }
	public virtual void SetSpeedupAddition(ESPEEDUP_TYPE type, float add) { mSpeedUpAdd[(int)type] = add; }

	// Base time, lengthened by the skill multiplier and addition.
	public virtual float GetSpeedUpTime(ESPEEDUP_TYPE type)
	{
		int i = (int)type;
		return SPEED_UP_TIME[i] * (1 + mSpeedUpMul[i]) + mSpeedUpAdd[i];
	}

	protected virtual void StartSpeedUp(ESPEEDUP_TYPE type)
	{
		mSpeedUpLeft[(int)type] = GetSpeedUpTime(type);
		if (mNotify != null) mNotify.NotifyCarSpeedUpType(type);
	}

	public virtual void SpeedUp() { StartSpeedUp(ESPEEDUP_TYPE.Speed_Up); }
	public virtual void SceneSpeedUp() { StartSpeedUp(ESPEEDUP_TYPE.Scene_Speed_Up); }
	public virtual void SmallJet() { StartSpeedUp(ESPEEDUP_TYPE.Small_Jet); }
	public virtual void CollisionSpeedUp() { StartSpeedUp(ESPEEDUP_TYPE.Collision_Speed_Up); }

	// A hit stops the car and its speed-ups.
	public virtual void Freeze()
	{
		CurrentSpeed = 0;
		for (int i = 0; i < mSpeedUpLeft.Length; i++) mSpeedUpLeft[i] = 0;
		EndDrift();
	}

	// A push from a zone or an effect (world units a second): the part against the car's heading
	// brakes it; the rest is carried on top of the car's own speed and fades within about a second
	// (StepPush).
	public virtual void AddVelocity(Vector3 velocity)
	{
		float along = mTransform ? Vector3.Dot(velocity, mTransform.forward) : 0;
		if (along < 0)
		{
			CurrentSpeed = Mathf.Max(0, CurrentSpeed + along);
			velocity -= mTransform.forward * along;
		}
		mPush += velocity;
	}
	public virtual Vector3 GetVelocity() { return (mTransform ? mTransform.forward * CurrentSpeed : Vector3.zero) + mPush; }

	public virtual void StepPush(float dt)
	{
		if (mPush == Vector3.zero || !mTransform) return;
		mTransform.position += mPush * dt;
		mPush = Vector3.MoveTowards(mPush, Vector3.zero, Mathf.Max(mPush.magnitude, 1f) * dt);
	}

	public virtual void SlowDown(float lostPercent)
	{
		CurrentSpeed *= Mathf.Clamp01(1 - lostPercent);
	}

	public virtual void ResetPosition(Vector3 pos)
	{
		CurrentSpeed = 0;
		if (mTransform) mTransform.position = pos;
		if (AISampleList.Instance().SampleCount > 0)
			CurrentIndex = AISampleList.Instance().GetNearestIndex(pos);
	}

	public virtual void ResetDirection(Quaternion dir)
	{
		if (mTransform) mTransform.rotation = dir;
	}

	// The path to follow is ready (RaceSampleManager); start from the sample nearest the car.
	public virtual void InitializeSample()
	{
		CurrentIndex = 0;
		if (mTransform && AISampleList.Instance().SampleCount > 0)
			CurrentIndex = AISampleList.Instance().GetNearestIndex(mTransform.position);
	}

	public virtual void Update(float deltaTime)
	{
		DeltaTime = deltaTime;
		mLastUpdateTime = Time.time;
		for (int i = 0; i < mSpeedUpLeft.Length; i++)
			mSpeedUpLeft[i] = Mathf.Max(0, mSpeedUpLeft[i] - deltaTime);
	}

	// The top speed now: the car's own, scaled by its controller, plus the active speed-ups (the
	// collision one as strong as the crash skill) and, while drifting, the drift skill.
	protected virtual float GetTopSpeed()
	{
		float top = mBalanceSpeed * mCarParam.MAX_SPEED * SpeedScale;
		for (int i = 0; i < mSpeedUpLeft.Length; i++)
			if (mSpeedUpLeft[i] > 0)
				top += mBalanceSpeed * SPEED_UP_ADD[i] * (i == (int)ESPEEDUP_TYPE.Collision_Speed_Up ? mCarParam.COLLISION_SPEED_UP_MAX : Mathf.Max(mCarParam.MAX_SPEED_UP, 0.1f));
		if (CURRENT_CAR_STATE == ECAR_STATE.DRIFT)
			top += mBalanceSpeed * 0.25f * mCarParam.DRIFT_SPEED_UP_MAX;
		return top;
	}

	// Reaches the car's top speed in SPEED_UP_DELTA * 5 seconds; the drift and crash skills add
	// their power while they act.
	protected virtual float GetAcceleration()
	{
		float acc = mBalanceSpeed * mCarParam.MAX_SPEED / Mathf.Max(0.1f, mCarParam.SPEED_UP_DELTA * 5f);
		if (CURRENT_CAR_STATE == ECAR_STATE.DRIFT) acc *= 1 + mCarParam.DRIFT_SPEED_UP_POWER;
		if (mSpeedUpLeft[(int)ESPEEDUP_TYPE.Collision_Speed_Up] > 0) acc *= 1 + mCarParam.COLLISION_SPEED_UP_POWER;
		return acc;
	}

	protected virtual bool CanDrive()
	{
		return EnableControl && !LostControl && !InitPos;
	}

	// Moves the car by one fixed step.
	public virtual void Step(float dt)
	{
	}

	// Keeps CurrentIndex on the path sample nearest ahead of the car.
	protected virtual void TrackIndex(Vector3 pos)
	{
		AISampleList list = AISampleList.Instance();
		if (list.SampleCount <= 1) return;
		for (int n = 0; n < list.SampleCount; n++)
		{
			AISampleInfo cur = list.GetSample(CurrentIndex);
			AISampleInfo next = list.GetSample(CurrentIndex + 1);
			if ((next.mPosition - pos).sqrMagnitude > (cur.mPosition - pos).sqrMagnitude) break;
			CurrentIndex = (CurrentIndex + 1) % list.SampleCount;
		}
	}

	protected virtual void SetDriftState(bool drift, float side)
	{
		DriftSide = drift ? side : 0;
		if (drift) LastDriftSide = side;
		ECAR_STATE state = drift ? ECAR_STATE.DRIFT : ECAR_STATE.NORMAL;
		if (state == CURRENT_CAR_STATE) return;
		CURRENT_CAR_STATE = state;
		if (mNotify != null) mNotify.NotifyCarState(state);
	}

	protected void EndDrift()
	{
		if (CURRENT_CAR_STATE == ECAR_STATE.DRIFT) SetDriftState(false, 0);
		mDriftTime = 0;
	}

	// Hitting the scenery keeps COLLISION_DOWN of the speed.
	public virtual void OnCollisionEnter(Collision collision)
	{
		CurrentSpeed *= mCarParam.COLLISION_DOWN;
		if (mNotify != null) mNotify.NotifyCarCollider(collision);
	}

	// Hitting a car keeps COLLISION_CAR_DOWN of the speed; a car hit from behind with the pet's
	// crash skill gets the collision speed-up.
	public virtual void OnCollisionEnter(PhsCollisionInput input)
	{
		if (input == null) return;
		CurrentSpeed *= mCarParam.COLLISION_CAR_DOWN;
		if (mTransform && mCarParam.COLLISION_SPEED_UP_POWER > 0 && mTransform.InverseTransformPoint(input.mOtherPos).z < 0)
			CollisionSpeedUp();
		if (mNotify != null) mNotify.NotifyCollision();
	}

	public virtual void OnCollisionExit(Collision collision)
	{
		if (mNotify != null) mNotify.NotifyCollision();
	}

	/// <summary>
	/// Runs the car's step each FixedUpdate while its craft is updated (not paused or disabled).
	/// </summary>
	public class Stepper : MonoBehaviour
	{
		[NonSerialized] public AIBase mAi;

		public virtual void FixedUpdate()
		{
			if (mAi == null || mAi.mLastUpdateTime < 0 || Time.time - mAi.mLastUpdateTime > 0.25f) return;
			mAi.Step(Time.fixedDeltaTime);
			mAi.StepPush(Time.fixedDeltaTime);
		}
	}
}
