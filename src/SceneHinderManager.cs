/*
 * Spawns, moves and removes obstacle cars on the track. SceneHinderManager.Update ticks each
 * HinderObject, which passes time scaled by its max speed to a CarCPHinder controller, and once
 * per interval spawns a batch ahead of the host player's AI sample index. Each HinderObject adds a
 * HinderBehaviour to its root GameObject, whose trigger handler applies slowdown or pet-skill
 * effects to a colliding craft and starts a knock-away animation. When that animation ends,
 * RealDead turns true and the manager clears and destroys the hinder on its next Update, also
 * culling hinders well behind the camera. G holds shared static settings and a craft lookup
 * helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Boo.Lang.Runtime;
using CarPhy;
using UnityScript.Lang;

/// <summary>
/// Per-object hit handling and fly-off animation; mAlive is true until a hit, false while flying
/// off, and true again once mRealDead is set.
/// </summary>
[Serializable]
public class HinderBehaviour : MonoBehaviour
{
    public Vector3 mHitPoint;
    /// <summary>
    /// End point of the fly-off lerp, computed by CalculatePath.
    /// </summary>
    public Vector3 mTargetPos;
    public bool mAlive = true;
    /// <summary>
    /// Fly-off duration in seconds; CalculatePath can only lower it and nothing restores it, so a
    /// slow hit shortens every later fly-off of this object.
    /// </summary>
    public float mFinishTime = 0.5f;
    float mTimePass = 0.0f;
    float mRotate = 0.0f;
    /// <summary>
    /// Start point of the fly-off lerp, captured in Die before the path is computed.
    /// </summary>
    Vector3 mOrgPos;
    HinderObject mHinderObject;
    /// <summary>
    /// Set when the fly-off finishes and never cleared; the manager polls it through
    /// HinderObject.RealDead to destroy the object.
    /// </summary>
    bool mRealDead = false;

    public virtual void Init(HinderObject hinderObj)
    {
        mHinderObject = hinderObj;
    }

    public virtual bool RealDead()
    {
        return mRealDead;
    }

    public virtual int GetHinderID()
    {
        if (mHinderObject == null)
			return -1;
        return mHinderObject.GetID();
    }

    public virtual bool IsAlive()
    {
        return mAlive;
    }

    /// <summary>
    /// Deactivating the hierarchy also halts Update, so a stopped hinder never reaches the RealDead
    /// state.
    /// </summary>
    public virtual void Stop()
    {
        mAlive = false;
        this.gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Ignored once hit, so the path and explosion effect are set up only once per hit.
    /// </summary>
    public virtual void Die(GameObject target, Vector3 hitPoint, float speed)
    {
        HinderBehaviour self = this;

        if (!mAlive)
        {
            return;
        }
        mHitPoint = hitPoint;
        mOrgPos = this.transform.position;
        self.CalculatePath(target, hitPoint, speed);
    }

    /// <summary>
    /// Example at speed 20: fTime = 0.4, so mFinishTime becomes 0.4; the target lies 1.2 units
    /// toward the hitter plus a local offset of (1.5 + xSign, 0.5, 10), then 10 more world units
    /// up.
    /// </summary>
    void CalculatePath(GameObject target, Vector3 hitPoint, float speed)
    {
        Vector3 dirVec = (this.transform.position - target.transform.position).normalized;

        if (dirVec == Vector3.zero)
            dirVec = this.transform.forward;

        Vector3 hitRelative = this.transform.InverseTransformPoint(hitPoint);
        // Side of the hit in local space: +1 right, -1 left, 0 dead centre, giving a local x
        // offset of 2.5, 0.5 or 1.5; callers passing this object's own position always get 0.
        int xSign = (int)((hitRelative.x != 0) ? Mathf.Sign(hitRelative.x) : 0);
        dirVec = -dirVec;
        // Example at speed 50: fTime = 1.0, which exceeds 0.5, so the default duration stays.
        float fTime = speed / 50.0f;

        mFinishTime = (fTime <= mFinishTime) ? fTime : mFinishTime;

        // Turning first makes the rotation in the next line measure the offset in a frame facing
        // the hitter.
        this.transform.LookAt(target.transform.position);
        mTargetPos = this.transform.position + dirVec * 1.2f + this.transform.rotation * new Vector3(1.5f + xSign, 0.5f, 0.5f * speed);
        mTargetPos.y += 0.5f * speed;
        mAlive = false;

        // The explosion effect is placed at the hinder's pose only if the load returned an object.
        GameObject go = ObjectLoader.LoadGameObject("Effect/Prop/BaoZha/BaoZha");

        if (go)
        {
            go.transform.position = this.transform.position;
            go.transform.rotation = this.transform.rotation;
        }
    }

    /// <summary>
    /// Runs the fly-off only while mAlive is false; a zero or negative deltaTime, as when paused,
    /// freezes it.
    /// </summary>
    public virtual void Update()
    {
        float deltaTime = Time.deltaTime;

        if (mAlive || deltaTime <= 0.0f)
            return;
        
        mTimePass += deltaTime;
        // The angle grows by 15 degrees each frame and the total is applied again each frame, so
        // the spin speeds up per frame and depends on frame rate.
        mRotate -= 15;
        // Lerp clamps its factor at 1, so the last frame lands exactly on mTargetPos.
        this.transform.position = Vector3.Lerp(mOrgPos, mTargetPos, mTimePass / mFinishTime);
        this.transform.Rotate(mRotate, 0.0f, mRotate);
        // Resets timers and hides the object; the manager removes it on its next Update once it
        // sees RealDead.
        if (mTimePass > mFinishTime)
        {
            mRealDead = true;
            mAlive = true;
            mTimePass = 0.0f;
            mRotate = 0.0f;
            this.gameObject.SetActiveRecursively(false);
        }
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
    }

    public virtual void OnCollisionStay(Collision collision)
    {
    }

    public virtual void OnCollisionExit(Collision collision)
    {
    }

    /// <summary>
    /// Three cases: the host player's craft, another player's craft, or an object with no
    /// CraftBehaviour on its root.
    /// </summary>
    public virtual void OnTriggerEnter(Collider other)
    {
        if (!IsAlive())
        {
            return;
        }

        if ((bool)other.gameObject.transform.root)
        {
            CraftBehaviour carBehaviour = other.gameObject.transform.root.gameObject.GetComponent<CraftBehaviour>();

            if ((bool)carBehaviour)
            {
                Player player = carBehaviour.GetCraft().GetPlayer();
                
                if (player != null  && player.IsHost())
                {
                    // Example: a ratio of 0.25 passes 250000 to ChanceEx.HitTarget.
                    float antiCollisionRadio = PetManager.Instance().GetCurPetSkillRatio(ESkillType.ST_AntiSpeedDown);
                    bool isAntiCollision = ChanceEx.HitTarget((int)(antiCollisionRadio * 1000000));
                    float speedUpRatio = PetManager.Instance().GetCurPetSkillRatio(ESkillType.ST_CrashSpeedUp);

                    if (carBehaviour.GetCraft() != null && carBehaviour.GetCraft().CanCollision())
                    {
                        // Crash speed-up wins over the anti-slowdown roll and counts as
                        // anti-collision so no vibration fires; with neither, the craft loses
                        // speed via SlowDown(0.5).
                        if (speedUpRatio > 0)
                        {
                            carBehaviour.GetCraft().CollisionSpeedUp();
                            PetSkillTrigger.Instance().TriggerPetSkill(ESkillType.ST_CrashSpeedUp);
                            isAntiCollision = true;
                        }
                        else if (isAntiCollision)
                        {
                            PetSkillTrigger.Instance().TriggerPetSkill(ESkillType.ST_AntiSpeedDown);
                        }
                        else
                        {
                            carBehaviour.GetCraft().SlowDown(0.5f);
                        }

                        carBehaviour.GetCraft().DestroyHinder();
                        carBehaviour.GetCraft().CollisionFire(transform.position);

                        // The hit count, vibration and fly-off run only while this hinder is still
                        // alive.
                        if (IsAlive())
                        {
                            player.UpdateHitHinder();

                            if (!isAntiCollision)
                                VibrateManager.Instance().Vibrate();

                            Die(other.gameObject, transform.position, carBehaviour.GetCraft().GetCurSpeed());
                        }
                    }
                    else if (!carBehaviour.GetCraft().CanCollision())
                    {
                        carBehaviour.GetCraft().SmallJet();
                    }
                }
                else if (player != null)
                {
                    HostPlayer hostPlayer = Singleton<PlayerManager>.Instance().GetHostPlayer();

                    if (hostPlayer == null)
                        return;
                    // Remote players knock hinders away only near the host; example: host 1000
                    // rest, other 1200 gives 200 and the hinder dies, 1400 gives 400 and it is
                    // ignored.
                    float fDis = (hostPlayer as Player).GetRaceInfo().GetRestDistance() - player.GetRaceInfo().GetRestDistance();

                    if (!(Mathf.Abs(fDis) <= 310.0f))
                    {
                        return;
                    }

                    if (carBehaviour.GetCraft() != null && (bool)IsAlive())
                    {
                        Die(other.gameObject, other.gameObject.transform.position, 50.0f);
                    }
                }
            }
            else
            {
                // Anything else reaching the trigger knocks the hinder away at a fixed speed of
                // 50.
                Die(other.gameObject, transform.position, 50.0f);
            }
        }
    }

    public virtual void OnTriggerStay(Collider other)
    {
    }

    public virtual void OnTriggerExit(Collider other)
    {
    }
}

/// <summary>
/// Wraps one obstacle: its id, its path controller and the HinderBehaviour on its root object.
/// </summary>
[Serializable]
public class HinderObject : ObjectBase
{
	/// <summary>
	/// Ids come from a per-batch counter starting at 1, so different batches reuse the same ids.
	/// </summary>
	int mId;
	CarCPHinder mController;
	/// <summary>
	/// Stays 0 until SetCarParam, so before that the controller gets a DeltaTime of 0.
	/// </summary>
	float mSpeedMul;
	HinderBehaviour mBehaviour;

	/// <summary>
	/// The controller is created only when the behaviour is added, so with a missing transform
	/// every controller call below does nothing.
	/// </summary>
	public HinderObject(Transform transform, int id) : base(transform)
	{
		mId = id;

		if (!transform)
		{
			Debug.LogError("Misssing Transform in Hinder");
		}
		else
		{
			HinderBehaviour behaviour = transform.root.gameObject.AddComponent<HinderBehaviour>();
			
			if (!behaviour)
			{
				DebugLog.Error("Missing Hinder Behaviour");
			}
			else
			{
				behaviour.Init(this);
				mBehaviour = behaviour;
				mController = new CarCPHinder(transform, null);
			}
		}
	}

	public virtual void Clear()
	{
		Stop();

		if ((bool)mBehaviour)
		{
			mBehaviour.Stop();
		}
	}

	public virtual bool RealDead()
	{
		return (bool)mBehaviour && mBehaviour.RealDead();
	}

	public virtual bool IsAlive()
	{
		return (bool)mBehaviour && mBehaviour.IsAlive();
	}

    /// <summary>
    /// Without a behaviour this returns the world origin, which the manager still projects through
    /// the camera.
    /// </summary>
    public override Vector3 GetPosition()
    {
        if (!mBehaviour)
        {
            return Vector3.zero;
        }
        return mBehaviour.transform.position;
    }

	public virtual int GetID()
	{
		return mId;
	}

	public virtual String GetName()
	{
		if (!mBehaviour)
		{
			return string.Empty;
		}
		return mBehaviour.transform.name;
	}

	public virtual void SetEnableControl(bool enable)
	{
		if (mController != null)
		{
			mController.EnableControl = enable;
		}
    }

	public virtual void Start()
	{
		if (mController != null)
		{
			mController.Run();
		}
	}

	public virtual void Stop()
	{
		if (mController != null)
		{
			mController.Stop();
		}
	}

	public virtual void SetStartIndex(int index, Vector3 offset)
	{
		if (mController != null)
		{
			mController.SetStartIndex(index, offset);
		}
	}

	public virtual void SetCarParam(CarParam carParam)
	{
		if (carParam == null)
			return;
		if (mController != null)
		{
			mController.SetCarParam(carParam);
		}
		mSpeedMul = carParam.MAX_SPEED;
	}

	public virtual void Reset()
	{
		if (mController != null)
		{
			mController.Reset();
		}
	}

	/// <summary>
	/// Example: deltaTime 0.02 with MAX_SPEED 30 gives a scaled DeltaTime of 0.6, while Update
	/// still receives the raw 0.02.
	/// </summary>
	public virtual void Update(float deltaTime)
	{
		if (mController != null)
		{
			mController.DeltaTime = deltaTime * mSpeedMul;
			mController.Update(deltaTime);
        }
	}
}

/// <summary>
/// Owns every active hinder, spawns batches on a timer and removes destroyed or off-screen ones.
/// </summary>
[Serializable]
public class SceneHinderManager : Singleton<SceneHinderManager>
{
    [NonSerialized]
    const int CHECK_POINT_PASS_COUNT = 10;
    [NonSerialized]
    const string PING_MIN_CHE_PATH = "PingMinChe/1400";
    int mCheckPointPass = 0;
    List<HinderObject> mCarHinderList = new List<HinderObject>();
    /// <summary>
    /// Buffer so hinders are not removed from mCarHinderList while it is being indexed.
    /// </summary>
    List<HinderObject> mPendingDelHinderList = new List<HinderObject>();
    /// <summary>
    /// Seconds between spawn batches.
    /// </summary>
    float mHinderTimeInterval = 5.0f;
    float mTimePass = 0.0f;

    public virtual void SetHinderTimeInterval(float val)
    {
        mHinderTimeInterval = val;
    }

    public virtual void Start()
    {
        for (int i = 0; i < mCarHinderList.Count; i++)
        {
            mCarHinderList[i].Start();
        }
    }

    public virtual void Stop()
    {
        for (int i = 0; i < mCarHinderList.Count; i++)
        {
            mCarHinderList[i].Stop();
        }
    }

    /// <summary>
    /// Stops only the first hinder with this id, since ids repeat across batches.
    /// </summary>
    public virtual void ResetHinder(int id)
    {
        for (int i = 0; i < mCarHinderList.Count; i++)
        {
            if (mCarHinderList[i].GetID() == id)
            {
                mCarHinderList[i].Stop();
                break;
            }
        }
    }

    /// <summary>
    /// Destroys every hinder without calling Clear on it, then empties both lists.
    /// </summary>
    public virtual void ClearUp()
    {
        Stop();

        for (int i = 0; i < mCarHinderList.Count; i++)
        {
            mCarHinderList[i].Destroy();
        }

        mCarHinderList.Clear();
        mPendingDelHinderList.Clear();
    }

    public virtual void Update(float deltaTime)
    {
        int i = 0;

        for (i = 0; (i < mCarHinderList.Count); i++)
        {
            mCarHinderList[i].Update(deltaTime);

            if ((bool)Camera.main)
            {
				Vector3 result = Camera.main.WorldToScreenPoint(mCarHinderList[i].GetPosition());

                // A screen z below -5 means more than 5 units behind the camera; this check is
                // skipped when there is no main camera.
                if ((result.z < -5.0f) || mCarHinderList[i].RealDead())
                {
                    mPendingDelHinderList.Add(mCarHinderList[i]);
                }
            }
        }

        if (mPendingDelHinderList.Count != 0)
        {
            for (i = 0; i < mPendingDelHinderList.Count; i++)
            {
                mPendingDelHinderList[i].Clear();
                mPendingDelHinderList[i].Destroy();

                if (mCarHinderList.Contains(mPendingDelHinderList[i]))
                {
                    mCarHinderList.Remove(mPendingDelHinderList[i]);
                }
            }

            mPendingDelHinderList.Clear();
        }

        // The timer resets to zero rather than subtracting the interval, so any overshoot past the
        // interval is dropped.
        mTimePass += deltaTime;

        if (mTimePass >= mHinderTimeInterval)
        {
            CreatePingMinChe();
            mTimePass = 0.0f;
        }
    }

    /// <summary>
    /// Only in Tutorial mode: spawns one hinder named "TutorialAim" five samples ahead, reusing the
    /// host AI's offset.
    /// </summary>
    public virtual void TutorialCreatePingMinChe()
    {
        if (Singleton<GameCtrlManager>.Instance().GetCurMode() != EGameCtrlMode.Tutorial)
            return;
        Level level = Singleton<LevelManager>.Instance().GetCurrentLevel();

        if (RuntimeServices.EqualityOperator(level, null))
            return;
        int nCarCount = level.GetCpCount();
        int seed = 0;
        Player hostPlayer = Singleton<PlayerManager>.Instance().GetHostPlayer();

        if (hostPlayer != null)
        {
            if (!hostPlayer.GetPlayerCraft().IsFinishMatch())
            {
                AIBase controller = hostPlayer.GetPlayerCraft().GetCarAi();

                if (controller == null)
                    return;
                int sampleCardStartIndex = 0;
                // Wraps around the sample list; example: CurrentIndex 98 with 100 samples gives 3.
                sampleCardStartIndex = (controller.CurrentIndex + 5) % AISampleList.Instance().SampleCount;
                // Integer Range excludes its upper bound, so this yields 1, 2 or 3.
                int nPingMinChe = UnityEngine.Random.Range(0, 3) + 1;
                GameObject lowObject = ObjectLoader.LoadGameObject(PING_MIN_CHE_PATH + nPingMinChe);

                if ((bool)lowObject)
                {
                    lowObject.name = "TutorialAim";
                    HinderObject hinderController = new HinderObject(lowObject.transform, ++seed);
                    CarParam carParam = new CarParam();
                    carParam.MAX_SPEED = 30.0f;
                    carParam.MAX_SPEED_UP = 1.0f;
                    hinderController.SetCarParam(carParam);
                    hinderController.SetStartIndex(sampleCardStartIndex, controller.Offset);
                    hinderController.Start();
                    mCarHinderList.Add(hinderController);
                }
            }
        }
    }

    /// <summary>
    /// Spawns nothing in Gold mode or once the host has finished the match.
    /// </summary>
    public virtual void CreatePingMinChe()
    {
        if (Singleton<GameCtrlManager>.Instance().GetCurMode() == EGameCtrlMode.Gold)
            return;
        Level level = Singleton<LevelManager>.Instance().GetCurrentLevel();

        if (RuntimeServices.EqualityOperator(level, null))
            return;
        int nCarCount = level.GetCpCount();
        int seed = 0;
        Player hostPlayer = Singleton<PlayerManager>.Instance().GetHostPlayer();

        if (hostPlayer != null)
        {
            if (!hostPlayer.GetPlayerCraft().IsFinishMatch())
            {
                AIBase controller = hostPlayer.GetPlayerCraft().GetCarAi();

                if (controller == null)
                    return;
                int nMingChecount;

                // Two or three hinders in these modes, three or four otherwise, since the integer
                // upper bound is excluded.
                if (Singleton<GameCtrlManager>.Instance().GetCurMode() == EGameCtrlMode.Tutorial || Singleton<GameCtrlManager>.Instance().GetCurMode() == EGameCtrlMode.NormalSpeed || Singleton<GameCtrlManager>.Instance().GetCurMode() == EGameCtrlMode.Eliminate)
                    nMingChecount = UnityEngine.Random.Range(2, 4);
                else
                    nMingChecount = UnityEngine.Random.Range(3, 5);
                int sampleCardStartIndex = 0;
                // Example: CurrentIndex 95 with 100 samples places hinders at 3, 7 and 11.
                sampleCardStartIndex = (controller.CurrentIndex + 8) % AISampleList.Instance().SampleCount;

                for (int i = 0; i < nMingChecount; i++)
                {
                    int nPingMinChe = UnityEngine.Random.Range(0, 3) + 1;
                    GameObject lowObject = ObjectLoader.LoadGameObject(PING_MIN_CHE_PATH + nPingMinChe);

                    if ((bool)lowObject)
                    {
                        HinderObject hinderController = new HinderObject(lowObject.transform, ++seed);
                        CarParam carParam = new CarParam();
                        carParam.MAX_SPEED = 30.0f;
                        carParam.MAX_SPEED_UP = 1.0f;
                        hinderController.SetCarParam(carParam);
                        // Random lateral offset between -7 and 7 so the batch does not line up.
                        hinderController.SetStartIndex(sampleCardStartIndex, new Vector3(0.0f, 0.0f, UnityEngine.Random.Range(-7.0f, 7.0f)));
                        hinderController.Start();
                        // The index advances only when the prefab loaded, so a failed load leaves
                        // no gap.
                        sampleCardStartIndex += 4;
                        sampleCardStartIndex %= AISampleList.Instance().SampleCount;
                        mCarHinderList.Add(hinderController);
                    }
                }
            }
        }
    }

    public virtual void OnNewLap()
    {
    }
}

/// <summary>
/// Static settings shared across scenes, plus a helper for reaching a craft.
/// </summary>
[Serializable]
public class G : MonoBehaviour
{
	[NonSerialized]
    public static OnlineGameClient GameClient_GS;
	[NonSerialized]
	public static float MusicMax = 1f;
	[NonSerialized]
	public static float SoundMax = 1f;


	/// <summary>
	/// Looks only at this exact object, not its root, and returns null when it has no
	/// CraftBehaviour.
	/// </summary>
	public static CraftBase GetPlayerCraft(GameObject gameObject)
    {
        CraftBehaviour craftBehaviour = gameObject.GetComponent<CraftBehaviour>();
        return (bool)craftBehaviour ? craftBehaviour.GetCraft() : null;
    }

    #region Unity lifecycle

    public virtual void Main()
    {
	}

    #endregion
}
