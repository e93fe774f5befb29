/*
 * Wraps a scene Transform and its GameObject with helpers for pose, parenting, legacy animation,
 * renderer visibility and skinned-mesh merging. The constructor records the starting world
 * position, world rotation and local scale. Destroy destroys the GameObject and clears both
 * references. Most helpers assume a live native object; only some check for it first.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public partial class ObjectBase
{	
	protected UnityEngine.Transform mNative;
	
	protected GameObject mNativeObject;
	
	protected Vector3 mOrgPosition;
	
	protected Quaternion mOrgRotation;
	
	protected Vector3 mOrgScale;
	
	protected bool mIsShowFeature;
	
	protected bool mIsActive;
	
	/// <summary>
	/// native must not be null. The placeholder values set first are replaced at once by the
	/// transform's current values.
	/// </summary>
	protected ObjectBase(Transform native)
	{
		mOrgPosition = Vector3.zero;
		mOrgRotation = Quaternion.identity;
		mOrgScale = Vector3.one;
		mNative = native;
		mNativeObject = native.gameObject;
		mIsShowFeature = true;
		mIsActive = true;
		
		mOrgPosition = mNative.position;
		mOrgRotation = mNative.rotation;
		mOrgScale = mNative.localScale;
	}
	
	public virtual void Destroy()
	{
		// Unity's bool test is also false for a destroyed object, so a second call does nothing.
		if(mNative)
		{
			Object.Destroy(mNativeObject);
			mNative = null;
			mNativeObject = null;
		}
	}

	public virtual Transform GetNative()
	{
		return mNative;
	}

	// The native object exists (not destroyed).
	public virtual bool IsVaild()
	{
		return mNative ? true : false;
	}
	
	public virtual GameObject GetNativeObj()
	{
		return mNativeObject;
	}
	
	public virtual void SetObjectName(string name)
	{
		GetNativeObj().name = name;
	}
	
	public virtual Transform GetParentNative()
	{
		return GetNative().parent;
	}
	
	public virtual void SetActive(bool active)
	{
		if(IsVaild())
		{
			// mIsActive changes only while the object still exists.
			GetNativeObj().SetActiveRecursively(active);
			mIsActive = active;
		}
	}

	public virtual bool IsShowFeature()
	{
		return mIsShowFeature;
	}

	public virtual void ShowFeature(bool show)
	{
		// GetComponentsInChildren includes the root but skips inactive children, so their
		// renderers keep their state. mIsShowFeature is stored either way.
		Renderer[] renderers = GetNativeObj().GetComponentsInChildren<Renderer>();
		if(renderers != null && renderers.Length > 0)
		{
			foreach(Renderer r in renderers)
			{
				r.enabled = show;
			}
		}
		
		mIsShowFeature = show;
	}
	
	public virtual int GetChildCount()
	{
		return GetNative().GetChildCount();
	}
	
	public virtual Vector3 GetPosition()
	{
		return GetNative().position;
	}
	
	public virtual Vector3 GetOrgPosition()
	{
		return mOrgPosition;
	}
	
	public virtual void SetPosition(Vector3 pos)
	{
		GetNative().position = pos;
	}
	
	public virtual void SetPositionOffset(Vector3 offset)
	{
		GetNative().position = GetNative().position + offset;
	}
	
	public virtual void TranslatePosition(Vector3 pos)
	{
		// Transform.Translate defaults to Space.Self, so pos moves the object along its own axes,
		// unlike SetPositionOffset, which adds the offset in world space.
		GetNative().Translate(pos);
	}
	
	//世界空间转到局部空间
	public virtual Vector3 InverseTransformPoint(Vector3 pos)
	{
		return GetNative().InverseTransformPoint(pos);
	}
	
	public virtual Vector3 GetLocalPosition()
	{
		return GetNative().localPosition;
	}
	
	public virtual Quaternion GetRotation()
	{
		return GetNative() == null ? Quaternion.identity : GetNative().rotation;
	}
	
	public virtual Quaternion GetOrgRotation()
	{
		return mOrgRotation;
	}
	
	public virtual void SetRotation(Quaternion rotation)
	{
		if(GetNative() != null)
			GetNative().rotation = rotation;
	}
	
	public virtual void SetLookRotation(Vector3 view, Vector3 up)
	{
		// Quaternion.SetLookRotation replaces the whole rotation, so the value copied here only
		// serves as the variable written into.
		Quaternion r = GetNative().rotation;
		r.SetLookRotation(view, up);
		GetNative().rotation = r;
	}
	
	//重置rotation
    public virtual void ResetModelDirection(Vector3 dir)
    {
        SetRotation(Vector3ToQuaternion(dir));
    }

    public virtual void ResetModelDirection(Quaternion dir)
    {
        SetRotation(dir);
    }
	
	public virtual void Optimize()
	{
		
	}
	
	/// <summary>
	/// Builds a rotation that turns +Z toward dir: a heading about Y, an elevation about X and a
	/// roll about Z, kept in radians until converted to degrees. Angles within 1° of 0° or 180°
	/// snap to those values, and a NaN from acos becomes 0. For example, (1,0,0) gives 90° about Y
	/// only, and (0,1,1) gives -45° about X.
	/// </summary>
	public static Quaternion Vector3ToQuaternion(Vector3 dir)
	{
		Quaternion rot;
		float rotY = 0.0f;
		float rotX = 0.0f;
		float rotZ = 0.0f;

		Vector3 dest;	/* destination normal vector */
		Vector3 north_pole;
		Vector3 first_right_flat;
		Vector3 azimuthal_right;

		dest = dir;
		dest.Normalize();

		/*
		 * Find our tilt between north and the up vector.
		 * This is the angle away from the Y axis
		 */
		float angle = Mathf.Acos(Vector3.Dot(dest, Vector3.up));
		// Within 0.01 rad of straight up the heading is undefined, so the result is just -90°
		// about X, which turns +Z to +Y. Straight down and a zero dir skip this branch: their
		// flattened vectors are zero, every acos gives π/2, and the result is 90° about each of Z,
		// X and Y, which turns +Z to -Y.
		if (float.IsNaN(angle) || angle <= 0.01f) {
			rotX = -Mathf.PI * 0.5f;
		}
		else {
			/* cross result with 'up' to find tilt direction */
			north_pole = Vector3.Cross(Vector3.up, dest);
			north_pole.Normalize();

			//****Rotation around Y axis

			/* Find our azimuthal angle
			 * i.e. the compass heading of the direction (across the XZ plane) 
			 */
			first_right_flat = dest;
			first_right_flat.y = 0;
			first_right_flat.Normalize();/* normalize the flattened vector */

			// A negative y in cross(forward, flat) marks a heading toward -X, which gets a
			// negative angle: (1,0,0) gives +90° and (-1,0,0) gives -90°.
			angle = Mathf.Acos(Vector3.Dot(first_right_flat, Vector3.forward));
			if (float.IsNaN(angle)) 
				angle = 0.0f;
			else if (angle <= 1.0f * Mathf.Deg2Rad)		/* close to 0 degree */
				angle = 0.0f;
			else if (angle >= (180.0f - 1.0f) * Mathf.Deg2Rad) 
				angle = Mathf.PI;
			else if (Vector3.Cross(Vector3.forward, first_right_flat).y < 0) 
				angle = -angle;

			rotY = angle;

			//****Rotation around X axis

			/* Find our declination (elevation angle) */
			angle = Mathf.Acos(Vector3.Dot(first_right_flat, dest));
			if (float.IsNaN(angle)) 
				angle = 0.0f;
			else if (angle <= 1.0f * Mathf.Deg2Rad)		/* close to 0 degree */
				angle = 0.0f;
			else if (angle >= (180.0f - 1.0f) * Mathf.Deg2Rad)
				angle = Mathf.PI;
			else if (dest.y > 0) 
				angle = -angle;

			rotX = angle;

			//****Rotation around Z axis

			azimuthal_right = north_pole;
			azimuthal_right.y = 0.0f;
			azimuthal_right.Normalize(); /* normalize the flattened vector */

			angle = Mathf.Acos(Vector3.Dot(north_pole, azimuthal_right));
			if (float.IsNaN(angle)) 
				angle = 0.0f;
			else if (angle <= 1.0f * Mathf.Deg2Rad)		/* close to 0 degree */
				angle = 0.0f;
			else if (angle >= (180.0f - 1.0f) * Mathf.Deg2Rad) 
				angle = Mathf.PI;
			else if (north_pole.y < 0) 
				angle = -angle;

			rotZ = angle;
		}

		// Setup quaternion (parameterize) 
		Quaternion qY = Quaternion.AngleAxis(rotY / Mathf.PI * 180, Vector3.up);
		Quaternion qX = Quaternion.AngleAxis(rotX / Mathf.PI * 180, Vector3.right);
		Quaternion qZ = Quaternion.AngleAxis(rotZ / Mathf.PI * 180, Vector3.forward);

		// Applied to a vector, the product turns it about Z first, then X, then Y.
		rot = qY * qX * qZ;

		return rot;
	}
	
	public virtual Quaternion GetLocalRotation()
	{
		return GetNative().localRotation;
	}
	
	public virtual Vector3 GetLocalScale()
	{
		return GetNative().localScale;
	}
	
	public virtual Vector3 GetOrgScale()
	{
		return mOrgScale;
	}
	
	public virtual void SetDirForward(Vector3 forward)
	{
		GetNative().forward = forward;
	}
	
	public virtual Vector3 GetForwardNormal()
	{
		return GetNative().forward;
	}
	
	public virtual void SetDirUp(Vector3 up)
	{
		GetNative().up = up;
	}
	
	public virtual Vector3 GetUpNormal()
	{
		return GetNative().up;
	}
	
	public virtual void SetDirRight(Vector3 right)
	{
		GetNative().right = right;
	}
	
	public virtual Vector3 GetRightNormal()
	{
		return GetNative().right;
	}
	
	public virtual Transform FindNode(string str)
	{
		return GetNative() ? GetNative().FindChild(str) : null;
	}
	
	public virtual void LookAt(Vector3 view, Vector3 up)
	{
		GetNative().LookAt(view, up);
	}
	
	protected virtual void PlayAnimation(string name)
	{
		if(!GetNative())
			return;
		
		// Plays only when the legacy Animation component exists and has a state of that name;
		// otherwise nothing happens.
		if(GetNative().animation && GetNative().animation[name])
			GetNative().animation.Play(name);
	}
	
	protected virtual void StopAnimation(string name)
	{
		if(!GetNative())
			return;
		
		if(GetNative().animation && GetNative().animation[name])
			GetNative().animation.Stop(name);		
	}
	
	protected virtual void PlayAnimationSmooth(string name)
	{
		if(!GetNative())
			return;
		
		if(GetNative().animation && GetNative().animation[name])
			GetNative().animation.CrossFade(name);			
	}
	
	protected virtual void PlayAnimationSmooth(string name, float fadeLength)
	{
		if(!GetNative())
			return;
		
		if(GetNative().animation && GetNative().animation[name])
			GetNative().animation.CrossFade(name, fadeLength);			
	}

	public virtual void StopPlayingAnimation()
	{
		if(!GetNative())
			return;
		
		if(GetNative().animation)
			GetNative().animation.Stop();
	}

	public virtual void AttachChild(string anchorName, GameObject child)
	{
		if(child == null)
			return;
		
		Transform parent = GetNative();
		if(parent == null)
			return;
		
		Transform anchor = null;
		// A null anchorName attaches the child to the object itself. Otherwise Find resolves a
		// child path, and an unknown path leaves the child where it is.
		if(anchorName == null)
			anchor = parent;
		else
			anchor = parent.Find(anchorName);
		
		if(anchor == null)
			return;
		
		// Setting parent keeps the world pose, so local position and rotation are reset afterwards
		// to snap the child onto the anchor. Local scale is not reset.
		child.transform.parent = anchor;
		child.transform.localPosition = Vector3.zero;
		child.transform.localRotation = Quaternion.identity;
	}
	
	public virtual void DetachChild(string anchorName, GameObject child)
	{
		if(child == null)
			return;
		
		Transform parent = GetNative();
		if(parent == null)
			return;
		
		Transform anchor = null;
		if(anchorName == null)
			anchor = parent;
		else
			anchor = parent.Find(anchorName);
		
		if(anchor == null)
			return;
		
		// Only a direct child of that anchor is detached.
		if(child.transform.parent != anchor)
			return;
		
		// The child takes the object's root pose, not the anchor's, before it moves to the scene
		// root.
		child.transform.position = parent.position;
		child.transform.rotation = parent.rotation;
		child.transform.parent = null;
	}
	
	//=================================
	public virtual void SetParent(Transform tf)
	{
		mNative.parent = tf;	
	}
	
	public virtual void SetLocalPRS(Vector3 lPos, Quaternion lRot, Vector3 lScale)
	{
		if(mNative == null)
			return;
		
		mNative.localPosition = lPos;
		mNative.localRotation = lRot;
		mNative.localScale = lScale;
	}
	
	public virtual void SetLocalPosition(Vector3 lPos)
	{
		if(mNative == null)
			return;
		
		mNative.localPosition = lPos;	
	}
	
	public virtual void SetLocalRotation(Quaternion lRot)
	{
		if(mNative == null)
			return;
		
		mNative.localRotation = lRot;	
	}
	
	public virtual void SetLocalScale(Vector3 lScale)
	{
		if(mNative == null)
			return;
		
		mNative.localScale = lScale;	
	}
	
	public virtual void SetYPos(float yPos)
	{
		// Only the world-space height changes; x and z stay the same.
		Vector3 pos = mNative.position;
		pos.y = yPos;
		mNative.position = pos;
	}
	
	public virtual void CombineSkin()
	{
		SkinnedMeshRenderer combSkin = null;
		// Needs a child at playermode/Avatar, and only active skinned renderers under it are
		// collected.
		Transform avater = mNative.Find("playermode/Avatar");
		SkinnedMeshRenderer[] skins = avater.GetComponentsInChildren<SkinnedMeshRenderer>(false);
		if(skins == null)
			Debug.LogError("Can't Find The Bone in " + mNative.name);
		
		List<CombineInstance> combineInstances = new List<CombineInstance>();
		List<Transform> combineBones = new List<Transform>();
		List<Material> combineMaterials = new List<Material>();
		
		// Each enabled skin adds its shared materials, one combine entry per submesh and all of
		// its bones, in matching order. Disabled skins are destroyed.
		for(int i = 0; i < skins.Length; i++) 
		{
			if(skins[i].enabled) {
				combineMaterials.AddRange(skins[i].sharedMaterials);
				for(int j = 0; j < skins[i].sharedMesh.subMeshCount; j++) {
					CombineInstance ins = new CombineInstance();
					ins.mesh = skins[i].sharedMesh;
					ins.subMeshIndex = j;			
					combineInstances.Add(ins);
				}
				
				foreach(Transform bone in skins[i].bones)
					combineBones.Add(bone);	
				
				// Only the first enabled skin in the list is kept as the merge target.
				if(combSkin != null)
					Object.Destroy(skins[i].gameObject);
				else
					combSkin = skins[i];
			}
			else
				Object.Destroy(skins[i].gameObject);	
		}
		
		// Object.Destroy takes effect at the end of the frame, so the skins destroyed above still
		// exist while their meshes are merged here.
		if(combSkin)
		{
			combSkin.sharedMesh = new Mesh();
			combSkin.sharedMesh.name = mNative.name + "(CombineSkin)";
			// With mergeSubMeshes false, each entry stays its own submesh and lines up with its
			// material. With useMatrices false, the skins' transforms are ignored.
			combSkin.sharedMesh.CombineMeshes(combineInstances.ToArray(), false, false);
			combSkin.bones = combineBones.ToArray();
			combSkin.materials = combineMaterials.ToArray();	
		}
		
		combineInstances.Clear();
		combineBones.Clear();
		combineMaterials.Clear();
	}
	
	public virtual void Run3DAction(Action3D action)
	{
		// Actions are registered against mNative, which is how StopAllActions finds them again.
		ActionManager3D.Instance().AddAction3D(action, mNative, false);
	}
	
	public virtual void StopAllActions()
	{
		ActionManager3D.Instance().RemoveAction3DByTarget(mNative);
	}
}
