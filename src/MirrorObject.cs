using System;
using UnityEngine;

/// <summary>
/// A flat mirror: a plane object with a MirrorBehaviour and a reflection camera that renders the
/// view camera's scene, mirrored about the plane, into its own render texture, which the plane's
/// material shows as _ReflectionTex.
/// </summary>
[Serializable]
public class MirrorObject
{
	protected GameObject mObject;
	protected MirrorBehaviour mBehaviour;
	protected RenderTexObject mRenderTex;
	protected Camera mViewCamera;

	/// <summary>
	/// Returns null when the mirror object cannot be loaded or no render texture can be made.
	/// </summary>
	public static MirrorObject CreateMirrorObject(int rtSize, string mirrorObjectPath)
	{
		GameObject obj = ObjectLoader.LoadGameObject(mirrorObjectPath);
		if (!obj) return null;
		RenderTexObject rt = Singleton<RenderTexManager>.Instance().CreateRenderTexObject(rtSize, rtSize, 16);
		if (rt == null)
		{
			UnityEngine.Object.Destroy(obj);
			return null;
		}
		// The reflection renders only from OnWillRenderObject, never on its own.
		rt.StopRender();

		MirrorObject mirror = new MirrorObject();
		mirror.mObject = obj;
		mirror.mRenderTex = rt;
		mirror.mBehaviour = obj.GetComponent<MirrorBehaviour>();
		if (!mirror.mBehaviour) mirror.mBehaviour = obj.AddComponent<MirrorBehaviour>();
		mirror.mBehaviour.CreateMesh();
		mirror.mBehaviour.SetObject(mirror);
		return mirror;
	}

	public virtual void SetObjectLayer(int layer)
	{
		if (mObject) LayerManager.PutObj(mObject, layer);
	}

	public virtual void SetObjectParent(Transform parent, Vector3 localPos, Quaternion localRot)
	{
		if (!mObject) return;
		mObject.transform.parent = parent;
		mObject.transform.localPosition = localPos;
		mObject.transform.localRotation = localRot;
	}

	public virtual void SetViewCamera(Camera camera)
	{
		mViewCamera = camera;
	}

	/// <summary>
	/// Copies the view camera's settings to the reflection camera, leaving out the mirror's own
	/// layer, and shows the reflection texture on the mirror's material.
	/// </summary>
	public virtual void SetCamera(Renderer renderer, float clipPlaneOffset)
	{
		Camera reflect = mRenderTex != null ? mRenderTex.GetCamera() : null;
		if (!reflect || !mViewCamera) return;
		reflect.CopyFrom(mViewCamera);
		reflect.enabled = false;
		reflect.targetTexture = mRenderTex.GetRenderTexture();
		reflect.cullingMask = mViewCamera.cullingMask & ~(1 << mObject.layer);
		if (renderer && renderer.sharedMaterial && renderer.sharedMaterial.HasProperty("_ReflectionTex"))
			renderer.sharedMaterial.SetTexture("_ReflectionTex", mRenderTex.GetRenderTexture());
	}

	/// <summary>
	/// Puts the reflection camera at the view camera's mirror image about the plane through the
	/// mirror (its up axis is the normal, pushed out by clipPlaneOffset) and renders it.
	/// </summary>
	public virtual void OnWillRenderObject(Renderer renderer, Transform mirror, float clipPlaneOffset)
	{
		Camera reflect = mRenderTex != null ? mRenderTex.GetCamera() : null;
		if (!reflect || !mViewCamera) return;
		Vector3 normal = mirror.up;
		Vector3 planePos = mirror.position + normal * clipPlaneOffset;
		Transform view = mViewCamera.transform;
		Vector3 pos = view.position - normal * (2f * Vector3.Dot(view.position - planePos, normal));
		reflect.transform.position = pos;
		reflect.transform.rotation = Quaternion.LookRotation(Vector3.Reflect(view.forward, normal), Vector3.Reflect(view.up, normal));
		reflect.Render();
	}

	public virtual void Release()
	{
		if (mRenderTex != null)
			Singleton<RenderTexManager>.Instance().DeleteRenderTexObject(mRenderTex.GetID());
		mRenderTex = null;
		if (mObject) UnityEngine.Object.Destroy(mObject);
		mObject = null;
		mBehaviour = null;
		mViewCamera = null;
	}
}
