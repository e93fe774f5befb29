/*
 * Spawns prop boxes at the current level's prop points and respawns each box a fixed time after it
 * is triggered. BeginCreatePropBox loads the points, registers for trigger callbacks and creates a
 * scene object for each point. NotifyTrigger records a triggered box by its sop_id and removes it
 * from the id map. Update ages those records and recreates a box once RECREATE_TIME has passed.
 * End unregisters and clears all state, after which Update and NotifyTrigger do nothing.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class LostBoxData 
{ 
    public int mID;
    public float mLostTime;
}

[Serializable]
public class PropBoxManager : Singleton<PropBoxManager>, ISceneObjectTriggerNotify
{
	/// <summary>
	/// Seconds between a box being triggered and its respawn; the constructor sets it to 5.
	/// </summary>
	readonly private float  RECREATE_TIME;

	private SceneObjectPoint[] mSOPointList;
	/// <summary>
	/// Maps a point's mID to the scene object id created there. The entry is removed while the box
	/// waits to respawn.
	/// </summary>
	private Dictionary<int, int> mSODictionry;
	
	private List<LostBoxData> mLostBoxList;
	
	public PropBoxManager() {
		RECREATE_TIME = 5f;
		mSODictionry = new Dictionary<int, int>();
		mLostBoxList = new List<LostBoxData>();
	}
	
	public virtual bool BeginCreatePropBox()
	{
		if(!LevelManager.Instance().LoadLevelPropPoint())
		{
			UnityEngine.Debug.LogError ("Can't Load LevelPropPoint.");
			return false;
		}

		mSOPointList = LevelManager.Instance().GetCurrentLevel().GetPropPointList();
		mLostBoxList.Clear();
		SceneObjectManager.Instance().RegisterTriggerNotify(this);
		
		CreateSceneObject();
		
		return true;
	}

	public virtual void End()
	{
		SceneObjectManager.Instance().UnRegisterTriggerNotify(this);
		
		mSOPointList = null;
		mLostBoxList.Clear();
		mSODictionry.Clear();
	}
	
	public virtual bool IsListenPropBox()
	{
		if (mSOPointList == null)
			return false;
		
		return true;
	}
	
	/// <summary>创建场景物件(注:创建光圈,关联用)</summary>
	public virtual void CreateSceneObject()
	{
		if (mSOPointList == null)
			return;
			
		for (int i = 0; i < mSOPointList.Length; i++)
		{
			SceneObjectPoint sop = mSOPointList[i];
			if (sop != null)
				CreateSceneObject(sop);
		}
	}
	
	public virtual void Update(float deltaTime)
	{
		if (!IsListenPropBox())
			return;
		
		// Due records are collected first and removed in a second loop, because removing from
		// mLostBoxList while indexing it would skip entries.
		List<LostBoxData> tempBoxList = new List<LostBoxData>();
		
		for(int i = 0; i < mLostBoxList.Count; i++)
		{
			mLostBoxList[i].mLostTime = mLostBoxList[i].mLostTime + deltaTime;
			
			// For example, with a deltaTime of 0.02, a record reaches 5 s after 250 updates.
			if(mLostBoxList[i].mLostTime >= RECREATE_TIME)
				tempBoxList.Add(mLostBoxList[i]);
		}
		
		for(int i = 0; i < tempBoxList.Count; i++)
		{
			mLostBoxList.Remove(tempBoxList[i]);
		
			SceneObjectPoint sop = GetSceneObjectPoint(tempBoxList[i].mID);
			// A record whose point is not in the current list is dropped without a respawn.
			if (sop != null)
				CreateSceneObject(sop);
		}
	}
	
	private SceneObjectPoint GetSceneObjectPoint(int id)
	{
		if (IsListenPropBox())
		{
			for (int i = 0, len = mSOPointList.Length; i < len; ++i)
			{
				// Skips null entries, as CreateSceneObject() does.
				if (mSOPointList[i] != null && id == mSOPointList[i].mID)
					return mSOPointList[i];
			}
		}
		
		return null;
	}
	
	private void CreateSceneObject(SceneObjectPoint soPoint)
	{
		SODesc sodesc = new SODesc();
		sodesc.mTemplateID = soPoint.mTemplateID;
		sodesc.mInitPosition = soPoint.mPoint;
		sodesc.mInitRotation = soPoint.mRotation;
		// Stores the point id on the object so NotifyTrigger can map the triggered object back to
		// its point.
		sodesc.mUserParam.SetInt("sop_id", soPoint.mID);
		
		int sid = Singleton<SceneObjectManager>.Instance().CreateSceneObject(sodesc);
		
		// Recreating a box on the same point overwrites the stored scene object id.
		if (mSODictionry.ContainsKey(soPoint.mID))
			mSODictionry[soPoint.mID] = sid;
		else
			mSODictionry.Add(soPoint.mID, sid);	
	}
	
	public virtual int GetSOID(int index)
	{
		if(mSODictionry.ContainsKey(index))
		{
			return mSODictionry[index];
		}
		
		// 0 means there is no live box for that point.
		return 0;
	}
	
	public virtual void NotifyTrigger(SceneObject sceneObj)
	{
		if (!IsListenPropBox())
			return;
		
		// Only box-type scene objects that carry sop_id are tracked.
		if (sceneObj.GetTemplate().mType != (int)ESOType.ESOT_Box)
			return;
		
		if (!sceneObj.GetUserParam().HasParam("sop_id"))
			return;
		
		LostBoxData lostBoxData = new LostBoxData();
		lostBoxData.mID = sceneObj.GetUserParam().GetInt("sop_id");
		lostBoxData.mLostTime = 0;
		mLostBoxList.Add(lostBoxData);
		
		mSODictionry.Remove(lostBoxData.mID);
	}
}
