/*
 * Scene objects are built from a template, placed in the world, and hand out effects when a player
 * or another scene object touches them. SOTemplate holds the configured rules and SODesc the
 * per-instance placement. SceneObject.Initialize finds the template, loads the model and attaches
 * a SceneObjectBehaviour that forwards physics callbacks back here. Enter callbacks go through
 * Trigger, which checks type, presence and counts before asking EffectManager for an effect; exit
 * callbacks go through UnTrigger. Reaching the duration or the total trigger limit notifies
 * observers with SOET_Terminate and then sets mIsFinished.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

//----------------------------------------------------------------
/* 场景物件模板结构 */
[Serializable]
public class SOTemplate
{
	// 场景对象模板ID
	public int mID;

	// 类型，影响游戏规则
	public int mType;

	// 模板名称
	public string mName;
	// 起源，模型等资源的关联
	public string mSource;

	/* 状态（限制）： */
	// 持续时间，时间过渡后本类被回收
	// 该参数为0时默认为永久
	public float mDuration;
	// 触发次数，-1无限制
	public int mTriggerTimes;
   	// 每个对象触发次数限制
	public int mTriggerTimesPerTarget;
	// 可触发的类型
	public int mTriggerType;

	/* 影响（效果）： */
	// 促发的效果
	public int mTriggerEffectID;
	// 效果的参数
	// 排除用来计数的效果
	// 给与效果
	public float mEffectParam;

	// 是否可以用技能对象命中
	public bool mIsAimable;

	// 检测到离开是否销毁相应效果(给出的一般效果是一次性的)
	public bool mDestroyEffectWhenUnTrigger;

	// 是否需要远端同步，默认为false
	public bool mNeedRemoteAsyn;

	/// <summary>
	/// Only type and mask are set here; SceneObjectManager.Initialize fills the rest. mTriggerType
	/// is a bit mask tested with &amp; against SceneRunTimeObjectType values. In SceneObject's
	/// checks, mTriggerTimes ≤ 0 and mDuration ≤ 0 mean no limit, and mTriggerTimesPerTarget &lt; 0
	/// means no per-player limit.
	/// </summary>
	public SOTemplate()
	{
		mType = 0;
		mTriggerType = 0;
	}
}

// 场景对象实时参数
[Serializable]
public class SODesc
{

	// 模板ID
	public int mTemplateID;

	// 初始位置，默认模型坐标
	public bool mInitPosNRot;
	public Vector3 mInitPosition;
	public Quaternion mInitRotation;

	// 用户参数，以适应不同参数的变化
	public ParamTable mUserParam;

	/// <summary>
	/// mInitPosNRot defaults to true, so a desc left unchanged places the actor at the world
	/// origin.
	/// </summary>
	public SODesc()
	{
		mInitPosNRot = true;
		mInitPosition = Vector3.zero;
		mInitRotation = Quaternion.identity;
		mUserParam = new ParamTable();
	}
}
// 场景对象结构
[Serializable]
public class SceneObject
{
	// 模板
	protected SOTemplate mTemplate;
	// 生存时间（出现时间）
	protected float mEscapedTime;
	// 已被触发次数
	protected int mCurrentTriggerTimes;
	// 清除标记
	protected bool mIsFinished;

	/* 实例化数据 */
	// Actor指向
	protected GameObject mActor;
	// 物件的（GameObject）附属类
	protected SceneObjectBehaviour mSOBehaviour;
	// 实例ID
	protected int mInstanceID;
	// 用户参数
	protected ParamTable mUserParam;
	// 可触发对象的最大次数限制（每次）
	// 目标类型 + 目标ID与触发次数的映射表
	protected Dictionary<int, int> mTriggerTargetsTimes;
	// 摩擦到的目标
	// 目标类型 + 目标ID 到 效果ID 的映射表
	protected Dictionary<int, int> mInsideTargetsEffect;

	/// <summary>
	/// Observers get each event in registration order; an observer added twice hears each event
	/// twice.
	/// </summary>
	protected List<ISceneObjectEvent> mEventObserver;

	/// <summary>
	/// mTriggerTargetsTimes maps a player ID to how many times that player has triggered this
	/// object. mInsideTargetsEffect maps the ID of a player currently inside to the effect handle
	/// it was given. The code stores only player IDs in both.
	/// </summary>
	public SceneObject(int id)
	{
		mTriggerTargetsTimes = new Dictionary<int, int>();
		mInsideTargetsEffect = new Dictionary<int, int>();
		mEventObserver = new List<ISceneObjectEvent>();
		mInstanceID = id;
	}

	/// <summary>
	/// Only the lifetime clock advances here; the total trigger limit is checked inside Trigger.
	/// </summary>
	public virtual void Tick(float deltaTime)
	{
		if(mIsFinished)
			return;

		CheckFinishedByTime(deltaTime);
	}

	public virtual void RegisterOnEvent(ISceneObjectEvent observer)
	{
		mEventObserver.Add(observer);
	}

	/// <summary>
	/// Indices are gathered first and removed from the highest down, so each removal leaves the
	/// lower stored indices valid; every copy of the observer goes.
	/// </summary>
	public virtual void UnregisterOnEvent(ISceneObjectEvent observer)
	{
		List<int> removeList = new List<int>();
		for (int index = 0; index < mEventObserver.Count; index++)
		{
			if (observer == mEventObserver[index])
				removeList.Add(index);
		}
		for (int index = removeList.Count - 1; index >= 0; index--)
		{
			mEventObserver.RemoveAt(removeList[index]);
		}
	}

	public virtual void NotifyEvent(SOEventType @event)
	{
		for (int index = 0; index < mEventObserver.Count; index++)
		{
			mEventObserver[index].OnEvent(this, @event);
		}
	}

	protected virtual void NotifyEnd()
	{
		NotifyEvent(SOEventType.SOET_Terminate);
	}

	/// <summary>
	/// Returns false with nothing loaded when the template ID is unknown or the model fails to
	/// load. Templates must already be read by SceneObjectManager.Initialize.
	/// </summary>
	public virtual bool Initialize(SODesc desc)
	{
		mTemplate = Singleton<SceneObjectManager>.Instance().GetTemplate(desc.mTemplateID);
		if (mTemplate == null)
		{
			return false;
		}

		mActor = ObjectLoader.LoadGameObject(mTemplate.mSource);
		if (mActor == null)
		{
			return false;
		}
		if (desc.mInitPosNRot)
		{
			mActor.transform.position = desc.mInitPosition;
			if (!desc.mInitRotation.Equals(Vector3.zero))
				mActor.transform.rotation = desc.mInitRotation;
		}

		// A component already on the prefab is used as it is, and either way is initialized with
		// this object so its collision callbacks reach it.
		mSOBehaviour = mActor.GetComponent<SceneObjectBehaviour>();
		if (mSOBehaviour == null)
		{
			mSOBehaviour = mActor.AddComponent<SceneObjectBehaviour>();
		}
		// Runs only after mTemplate is set, so every callback the behaviour forwards can read the
		// template.
		mSOBehaviour.Initialize(this);

		mUserParam = desc.mUserParam;
		return true;
	}
	/// <summary>
	/// Destroys the model only; observers are not notified and the effects already handed out stay.
	/// </summary>
	public virtual void Terminate()
	{
		if(mActor)
		{
			GameObject.Destroy(mActor);
			mActor = null;
		}
	}

	/// <summary>
	/// GetComponentsInChildren includes the actor itself but skips inactive children, so renderers
	/// under inactive objects keep their state.
	/// </summary>
	public virtual void MakeVisible(bool visible)
	{
		if (mActor == null)
			return;

		MeshRenderer[] meshRenderers = mActor.GetComponentsInChildren<MeshRenderer>() as MeshRenderer[];
		if (meshRenderers != null)
		{
			foreach (MeshRenderer mr in meshRenderers)
			{
				mr.enabled = visible;
			}
		}

		ParticleRenderer[] particleRenderers = mActor.GetComponentsInChildren<ParticleRenderer>() as ParticleRenderer[];
		if (particleRenderers != null)
		{
			foreach (ParticleRenderer pr in particleRenderers)
			{
				pr.enabled = visible;
			}
		}
	}

	public virtual bool IsFinished()
	{
		return mIsFinished;
	}
	public virtual SOTemplate GetTemplate()
	{
		return mTemplate;
	}
	/// <summary>
	/// Reads through mTemplate, so it needs a successful Initialize first.
	/// </summary>
	public virtual float GetDuration()
	{
		return mTemplate.mDuration;
	}
	public virtual GameObject GetActor()
	{
		return mActor;
	}

	public virtual int GetInstanceID()
	{
		return mInstanceID;
	}
	public virtual ParamTable GetUserParam()
	{
		return mUserParam;
	}

	// 设置位置
	public virtual void SetLocation(Vector3 loc)
	{
		if(mActor)
			mActor.transform.position = loc;
	}

	// 物件持续时间
	protected virtual void CheckFinishedByTime(float deltaTime)
	{
		// 耗时
		mEscapedTime += deltaTime;

		// Time is added before this check, so a permanent object (duration 0 or less) still ages
		// but never finishes here.
		if(GetDuration() <= 0)
			return;

		if(mEscapedTime >= GetDuration())
		{
			// 此处添加事件通知
			NotifyEnd();
			// Set after NotifyEnd, so observers handling SOET_Terminate still see IsFinished()
			// false. With duration 5 and 0.02 s ticks, the object finishes on the tick that brings
			// the total to 5 s.
			mIsFinished = true;
		}
	}

	// 物件可触发总次数
	protected virtual void CheckFinishedByTriggerTime()
	{
		// Counts first, then compares: with mTriggerTimes 3, the third successful Trigger finishes
		// the object.
		mCurrentTriggerTimes++;
		// 总的触发次数
		if (mTemplate.mTriggerTimes > 0 && mCurrentTriggerTimes >= mTemplate.mTriggerTimes)
		{
			// 此处添加事件通知
			NotifyEnd();
			mIsFinished = true;
		}
	}

	// 场景对象枚举转化为int类型，方便游戏逻辑处理
	public virtual int EnumToInt(SceneRunTimeObjectType triggerType)
	{
		return (int)triggerType;
	}
	// 玩家对象枚举转化为int类型，方便游戏逻辑处理
	public virtual int EnumToInt(PlayerPropertyType triggerType)
	{
		return (int)triggerType;
	}

	// 判断可触发类型
	protected virtual bool IsTriggerable(SceneRunTimeObjectType triggerType, int id)
	{
		// 已经结束
		if (mIsFinished)
			return false;

		// If the template's mask lacks the bit for this target type, the target is ignored.
		if ((mTemplate.mTriggerType & EnumToInt(triggerType)) == 0)
			return false;

		// Players are also rejected when PlayerManager has no player with this ID or the player's
		// IsPropTriggerable is false.
		if (triggerType == SceneRunTimeObjectType.SRTOT_Player)
		{
			Player player = Singleton<PlayerManager>.Instance().GetPlayer(id);
			if (player == null)
			{
				return false;
			}
			if (!player.IsPropTriggerable())
			{
				return false;
			}
		}

		return true;
	}

	// 动态改变模板属性，对重生及重复出现直接复制模板即可完成
	// 检测目标触发次数限制
	protected virtual bool CheckTargetTriggerTimes(SceneRunTimeObjectType triggerType, int id)
	{
		// A passing check also records the trigger. With a limit of 2, the first call adds the
		// player with count 1, the second finds 1 < 2 and raises it to 2, and the third finds 2 ≥
		// 2 and refuses. A limit of 0 still lets the first call through. Non-player targets are
		// never counted.
		if(mTemplate.mTriggerTimesPerTarget < 0)
			return true;

		if (triggerType == SceneRunTimeObjectType.SRTOT_Player)
		{
			if(mTriggerTargetsTimes.ContainsKey(id))
			{
				// 达到了触发上限
				if(mTriggerTargetsTimes[id] >= mTemplate.mTriggerTimesPerTarget)
				{
					return false;
				}

				// 触发次数自增
				mTriggerTargetsTimes[id] ++;
			}
			else
			{
				// 添加进列表
				mTriggerTargetsTimes.Add(id, 1);
			}
		}
		return true;
	}

	// 判断可触发的目标是否已经在内部，已经在内部的不进行再次效果触发
	public virtual bool CheckTargetIsInside(SceneRunTimeObjectType triggerType, int id)
	{
		// Only players are tracked, so scene objects are never reported as inside.
		if (triggerType == SceneRunTimeObjectType.SRTOT_Player && mInsideTargetsEffect.ContainsKey(id))
		{
			return true;
		}
		return false;
	}

	// 处理触发行为
	public virtual void Trigger(SceneRunTimeObjectType triggerType, int id)
	{
		// The inside check runs before the per-target count, so a player still holding an effect
		// uses up no count. It also keeps the later Add from meeting a duplicate key, which would
		// throw.
		if (!IsTriggerable(triggerType, id))
			return;
		// 检测是否已在目标列表中
		if(CheckTargetIsInside(triggerType, id))
			return;

		// 可触发项目数触发次数限制
		if (!CheckTargetTriggerTimes(triggerType, id))
			return;

		// 创建效果实现交互
		int effectHandle = Singleton<EffectManager>.Instance().CreateCoEffect(CreateEffectDesc(triggerType, id));

		// Only players are recorded as inside, so a scene object target can trigger again on each
		// enter.
		if(triggerType == SceneRunTimeObjectType.SRTOT_Player)
		{
			// 加入目标列表，以记录内部目标
			mInsideTargetsEffect.Add(id, effectHandle);
		}

		// 物件可触发总次数
		CheckFinishedByTriggerTime();

		// 通知触发了物件的状态，维持各种计数的准确性，如场景游戏循环可能依赖于物件一定会被碰撞才能
		// 结束游戏
		Singleton<SceneObjectManager>.Instance().NotifySceneObjectTrigger(this);
	}

	// 处理离开触发区行为
	public virtual void UnTrigger(SceneRunTimeObjectType triggerType, int id)
	{
		// 玩家类型
		if(triggerType == SceneRunTimeObjectType.SRTOT_Player)
		{
			// 内部是否有次目标
			if(mInsideTargetsEffect.ContainsKey(id))
			{
				// 如果模板中配置了检测到离开则销毁该目标所得效果
				if(mTemplate.mDestroyEffectWhenUnTrigger)
				{
					// 移除效果
					Singleton<EffectManager>.Instance().DestroyCoEffect(mInsideTargetsEffect[id]);
				}

				// 从列表中移除
				mInsideTargetsEffect.Remove(id);
			}
		}
	}

	/// <summary>
	/// Builds the effect request from the template's effect ID. This instance's ID is the executor
	/// and the triggering ID is the target, both cast to uint.
	/// </summary>
	public virtual CoEffectDesc CreateEffectDesc(SceneRunTimeObjectType triggerType, int id)
	{
		CoEffectDesc cedResult = new CoEffectDesc();
		cedResult.mTemplateID = mTemplate.mTriggerEffectID;
		cedResult.mRTParamInt.Add("RTTI_EAExecutorType0", 2);
		cedResult.mRTParamUInt.Add("RTTI_EAExecutorID0", (uint)mInstanceID);
		cedResult.mRTParamInt.Add("RTTI_EATargetType0", (int)triggerType);
		cedResult.mRTParamUInt.Add("RTTI_EATargetID0", (uint)id);
		return cedResult;
	}

	/// <summary>
	/// A player is found through a CraftBehaviour on the parent of the touched object, so a
	/// collider with no parent is never taken as a player. A scene object is found through a
	/// SceneObjectBehaviour on the touched object itself. If both bits are set, both checks run for
	/// one contact.
	/// </summary>
	public virtual void OnCollisionEnter(Collision collision)
	{
		// 碰撞检测
		if ((mTemplate.mTriggerType & EnumToInt(SceneRunTimeObjectType.SRTOT_Player)) != 0)
		{
			// 玩家
			if (collision.gameObject.transform.parent)
			{
				CraftBehaviour cBehaviour = collision.gameObject.transform.parent.gameObject.GetComponent<CraftBehaviour>();
				if (cBehaviour)
				{
					Player player = cBehaviour.GetCraft().GetPlayer();
					if (player != null)
						Trigger(SceneRunTimeObjectType.SRTOT_Player, player.GetPlayerId());
				}
			}
		}

		if(((int)mTemplate.mTriggerType & EnumToInt(SceneRunTimeObjectType.SRTOT_SceneObject)) != 0)
		{
			// 场景对象
			SceneObjectBehaviour sceneObjectBehaviour = collision.gameObject.GetComponent<SceneObjectBehaviour>();
			if (sceneObjectBehaviour)
			{
				SceneObject so = sceneObjectBehaviour.GetSO();
				Trigger(SceneRunTimeObjectType.SRTOT_SceneObject, so.GetInstanceID());
			}
		}
	}

	/// <summary>
	/// Does nothing, so only enter and exit events change trigger state.
	/// </summary>
	public virtual void OnCollisionStay(Collision collision)
	{
	}
	/// <summary>
	/// Same detection as OnCollisionEnter but calls UnTrigger, which acts only on player targets.
	/// </summary>
	public virtual void OnCollisionExit(Collision collision)
	{
		// 碰撞检测
		if ((mTemplate.mTriggerType & EnumToInt(SceneRunTimeObjectType.SRTOT_Player)) != 0)
		{
			// 玩家
			if(collision.gameObject.transform.parent)
			{
				CraftBehaviour cBehaviour = collision.gameObject.transform.parent.gameObject.GetComponent<CraftBehaviour>();
				if(cBehaviour)
				{
					Player player = cBehaviour.GetCraft().GetPlayer();
					if(player != null)
						UnTrigger(SceneRunTimeObjectType.SRTOT_Player, player.GetPlayerId());
				}
			}
		}

		if (((int)mTemplate.mTriggerType & EnumToInt(SceneRunTimeObjectType.SRTOT_SceneObject)) != 0)
		{
			// 场景对象
			SceneObjectBehaviour sceneObjectBehaviour = collision.gameObject.GetComponent<SceneObjectBehaviour>();
			if (sceneObjectBehaviour)
			{
				SceneObject so = sceneObjectBehaviour.GetSO();
				UnTrigger(SceneRunTimeObjectType.SRTOT_SceneObject, so.GetInstanceID());
			}
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		// 碰撞检测
		if ((mTemplate.mTriggerType & EnumToInt(SceneRunTimeObjectType.SRTOT_Player)) != 0)
		{
			// 玩家
			if (other.gameObject.transform.parent)
			{
				CraftBehaviour cBehaviour = other.gameObject.transform.parent.gameObject.GetComponent<CraftBehaviour>();
				if (cBehaviour)
				{
					Player player = cBehaviour.GetCraft().GetPlayer();
					if (player != null)
						Trigger(SceneRunTimeObjectType.SRTOT_Player, player.GetPlayerId());
				}
			}
		}

		if(((int)mTemplate.mTriggerType & EnumToInt(SceneRunTimeObjectType.SRTOT_SceneObject)) != 0)
		{
			// 场景对象
			SceneObjectBehaviour sceneObjectBehaviour = other.gameObject.GetComponent<SceneObjectBehaviour>();
			if (sceneObjectBehaviour)
			{
				SceneObject so = sceneObjectBehaviour.GetSO();
				Trigger(SceneRunTimeObjectType.SRTOT_SceneObject, so.GetInstanceID());
			}
		}
	}

	public virtual void OnTriggerStay(Collider other)
	{
	}
	public virtual void OnTriggerExit(Collider other)
	{
		// 碰撞检测
		if ((mTemplate.mTriggerType & EnumToInt(SceneRunTimeObjectType.SRTOT_Player)) != 0)
		{
			// 玩家
			if (other.gameObject.transform.parent)
			{
				CraftBehaviour cBehaviour = other.gameObject.transform.parent.gameObject.GetComponent<CraftBehaviour>();
				if (cBehaviour)
				{
					Player player = cBehaviour.GetCraft().GetPlayer();
					if (player != null)
						UnTrigger(SceneRunTimeObjectType.SRTOT_Player, player.GetPlayerId());
				}
			}
		}

		if(((int)mTemplate.mTriggerType & EnumToInt(SceneRunTimeObjectType.SRTOT_SceneObject)) != 0)
		{
			// 场景对象
			SceneObjectBehaviour sceneObjectBehaviour = other.gameObject.GetComponent<SceneObjectBehaviour>();
			if (sceneObjectBehaviour)
			{
				SceneObject so = sceneObjectBehaviour.GetSO();
				UnTrigger(SceneRunTimeObjectType.SRTOT_SceneObject, so.GetInstanceID());
			}
		}
	}
}
//----------------------------------------------------------------
/* 道具放置类 */
[Serializable]
public class SOPropGiver : SceneObject
{
    public SOPropGiver(int id): base(id)
    {

    }

	// 处理效果产生
	public override CoEffectDesc CreateEffectDesc(SceneRunTimeObjectType triggerType, int id)
	{
		// Starts with the same four parameters as SceneObject.CreateEffectDesc, then adds the
		// property type to apply and the prop ID as a float.
		CoEffectDesc cedResult = new CoEffectDesc();
		cedResult.mTemplateID = mTemplate.mTriggerEffectID;
		cedResult.mRTParamInt.Add("RTTI_EAExecutorType0", 2);
		cedResult.mRTParamUInt.Add("RTTI_EAExecutorID0", (uint)mInstanceID);
		cedResult.mRTParamInt.Add("RTTI_EATargetType0", (int)triggerType);
		cedResult.mRTParamUInt.Add("RTTI_EATargetID0", (uint)id);

		// 道具放置只对玩家生效
		cedResult.mRTParamInt.Add("RTTI_EEParamInt0", EnumToInt(PlayerPropertyType.PPT_AddStoreProp));
		float propTemplateID = mTemplate.mEffectParam;
		// An mEffectParam above 0 is the prop ID itself; at 0 or below one is picked: -1 by player
		// rank, -2 by the distance path, 0 by a plain random draw.
		if(propTemplateID <= 0)
			propTemplateID = CreateRandomPropID(propTemplateID, triggerType, id);
		cedResult.mRTParamFloat.Add("RTTI_EEParamFloat0", propTemplateID);

		return cedResult;
	}

	// 创建道具ID
	protected virtual int CreateRandomPropID(float randomType, SceneRunTimeObjectType triggerType, int id)
	{
		// For players, values strictly between -1.5 and 0 use ranking and values below -1.5 use
		// the task path. Exactly -1.5, 0, or any non-player target falls through to the random
		// draw.
		if (triggerType == SceneRunTimeObjectType.SRTOT_Player)
		{
			if(randomType < 0 && randomType > -1.5f)
			{
				return CreateRandomPropIDByRanking(Singleton<PlayerRankManager>.Instance().GetPlayerRank(id));
			}
			else if(randomType < -1.5f)
			{
				return CreateRandomPropIDByTheTask5(id);
			}
		}
			return CreateRandomPropIDByTime();
	}

	// 按照玩家ID的排名來區分道具的組價機率
	protected virtual int CreateRandomPropIDByRanking(int ranking)
	{
		/* 占不占先优势均摊 */
		if(ranking >= 1 && ranking <= PropFactory.RANK_NUM)
		{
			// Random.Range with floats includes both ends, so GetPropID receives a value from 0 to
			// 1. Ranks outside 1..RANK_NUM use the plain random draw.
			return PropFactory.GetPropID(UnityEngine.Random.Range(0, 1.0f));
		}
		else
		{
			return CreateRandomPropIDByTime();
		}
	}

	// 第五次任务道具生成方法
	protected virtual int CreateRandomPropIDByTheTask5(int playerId)
	{
		Player player = Singleton<PlayerManager>.Instance().GetPlayer(playerId);
		if(player != null)
		{
			// 身边道具的距离
			float distance = player.GetNearestDistance(true);

			// 等级
			int level = 0;

			// Distance bands: 30 or less gives 0, above 30 up to 100 gives 1, beyond that 2, then
			// one is added; 45 gives level 2.
			if(distance <= 30)
				level = 0;
			else if(distance > 30 && distance <= 100)
				level = 1;
			else
				level = 2;

			level += 1;
			return 0;
		}

   		// A player ID that PlayerManager does not know falls back to the random draw.
   		return CreateRandomPropIDByTime();
	}

	// 依靠时间创建随机
	protected virtual int CreateRandomPropIDByTime()
	{
   		// The float draw is truncated, so 3.7 becomes ID 3; draws start at 1, so ID 0 is not
   		// produced here.
   		return (int)UnityEngine.Random.Range(1.0f, PropFactory.PROP_NUM + 1);
	}
};
//----------------------------------------------------------------
/* 效果道具类 */
[Serializable]
public class SOPropEffector : SceneObject
{
    /// <summary>
    /// Adds nothing to SceneObject; the template's type only decides which class CreateSO builds.
    /// </summary>
    public SOPropEffector(int id): base(id)
    {

    }
};
//----------------------------------------------------------------
/* 任务效果类 */
[Serializable]
public class SOTaskEffector : SceneObject
{
    public SOTaskEffector(int id): base(id)
    {

    }
};
//----------------------------------------------------------------
/* 场景效果类 */
[Serializable]
public class SOZoneEffector : SceneObject
{
    public SOZoneEffector(int id): base(id)
    {

    }
};
//----------------------------------------------------------------
