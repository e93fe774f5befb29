/*
 * Component on a camera that stores the id its ScreenCamera is registered under; after Unity
 * renders that camera, it asks ScreenEffectManager to draw the effects stored under that id.
 */
using UnityEngine;

[System.Serializable]
public class ScreenEffectBehaviour : MonoBehaviour {
	private int mId;
	private Camera mThisCamera;
	
	private ScreenCamera mScreenCamera;

	public virtual void Initialize (int id , ScreenCamera camera) {
		mId = id;
		mThisCamera = this.camera;
		mScreenCamera = camera;
	}
	
	public virtual void OnPostRender ()
	{
		Singleton<ScreenEffectManager>.Instance().OnPostRender(mId, mThisCamera);
	}

	public virtual int GetID()
	{
		return mId;
	}
}
