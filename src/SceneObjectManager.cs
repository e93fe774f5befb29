/*
 * Owns the scene object templates and the live scene objects. Initialize reads templates from the
 * SceneObjectFactory config array. CreateSceneObject builds the class for the template's type,
 * initializes it and stores it under a new counter ID. Update ticks live objects and removes
 * finished ones, and Reset terminates all objects and restarts the counter while the templates
 * stay loaded. Scene objects report each successful trigger through NotifySceneObjectTrigger,
 * which passes it on to registered listeners.
 */
using System;
using System.Collections.Generic;

using UnityEngine;


//----------------------------------------------------------------
/* 场景对象管理器 */
[Serializable]
public class SceneObjectManager : Singleton<SceneObjectManager>
{

	/* SOTemplate列表 */
	protected Dictionary<int, SOTemplate> mSOTemplates;

	/* 场景对象列表 */
	protected Dictionary<int, SceneObject> mSOs;

	/* 累加计数器，以生成对象的实际ID */
	protected int mSOCounter;

	//----------//----------------------------------------------------------------
	/* 场景对象被触发通知列表 */
	private List<ISceneObjectTriggerNotify> mNotifyTriggerList;

	public SceneObjectManager()
	{
		mSOTemplates = new Dictionary<int, SOTemplate>();
		mSOs = new Dictionary<int, SceneObject>();
		mNotifyTriggerList = new List<ISceneObjectTriggerNotify>();
	}

	//----------//----------------------------------------------------------------
	/* 管理器的逻辑起始 */
	// 复原默认数据
	public virtual void Reset()
	{
		/* 累加计数器 */
		mSOCounter = 0;

		// The counter is reset before the purge, so IDs handed out after a Reset start again at 1
		// and can repeat earlier ones.
		PurgeSOs();
	}

	/* 清理现有资源 */
	protected virtual void PurgeSOs()
	{
		Dictionary<int, SceneObject>.Enumerator it = mSOs.GetEnumerator();
		while(it.MoveNext())
		{
			it.Current.Value.Terminate();
		}
		mSOs.Clear();
	}

	// 初始化资源
	public virtual bool Initialize()
	{
		/* 读取配置数据 */
		CDArray cda = Singleton<ConfigManager>.Instance().GetCDArray(SceneObjectFactory.mKeyStr, "SceneObjectFactory");
		if (cda == null)
			return false;

		for (int i = 0; i < cda.GetNum(); i++)
		{
			CDTable cdt = cda.GetTable(i);
			if (cdt == null)
				continue;

			int nID = (int)cdt.GetFloat("ID");
			// Rows with ID 0 are skipped and a repeated ID keeps the first row, so calling
			// Initialize again leaves existing templates unchanged.
			if (nID == 0 || mSOTemplates.ContainsKey(nID))
				continue;

			SOTemplate soTemplate = new SOTemplate();
			soTemplate.mID = nID;
			soTemplate.mType = (int)cdt.GetFloat("Type");
			soTemplate.mName = cdt.GetString("Name");
			soTemplate.mSource = cdt.GetString("Source");
			soTemplate.mDuration = cdt.GetFloat("Duration");
			soTemplate.mTriggerTimes = (int)cdt.GetFloat("TriggerTimes");
			soTemplate.mTriggerTimesPerTarget = (int)cdt.GetFloat("TriggerTimesPerTarget");
			soTemplate.mTriggerType = (int)cdt.GetFloat("TriggerType");
			soTemplate.mTriggerEffectID = (int)cdt.GetFloat("TriggerEffectID");
			soTemplate.mEffectParam = cdt.GetFloat("EffectParam");
			soTemplate.mIsAimable = (cdt.GetFloat("IsAimable") != 0);
			soTemplate.mDestroyEffectWhenUnTrigger = (cdt.GetFloat("DestroyEffectWhenUnTrigger") != 0);
			// IsAimable and DestroyEffectWhenUnTrigger are true for any non-zero value, while
			// NeedRemoteAsyn needs exactly 1.
			soTemplate.mNeedRemoteAsyn = (cdt.GetFloat("NeedRemoteAsyn") == 1);
			mSOTemplates.Add(soTemplate.mID, soTemplate);
		}

		return true;
	}
	public virtual void Terminate()
	{
		Reset();
	}
	public virtual void Update(float deltaTime)
	{
		/* 需要首先检查当前对象是否已经完整，需要删除可用索引记录列表 */
		List<int> idList = new List<int>();

		/* 不删除迭代器，而是先取出需要删除的id */
		Dictionary<int, SceneObject>.Enumerator it = mSOs.GetEnumerator();
		// Two passes, because a Dictionary cannot be changed while it is enumerated: finished IDs
		// are gathered first, then terminated and removed. A finished object is not ticked again,
		// and one that finishes during this Tick is removed on the next Update.
		while (it.MoveNext())
		{
			SceneObject so = it.Current.Value;
			if (so.IsFinished())
			{
				idList.Add(it.Current.Key);
			}
			else
			{
				so.Tick(deltaTime);
			}
		}

		/* 以熟悉的方式清除列表 */
		for (int i = idList.Count - 1; i >= 0; i--)
		{
			mSOs[idList[i]].Terminate();
			mSOs.Remove(idList[i]);
		}
	}

	// 用某种类型的参数创建对象
	public virtual int CreateSceneObject(SODesc desc)
	{
		if (!mSOTemplates.ContainsKey(desc.mTemplateID))
		{
			return 0;
		}

		// The ID is worked out without touching the counter, so a failed create leaves it as it
		// was. With the counter at 4 the object gets ID 5, and the counter becomes 5 only once the
		// object is stored. A return of 0 means failure, since stored IDs start at 1.
		int soID = mSOCounter + 1;
		SceneObject so = CreateSO(mSOTemplates[desc.mTemplateID].mType, soID);
		if (so == null)
		{
			return 0;
		}

		if (!so.Initialize(desc))
		{
			so.Terminate();
			so = null;

			return 0;
		}

		mSOs.Add(++mSOCounter, so);
		return mSOCounter;
	}
	/// <summary>
	/// An unknown template type gives null, which CreateSceneObject reports as 0.
	/// </summary>
	protected virtual SceneObject CreateSO(int oType, int id)
	{
		SceneObject so = null;
		switch (oType)
		{
			case (int)SceneObjectType.SOT_PropGiver: so = new SOPropGiver(id);break;
			case (int)SceneObjectType.SOT_PropEffector:so = new SOPropEffector(id);break;
			case (int)SceneObjectType.SOT_TaskEffector:so = new SOTaskEffector(id);break;
			case (int)SceneObjectType.SOT_ZoneEffector:so = new SOZoneEffector(id);break;
		}
		return so;
	}

	// 删除场景对象
	public virtual void DestroySceneObject(int id)
	{
		if (!mSOs.ContainsKey(id))
			return;

		mSOs[id].Terminate();
		mSOs.Remove(id);
	}
	//  获取场景对象
	public virtual SceneObject GetSceneObject(int id)
	{
		return mSOs.ContainsKey(id) ? mSOs[id] : null;
	}
	// 获取场景对象相关的模板
	public virtual SOTemplate GetTemplate(int id)
	{
		return mSOTemplates.ContainsKey(id) ? mSOTemplates[id] : null;
	}
	// 获取场景对象列表
	public virtual List<SceneObject> GetAllSOList()
	{
		// Returns a new list, so callers can keep or change it without touching mSOs; the objects
		// in it are the live ones.
		List<SceneObject> resultList = new List<SceneObject>();
		Dictionary<int, SceneObject>.Enumerator it = mSOs.GetEnumerator();
		while (it.MoveNext())
		{
			SceneObject so = it.Current.Value;
			resultList.Add(so);
		}
		return resultList;
	}

	public virtual void RegisterTriggerNotify(ISceneObjectTriggerNotify sceneObjTriggerNotify)
	{
		// A listener already in the list is ignored, so each is notified once per trigger.
		for (int i = 0; i < mNotifyTriggerList.Count; i++)
		{
			// 已经注册过
			if (mNotifyTriggerList[i] == sceneObjTriggerNotify)
				return;
		}

		mNotifyTriggerList.Add(sceneObjTriggerNotify);
	}

	public virtual void UnRegisterTriggerNotify(ISceneObjectTriggerNotify sceneObjTriggerNotify)
	{
		mNotifyTriggerList.Remove(sceneObjTriggerNotify);
	}

	public virtual void NotifySceneObjectTrigger(SceneObject sceneObj)
	{
		for (int i = 0; i < mNotifyTriggerList.Count; i++)
		{
			mNotifyTriggerList[i].NotifyTrigger(sceneObj);
		}
	}
};
//----------------------------------------------------------------
