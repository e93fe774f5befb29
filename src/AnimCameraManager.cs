/*
 * Keeps a table of animated cameras and drives them each frame. Each entry pairs an AnimCamera
 * with a behaviour component chosen by camera type. The constructor builds preset parameter tables
 * keyed 10001 and 10002. CreateAnimCamera takes one of those presets, or the caller's table,
 * builds the camera and its behaviour, and stores the pair under a rising id. Update ticks every
 * stored behaviour and then drops the ids queued through Terminal, while OnSceneDestroy stops all
 * behaviours at once and empties the table.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityScript.Lang;

public partial class AnimCameraManager : Singleton<AnimCameraManager> {
    /// <summary>
    /// Pairs a camera with the behaviour component added to its GameObject; CreateAnimCamera
    /// returns one of these and stores it under the camera id.
    /// </summary>
    [System.Serializable]
    public class AnimCameraData
    {
        public AnimCameraBaseBehaviour mAnimBehaviour;
        public AnimCamera mAnimCamera;
    }

	/// <summary>
	/// Live cameras keyed by the ids handed out from mCameraId; Update ticks every entry.
	/// </summary>
	protected Dictionary<int, AnimCameraData> mDictAnimCamera;
	/// <summary>
	/// Ids queued by Terminal; they leave mDictAnimCamera only at the end of Update.
	/// </summary>
	protected List<int> mPendingDelIdList;
	protected Dictionary<int, ParamTable> mDictAnimParam;
	/// <summary>
	/// Base for the preset keys; CreateAP1 and CreateAP2 add 1 and 2 to it.
	/// </summary>
	protected int mAnimDataIndex;
	/// <summary>
	/// Next camera id; it starts at 0 as an int field default and rises by one per created camera.
	/// </summary>
	protected int mCameraId;
	
	public AnimCameraManager()
	{
		mDictAnimCamera = new Dictionary<int, AnimCameraData>();
		mPendingDelIdList = new List<int>();
		mDictAnimParam = new Dictionary<int, ParamTable>();
		// Must be set before CreateAnimParam, since the preset keys are computed from it.
		mAnimDataIndex = 10000;
		CreateAnimParam();
	}
	
	public virtual AnimCameraData CreateAnimCamera(EAnimCamera_Type type)
	{
		// Passing null makes the overload look up a preset table by the integer value of type.
		return CreateAnimCamera(type, null);
	}
	
	public virtual void Terminal(int id)
	{
		// Queuing instead of removing lets a behaviour call this during its own OnUpdate without
		// changing the dictionary that Update is enumerating; an id queued twice is kept once.
		if (!mPendingDelIdList.Contains(id))
		{
			mPendingDelIdList.Add(id);
		}
	}
	
	public virtual void OnSceneDestroy()
	{
		foreach (int animDataId in mDictAnimCamera.Keys)
		{
			// Unity's bool conversion of a component is false once it is destroyed, so destroyed
			// behaviours are skipped.
			if (mDictAnimCamera[animDataId].mAnimBehaviour)
			{
				mDictAnimCamera[animDataId].mAnimBehaviour.TerminalImmediate();
			}
		}
		// Cleared after the loop, because changing a Dictionary while enumerating its Keys throws
		// InvalidOperationException.
		mDictAnimCamera.Clear();
	}
	
	public virtual void Update(float deltaTime)
	{
		foreach (int animDataId in mDictAnimCamera.Keys)
		{
			mDictAnimCamera[animDataId].mAnimBehaviour.OnUpdate(deltaTime);
		}
		
		// Removal waits until the update loop ends, for the same enumeration reason; ids no longer
		// present, such as ones already cleared by OnSceneDestroy, are skipped.
		if (mPendingDelIdList.Count > 0)
		{
			for (int i = 0; i < mPendingDelIdList.Count; i++)
			{
				if (mDictAnimCamera.ContainsKey(mPendingDelIdList[i]))
				{
					mDictAnimCamera.Remove(mPendingDelIdList[i]);
				}
			}
			mPendingDelIdList.Clear();
		}
	}
	
	public virtual AnimCameraData CreateAnimCamera(EAnimCamera_Type type, ParamTable pdt)
	{
		// The preset whose key equals (int)type is used; if there is none, GetParamTable gives
		// null and that null goes on to SetParam.
		if (pdt == null)
		{
			pdt = GetParamTable((int)type);
		}
		
		AnimCamera cam = AnimCamera.CreateAnimCamera();
		AnimCameraBaseBehaviour animbehaviour = CreateBehaviour(cam.GetGameObject(), type, pdt);
		animbehaviour.SetCamera(mCameraId, cam);
		AnimCameraData animData = new AnimCameraData();
		animData.mAnimBehaviour = animbehaviour;
		animData.mAnimCamera = cam;
		
		// Stored under the current id before the counter advances, so the first three cameras get
		// ids 0, 1 and 2, the same ids passed to SetCamera above.
		mDictAnimCamera.Add(mCameraId, animData);
		mCameraId++;
		return animData;
	}
	
	AnimCameraBaseBehaviour CreateBehaviour(GameObject go, EAnimCamera_Type type, ParamTable pdt)
	{
		// Returns null when the GameObject is missing or destroyed, when AddComponent yields
		// nothing, or for any type without a case below.
		if (!go)
		{
			return null;
		}
		AnimCameraBaseBehaviour animbehaviour = null;
		switch (type)
		{
		case EAnimCamera_Type.StartARoundCamera:
			animbehaviour = go.AddComponent<ARoundCameraBehaviour>();
			if (!animbehaviour)
			{
				return null;
			}
			animbehaviour.SetParam(pdt);
			break;
		case EAnimCamera_Type.LookOtherARoundCamera:
			animbehaviour = go.AddComponent<LookOtherARoundCameraBehaviour>();
			if (!animbehaviour)
			{
				return null;
			}
			animbehaviour.SetParam(pdt);
			break;
		default:
			animbehaviour = null;
			break;
		}
		
		return animbehaviour;
	}
	
	void  CreateAnimParam ()
	{
		CreateAP1();
		CreateAP2();
	}
	
	public virtual ParamTable GetParamTable(int key)
	{
		// An unknown key gives null instead of the KeyNotFoundException the indexer would throw.
		if (!mDictAnimParam.ContainsKey(key))
		{
			return null;
		}
		else
		{
			return mDictAnimParam[key];
		}
	}
	
	void  CreateAP1 ()
	{
		// Gives key 10001 with the constructor's base of 10000.
		int id = mAnimDataIndex + 1;
		
		ParamTable dict = new ParamTable();
        dict.SetInt("ID", id);
        dict.SetFloat("TotalTime", 3f);
        dict.SetBool("Loop", false);
        dict.SetBool("IsAutoDelete", true);
        dict.SetFloat("RotateSpeed", 60f);
        List<Vector3> listPos = new List<Vector3>();
        listPos.Add(new Vector3(-2, 2, 6));
        listPos.Add(new Vector3(5.3f, 2, 3));
        dict.SetObject("PosList", listPos);
        // Seven entries whose second arguments rise from 0.8 to 3, the last matching TotalTime.
        List<BlinkingData> listData = new List<BlinkingData>();
        listData.Add(new BlinkingData(0, 0.8f, false));
        listData.Add(new BlinkingData(1, 1, true));
        listData.Add(new BlinkingData(0, 1.2f, false));
        listData.Add(new BlinkingData(0, 1.9f, false));
        listData.Add(new BlinkingData(1, 2f, true));
        listData.Add(new BlinkingData(0, 2.2f, false));
        listData.Add(new BlinkingData(0, 3f, false));
        dict.SetObject("BlinkingList", listData);
		mDictAnimParam.Add(id, dict);
	}
	
	void  CreateAP2 ()
	{
		// Gives key 10002; the table differs from CreateAP1 only in PosList and in RotateSpeed
		// being negative.
		int id = mAnimDataIndex + 2;
		
		ParamTable dict = new ParamTable();
        dict.SetInt("ID", id);
        dict.SetFloat("TotalTime", 3f);
        dict.SetBool("Loop", false);
        dict.SetBool("IsAutoDelete", true);
        dict.SetFloat("RotateSpeed", -60f);
        List<Vector3> listPos = new List<Vector3>();
        listPos.Add(new Vector3(-4, 2, 5));
        listPos.Add(new Vector3(4, 2, 5));
        dict.SetObject("PosList", listPos);
        List<BlinkingData> listData = new List<BlinkingData>();
        listData.Add(new BlinkingData(0, 0.8f, false));
        listData.Add(new BlinkingData(1, 1, true));
        listData.Add(new BlinkingData(0, 1.2f, false));
        listData.Add(new BlinkingData(0, 1.9f, false));
        listData.Add(new BlinkingData(1, 2f, true));
        listData.Add(new BlinkingData(0, 2.2f, false));
        listData.Add(new BlinkingData(0, 3f, false));
        dict.SetObject("BlinkingList", listData);
		mDictAnimParam.Add(id, dict);
	}
}
