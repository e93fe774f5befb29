/*
 * Tracks screen-effect cameras and a few shared global effects. AddScreenCamera gives a camera a
 * fresh id, a ScreenEffectBehaviour and a ScreenCamera stored under that id, and GetScreenCamera
 * finds it again through the behaviour's id. Update ticks every registered ScreenCamera, and
 * OnPostRender draws the one whose id is reported. Each global effect is one shared instance,
 * created on first request.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ScreenEffectManager : Singleton<ScreenEffectManager> {
	private int mScreenCameraIdSuite;
	
	private ScreenEffect[] mGlobalEffect;

	public ScreenEffectManager() {
		mScreenCameraList = new Dictionary<int,ScreenCamera>();
		// One slot per global effect, indexed by the enum value cast to int; a value outside 0 to
		// 2 throws IndexOutOfRangeException.
		mGlobalEffect = new ScreenEffect[3];
		for (int i = 0; i < 3; ++i)
		{
			mGlobalEffect[i] = null;
		}
	}
	
	public virtual ScreenEffect ShowEffectInPlayerCamera(EGlobalScreenEffect type)
	{

		PlayerCamera pCamera = CameraManager.Instance().GetPlayerCamera();
		
		if (pCamera == null) return null;
		
		Camera camera = pCamera.GetCamera();
		
		if (!camera) return null;
		
		ScreenCamera sCamera = GetScreenCamera(camera);
		
		if (sCamera == null) return null;
		
		ScreenEffect eff = GetGlobalEffect(type);
		if (!sCamera.ContainEffect(eff)) sCamera.AddEffect(eff);
		
		return eff;
	}
	
	/// <summary>
	/// Through GetGlobalEffect this creates the effect if its slot is empty, then kills it; removal
	/// does nothing when the camera never held it.
	/// </summary>
	public virtual void HideEffectInPlayerCamera(EGlobalScreenEffect type)
	{
		PlayerCamera pCamera = CameraManager.Instance().GetPlayerCamera();
		
		if (pCamera == null) return;
		
		Camera camera = pCamera.GetCamera();
		
		if (!camera) return;
		
		ScreenCamera sCamera = GetScreenCamera(camera);
		
		if (sCamera == null) return;
		
		sCamera.DelEffect(GetGlobalEffect(type));
	}
	
	private void CreateGlobalEffect(EGlobalScreenEffect type)
	{
		switch (type)
		{
			case(EGlobalScreenEffect.WindLine):
				mGlobalEffect[(int)type] = new SEWindLine();
				break;
			case(EGlobalScreenEffect.ReverseIcon):
				mGlobalEffect[(int)type] = new SEReverseIcon();
				break;
			case(EGlobalScreenEffect.SmallMapBg):
				mGlobalEffect[(int)type] = new SESmallMapBg();
				break;
			default:
				Debug.LogError("Can't find type: " + type);
				break;
		}
	}
	
	/// <summary>
	/// Drops only the manager's reference; a camera still holding the old instance keeps it, and
	/// the next request creates a new one.
	/// </summary>
	public virtual void  ClearGlobalEffect ( EGlobalScreenEffect type  ){
		mGlobalEffect[(int)type] = null;
	}
	

	public virtual ScreenEffect GetGlobalEffect( EGlobalScreenEffect type  ){
		if(mGlobalEffect[(int)type] == null)
		{
			CreateGlobalEffect(type);
			if (mGlobalEffect[(int)type] == null) Debug.LogError("can't find Global effect! " + type);
		}
		return mGlobalEffect[(int)type];
	}

	//---- ScreenCamera控制 ----//
	
	//id列表
	private Dictionary<int, ScreenCamera> mScreenCameraList;
	
	/// <summary>
	/// The first id is 1, and the counter is never reset, even by OnChangeScene, so ids stay
	/// distinct across scenes until the int wraps.
	/// </summary>
	private int GenerateObjectId()
	{
		mScreenCameraIdSuite++;
		return mScreenCameraIdSuite;
	}
	
	//add camrea & get camera(get current camera)
	
	public virtual ScreenCamera AddScreenCamera( Camera camera  ){
		if (!camera) return null;
		
		int id = GenerateObjectId();
		if (mScreenCameraList.ContainsKey(id))
		{
			Debug.Log("ScreenEffectManager: ID overflow!!");
			return null;
		}

		// An existing behaviour is reused and given the new id, so GetScreenCamera afterwards
		// returns the newest ScreenCamera for this camera.
		ScreenEffectBehaviour eBehaviour = camera.gameObject.GetComponent<ScreenEffectBehaviour>();
		if (!eBehaviour) eBehaviour = camera.gameObject.AddComponent<ScreenEffectBehaviour>();

		ScreenCamera sCamera = new ScreenCamera(camera, eBehaviour);
		eBehaviour.Initialize(id, sCamera);
		mScreenCameraList[id] = sCamera;
		
		return sCamera;
	}
	
	//获取绑定到camera的screenCamera
	public virtual ScreenCamera GetScreenCamera(Camera camera)
	{
		if (!camera) return null;
		
		ScreenEffectBehaviour eBehaviour = camera.gameObject.GetComponent<ScreenEffectBehaviour>();
		
		if (!eBehaviour) return null;
		
		if (!mScreenCameraList.ContainsKey(eBehaviour.GetID())) return null;
		
		return mScreenCameraList[eBehaviour.GetID()];
	}
	
	//clear camera
	//清理不用的对象
	public virtual void OnChangeScene()
	{
		// Only the dictionary is cleared; a behaviour on a surviving camera keeps its old id, so
		// GetScreenCamera returns null for that camera until it is added again.
		mScreenCameraList.Clear();
	}
	
	public virtual void OnPostRender(int id,Camera camera)
	{
		if (!camera) return;
		if (!mScreenCameraList.ContainsKey(id)) return;
		mScreenCameraList[id].DoRender();
	}
	
	public virtual void Update(float deltaTime)
	{
		foreach(KeyValuePair<int, ScreenCamera> scam in mScreenCameraList)
		{
			if (scam.Value != null) scam.Value.DoUpdate(deltaTime);
		}
	}
}
