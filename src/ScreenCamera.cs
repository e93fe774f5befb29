/*
 * Keeps the list of screen effects drawn over one camera, updates them each frame and renders them
 * when the camera's post-render hook fires; finished effects marked for auto-delete are dropped
 * after each update.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ScreenCamera {
	private Camera mCamera;
	//与GameObject关联
	private ScreenEffectBehaviour mBehaviour;
	
	//screen effect list
	private List<ScreenEffect> mEffectList = null;

	public ScreenCamera (Camera camera , ScreenEffectBehaviour behaviour) {
		mEffectList = new List<ScreenEffect>();
		mCamera = camera;
		mBehaviour = behaviour;
	}
	
	public virtual void  DoRender (){
		foreach (ScreenEffect item in mEffectList)
		{
			item.DoRender();
		}
	}

	public virtual void  DoUpdate ( float deltaTime  ){
		bool hasAutoDelete = false;
		foreach (ScreenEffect item in mEffectList)
		{
			item.UpdateAll(deltaTime);
			if (!hasAutoDelete && !item.IsLive() && item.IsAutoDelete()) hasAutoDelete = true;
		}
		
		// Removal waits until the loop ends, because changing a List during foreach throws.
		if (hasAutoDelete) mEffectList.RemoveAll(AutoDeleteFinishEffect);
	}

	/// <summary>
	/// Born revives a killed effect; the list accepts duplicates, so callers check ContainEffect
	/// first.
	/// </summary>
	public virtual void  AddEffect ( ScreenEffect eff  ){
		eff.Born();
		mEffectList.Add(eff);
	}

	public virtual void  DelEffect ( ScreenEffect eff  ){
		eff.Die();
		mEffectList.Remove(eff);
	}

	public virtual bool  ContainEffect ( ScreenEffect eff  ){
		return mEffectList.Contains(eff);
	}
	
	private bool AutoDeleteFinishEffect(ScreenEffect eff)
	{
		return !eff.IsLive() && eff.IsAutoDelete();
	}
}
