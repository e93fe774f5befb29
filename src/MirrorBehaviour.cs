/*
 * Turns its GameObject into a mirror surface. CreateMesh gives the required MeshFilter a fresh
 * plane mesh and the MeshRenderer a non-saved FX/Mirror material with a loaded texture. Each time
 * Unity is about to render the object, OnWillRenderObject hands the renderer, transform and clip
 * offset to the assigned MirrorObject, which must first be set through SetObject or the public
 * field.
 */
using System;
using UnityEngine;

	[Serializable]
	[RequireComponent(typeof(MeshFilter))]
	[RequireComponent(typeof(MeshRenderer))]
	public class MirrorBehaviour :MonoBehaviour{
		
		public MirrorObject mMirrorObject;
		public float mClipPlaneOffset = 0.02f;
		public Texture2D mTexture2D;

		/// <summary>
		/// Guards against the MirrorObject call causing this object's OnWillRenderObject to run
		/// again before the first call returns.
		/// </summary>
		bool mBeingRender = false;
		MeshFilter mFilter;
		MeshRenderer mRenderer;

		bool mSetMirrorPos = false;

	/// <summary>
	/// Creates the mesh.
	/// </summary>
	public void CreateMesh ()
	{
		MeshFilter mf = gameObject.GetComponent<MeshFilter> ();
		if (!mf) {
			DebugLog.Error("Missing Mirror Filter");
			return;
		}

		mf.mesh = MeshCreater.CreatePlane();
		mFilter = mf;

		MeshRenderer mr = gameObject.GetComponent<MeshRenderer>();
		if(!mr) {
			DebugLog.Error("Missing Mirror Renderer");
			return;
		}

		Material mat = new Material (Shader.Find ("FX/Mirror"));
		mat.hideFlags = HideFlags.DontSave;

		mTexture2D = ObjectLoader.LoadTexture2D("Mirror/Tex");
		if (mat.HasProperty ("_MainTex"))
			mat.SetTexture ("_MainTex", mTexture2D);

		mr.material = mat;
		mRenderer   = mr;
	}

	public void OnDestroy()
	{
		if(mFilter)
		{
			mFilter.mesh.Clear();
			mFilter.mesh = null;
		}
	}

    /// <summary>
    /// Sets the object.
    /// </summary>
    /// <param name="object">object.</param>
    public  void SetObject (MirrorObject @object)
	{
		mMirrorObject = @object;
	}

    /// <summary>
    /// Raises the will render object event.
    /// </summary>
	public  void OnWillRenderObject ()
	{
		if ( !enabled || !renderer || !renderer.sharedMaterial || !renderer.enabled ||
            mMirrorObject == null)	
			return;
		
		if (mBeingRender)
			return;
		
		mBeingRender = true;
		// SetCamera runs only on the first render pass; later passes only forward
		// OnWillRenderObject.
		if (!mSetMirrorPos) {
			mMirrorObject.SetCamera (renderer,mClipPlaneOffset);
			mSetMirrorPos = true;
		}

		mMirrorObject.OnWillRenderObject (renderer,transform,mClipPlaneOffset);
		mBeingRender = false;
	}
}
