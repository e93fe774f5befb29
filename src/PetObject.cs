//a pet with agility and can fly in the screen, can upgrade by player with gem
//a pet have different state and affect player's craft performance

using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public partial class PetObject : ObjectBase
{
    /// <summary>
    /// Resource path that PlaySkillEffect loads through ObjectLoader.
    /// </summary>
    public const string SKILL_EFFECT_PATH = "Effect/Craft/JiNengFaDong/JiNengFaDong";

    protected EPetAnimType mAnimType;					//animation type
    protected UnityEngine.Animation mAnimator;
    /// <summary>
    /// Keyed by each skinned mesh's transform name; for every vertex, it holds an array of that
    /// vertex's bone influences with nonzero weight. ToMeshFilter fills it, and DoChange reads and
    /// clears it.
    /// </summary>
    protected Dictionary<string, List<CG_MESH_BONE[]>> mBoneList;
    /// <summary>
    /// Queue that TickPetAnim plays from the front, one clip at a time.
    /// </summary>
    protected List<EPetAnimType> mAnimArray;				//anim type need to play

    protected UnityEngine.Transform mAttachNode;
    protected CraftObject mAttachCraft;
    protected GameObject mSkillEffectObj;

	//joint motion relative logic constant
	protected float mMinDistance			= 0.1f;
	/// <summary>
	/// mMinDistance and mMaxDistance bound the length of the pet's offset from the attach node;
	/// mLowSpeedDistanceRatio is how far into that range the pet sits between the low and high
	/// speed bands.
	/// </summary>
	protected float mMaxDistance			= 1.6f;
	protected float mMinSpeedLow			= 1.0f;
	protected float mMaxSpeedLow			= 6.0f;
	/// <summary>
	/// The low band runs from 1 to 6 units per second and the high band from 20 to 25;
	/// DecidePetPosition maps speed to distance by these bands.
	/// </summary>
	protected float mMinSpeedHigh			= 20.0f;
	protected float mMaxSpeedHigh			= 25.0f;
	protected float mLowSpeedDistanceRatio	= 0.6f;
	/// <summary>
	/// Sets the catch-up rate: each frame the offset covers deltaTime / mJointSpeed of its
	/// remaining gap to the target.
	/// </summary>
	protected float mJointSpeed				= 0.3f;
	
	//paramters for csults
	protected Vector3 mPreParentPosition = Vector3.zero;
	/// <summary>
	/// The target and current values are offsets from the attach node, not world positions;
	/// mPreParentPosition is the node's world position on the previous frame.
	/// </summary>
	protected Vector3 mCurrentPetTargetPosition = Vector3.zero;
	protected Vector3 mCurrentPetPosition = Vector3.zero;

	[System.Serializable]
	private enum COMBINE_TYPE
	{
		None,
		Ready,
		Done, 
	}
	/// <summary>
	/// This is None at first, Ready after ToMeshFilter, and Done after DoChange bakes the meshes.
	/// </summary>
	COMBINE_TYPE mCombineToMesh = COMBINE_TYPE.None;
	
    protected PetObject(UnityEngine.Transform obj, PetInfo petInfo)
        : base(obj)
    {
        mAnimType = EPetAnimType.None;
        mAnimArray = new List<EPetAnimType>();

        // The Animation may be missing, so every method here checks mAnimator before using it.
        mAnimator = obj.gameObject.GetComponentInChildren<Animation>();
        if (!mAnimator)
            DebugLog.Error("Missing Animation in-" + obj.name);

        mAttachNode = null;
        mAttachCraft = null;
    }

    /// <summary>
    /// Returns null when PetManager has no info for the id or when the prefab fails to load.
    /// </summary>
    public static PetObject CreateObj(int id)
    {
        PetInfo petInfo = PetManager.Instance().GetPetInfo((uint)id);
        if (petInfo == null)
            return null;

        string prefabName = petInfo.GetPrefabPath();
        GameObject petObject = ObjectLoader.LoadGameObject(prefabName);
        if (!petObject)
        {
            Debug.LogError("can not found Pet: " + prefabName);
            return null;
        }

        return new PetObject(petObject.transform, petInfo);
    }

    public virtual UnityEngine.Transform GetAvatarNode()
    {
        if (GetNative())
            return FindNode("root/Pet");
        else
            return null;
    }

    public virtual void PlayAnimSmooth(EPetAnimType type)
    {
        // Returning early on the same type keeps repeated calls from restarting the crossfade; the
        // clip name is the enum name in lower case.
        if (type == mAnimType)
            return;

        PlayAnimSmooth(type.ToString().ToLower());
        mAnimType = type;
    }

    public virtual void PlayAnimArraySmooth(System.Array animArray)
    {
        mAnimArray.Clear();

        // Stopping the current clip and resetting mAnimType lets the first queued type pass the
        // same-type check in PlayAnimSmooth. TickPetAnim(0) then starts it right away, because
        // nothing is playing.
        if (mAnimator)
            mAnimator.Stop();
        mAnimType = EPetAnimType.None;

        for (int i = 0; animArray != null && i < animArray.Length; ++i)
        {
            EPetAnimType type = (EPetAnimType)animArray.GetValue(i);
            if (type != EPetAnimType.None)
                mAnimArray.Add(type);
        }

        TickPetAnim(0.0f);
    }

    public virtual void SampleAnimation(EPetAnimType type, float time)
    {
        string strType = type.ToString().ToLower();
        // Looking up a clip name that is not there yields null, so the method then does nothing.
        if (mAnimator && mAnimator[strType])
        {

			// Every state is disabled so that Sample poses the model from this one clip at the
			// given normalized time.
			foreach (AnimationState anim in mAnimator)
			{
				if (anim) 
				{
					anim.enabled = false;
				}
			}

            mAnimator[strType].normalizedTime = time;
            mAnimator[strType].enabled = true;
            mAnimator.Sample();
        }
    }

    public virtual bool IsAnimationPlaying()
    {
        return mAnimator && mAnimator.isPlaying;
    }

    public virtual void Update(float deltaTime)
    {
        // Only motion is updated here; the animation queue advances only when TickPetAnim is
        // called.
        UpdatePetMotion(deltaTime);
    }

    public virtual void TickPetAnim(float deltaTime)
    {
        // The next clip starts only once nothing is playing, so the queued clips run in sequence.
        if (mAnimArray.Count > 0 && !IsAnimationPlaying())
        {
            EPetAnimType type = mAnimArray[0];
            PlayAnimSmooth(type);
            mAnimArray.RemoveAt(0);
        }
    }

    protected virtual void PlayAnimSmooth(string name)
    {
        // Without a "root/Pet" node, nothing plays; otherwise the clip crossfades over 0.2
        // seconds.
        if (string.IsNullOrEmpty(name) || !GetAvatarNode())
            return;

        if (mAnimator)
            mAnimator.CrossFade(name.ToLower(), 0.2f);
    }

    //////////////////////////////////////////////////////
    /* combine model */
    public virtual void ToMeshFilter()
    {
        // This records skinning data for the model's skinned meshes; DoChange later uses that data
        // to bake static meshes.
        if (!GetAvatarNode())
            return;

        //read data already
        mBoneList = new Dictionary<string, List<CG_MESH_BONE[]>>();
        // Passing false skips inactive renderers, so only active meshes are recorded.
        SkinnedMeshRenderer[] skms = GetAvatarNode().GetComponentsInChildren<SkinnedMeshRenderer>(false);
        if (skms == null)
        {
            DebugLog.Error("Cant found SkinnedMeshRenderer");
            return;
        }

        for (int i = 0; i < skms.Length; ++i)
        {
            GetVertexInfo(skms[i]);
        }

        //prepare
        SampleAnimation(EPetAnimType.Idle, 0.5f);
        // The bones now hold the Idle pose at its midpoint, and DoChange will bake that pose.
        mCombineToMesh = COMBINE_TYPE.Ready;
    }

    public virtual void AttachToCraftObject(CraftObject craftObject)
    {
        if (craftObject == null)
            return;

        Transform node = craftObject.GetPetNode();
        if (!node)
        {
            DebugLog.Error("Can't find craft's pet node");
            return;
        }

        mAttachNode = node;
        mAttachCraft = craftObject;
        // Storing the node's current position makes the first motion update see zero movement.
        mPreParentPosition = mAttachNode.position;
        // The pet starts at the shortest distance, along the node's up direction.
        mCurrentPetTargetPosition = mAttachNode.rotation * Vector3.up * mMinDistance;
        mCurrentPetPosition = mCurrentPetTargetPosition;
    }
    /////////////////////////////////////////////////////
    // private method

    //////////////////////////////////////////////////////
    private void GetVertexInfo(SkinnedMeshRenderer skmr)
    {
        // Results are stored under the renderer's transform name; Dictionary.Add throws if two
        // renderers share a name.
        if (!skmr)
        {
            DebugLog.Error("Param Error");
            return;
        }

        Mesh itsMesh = skmr.sharedMesh;
        Material[] mtls = skmr.sharedMaterials;

        //get bone data
        List<CG_MESH_BONE[]> vertexInfoList = new List<CG_MESH_BONE[]>();
        for (int i = 0; i < itsMesh.vertexCount; i++)
        {
            //vertex
            Vector3 srcPos = itsMesh.vertices[i];

            //skin informations
            BoneWeight weight = itsMesh.boneWeights[i];
            int[] boneIndices = new int[4] { weight.boneIndex0, weight.boneIndex1, weight.boneIndex2, weight.boneIndex3 };
            float[] weights = new float[4] { weight.weight0, weight.weight1, weight.weight2, weight.weight3 };
            List<CG_MESH_BONE> meshBones = new List<CG_MESH_BONE>();
            for (int j = 0; j < 4; ++j)
            {
                // Influences with zero weight are dropped, so each vertex keeps at most four
                // entries.
                if (weights[j] <= 0)
                    continue;

                CG_MESH_BONE meshBone = new CG_MESH_BONE();
                meshBone.mBone = skmr.bones[boneIndices[j]];
                meshBone.mWeight = weights[j];
                // The vertex is stored in each bone's bind-pose space so it can later be rebuilt in
                // world space from the bone's posed transform.
                meshBone.mDelta = itsMesh.bindposes[boneIndices[j]].MultiplyPoint3x4(srcPos);

				meshBones.Add(meshBone);
            }

            // The list index matches the vertex index of the shared mesh, and DoChange relies on
            // this to reuse the source triangles.
            vertexInfoList.Add(meshBones.ToArray());
        }

        //save skinned mesh info
        mBoneList.Add(skmr.transform.name, vertexInfoList);
    }

    /// <summary>
    /// Turns the recorded data into MeshFilter objects that replace the skinned renderers, so the
    /// recorded pose no longer animates.
    /// </summary>
    private void DoChange()
    {
        Transform root = GetAvatarNode();
        if (!root)
        {
            DebugLog.Error("Param no Object");
            return;
        }

        foreach (string key in mBoneList.Keys)
        {
            var vertexInfoList = mBoneList[key];

            List<Vector3> vertexPosList = new List<Vector3>();

            //every vertex
            for (int i = 0; i < vertexInfoList.Count; ++i)
            {
                CG_MESH_BONE[] vertexInfos = vertexInfoList[i];

                Vector3 pos = Vector3.zero;
                //combine every bones, multi weight
                foreach (CG_MESH_BONE info in vertexInfos)
                {
					// Each bone-space point is moved by the bone's current world transform and
					// weighted; for example, weights of 0.7 and 0.3 mix two world points in that
					// proportion.
					pos += info.mBone.TransformPoint(info.mDelta) * info.mWeight;
                }

                vertexPosList.Add(pos);
            }

            // Without a slash, Find looks only among root's direct children, so a deeper mesh is
            // skipped with an error.
            Transform node = root.Find(key);
            if (!node)
            {
                // A missing node skips that mesh; the pass goes on with the rest.
                DebugLog.Error("No Found Transform");
                continue;
            }

            SkinnedMeshRenderer skmr = node.GetComponent<SkinnedMeshRenderer>();
            if (!skmr)
            {
                DebugLog.Error("No Skinned Mesh Renderer");
                continue;
            }

            // The new object takes the old name and parent; the skinned object is destroyed at the
            // end of this iteration.
            GameObject partGO = new GameObject(key);
            partGO.transform.parent = root;

            MeshFilter filter = partGO.AddComponent(typeof(MeshFilter)) as MeshFilter;
            MeshRenderer renderer = partGO.AddComponent(typeof(MeshRenderer)) as MeshRenderer;

            //mesh
            Mesh srcMesh = skmr.sharedMesh;
            Material[] mtls = skmr.sharedMaterials;

            //新建网格
            Mesh mesh = new Mesh();
            mesh.name = key;
            mesh.vertices = vertexPosList.ToArray();
            mesh.subMeshCount = srcMesh.subMeshCount;
            // Copying each submesh's triangles keeps material slot k on the same submesh.
            for (int k = 0; k < srcMesh.subMeshCount; ++k)
                mesh.SetTriangles(srcMesh.GetTriangles(k), k); //ib
            // Only triangles and UVs come from the source mesh; normals are recalculated next from
            // the baked positions.
            mesh.uv = srcMesh.uv;

            //rebuild bounds
            mesh.RecalculateNormals();
            mesh.RecalculateBounds();
            mesh.Optimize();

            filter.mesh = mesh;	//vb
            renderer.sharedMaterials = mtls;

            //destroy    
            Object.Destroy(skmr.transform.gameObject);
        }

        // Once the data is cleared, ToMeshFilter must run again before a later pass has anything
        // to bake.
        mBoneList.Clear();

        mCombineToMesh = COMBINE_TYPE.Done;
    }

	//update paramters for motion update, and update motion one loop.
    public virtual void UpdatePetMotion(float deltaTime)
    {
		// When the attached craft is a CraftBase, JointLikeMotion places the pet, and the code
		// below is skipped.
		if (JointLikeMotion(deltaTime)) return;

		if (mAttachNode) 
		{
			bool yet = false;
			// The fallback takes its rotation from the craft if it is a CraftBase, or else from
			// the node's rotation turned 90 degrees about X; the position snaps onto the node.
			if (mAttachCraft != null && mAttachCraft is CraftBase) {
				CraftBase cb = (CraftBase)mAttachCraft;
				if(cb!=null)
				{
                    SetRotation(cb.GetRotation());
					yet = true;
				}
			}
			
			if(yet == false)
			{
				SetRotation(mAttachNode.rotation *Quaternion.Euler(90,0,0));
			}
				

            SetPosition(mAttachNode.position);
		}
    }

    public virtual void PlaySkillEffect()
    {
        // While EventFreezer holds the event added at the end, further calls return early, so
        // effects do not stack.
        if (EventFreezer.Instance().ContainsEvent(EFreezeEventType.FreezePetSkillEffect))
            return;
        
        // The previous effect is destroyed, so at most one effect object is kept.
        if (mSkillEffectObj)
            Object.Destroy(mSkillEffectObj);

        mSkillEffectObj = ObjectLoader.LoadGameObject(SKILL_EFFECT_PATH);
        if (!mSkillEffectObj)
            return;

        Transform trans = mSkillEffectObj.transform;
        // With a zeroed local transform, the effect sits at the pet's root and follows it.
        trans.parent = GetNative();
        trans.localPosition = Vector3.zero;
        trans.localRotation = Quaternion.identity;
        trans.localScale = Vector3.one;

        EventFreezer.Instance().AddFreezeEvent(EFreezeEventType.FreezePetSkillEffect, 1.2f);
    }
//////////////////////////////////////////////////////////
//////////////////////////////////////////////////////////
// protected joint methods
    protected virtual bool JointLikeMotion(float deltaTime)
    {
		if (mAttachNode == null)
			return false;

		if (mAttachCraft == null)
			return false;

		CraftBase cb = (mAttachCraft as CraftBase);
		if (cb == null)
			return false;

		Vector3 locPosNow = mAttachNode.position;
		Vector3 deltaPosition = locPosNow - mPreParentPosition;

		// The movement is passed reversed so the pet trails the node; for example, a move of +2 on
		// x passes (-2, 0, 0).
		DecidePetPosition(mPreParentPosition - locPosNow, deltaTime);
        SetPosition(locPosNow + mCurrentPetPosition);
		// The pet faces the node; only the direction of the up hint matters.
		mNative.LookAt(locPosNow , 5.0f * Vector3.up);
		// The stored position becomes the baseline for the next frame's movement.
		mPreParentPosition = locPosNow;
		return true;
	}
	
	protected virtual void DecidePetPosition(Vector3 delta, float deltaTime)
	{
		// Speed is in units per second, computed from this frame's movement.
		float speed = delta.magnitude / deltaTime;
		float distance = 0;
		Vector3 normalPosition = delta;
		// Near-zero movement puts the pet behind the node and slow movement puts it above, both at
		// distance 0. In the bands, speed 3.5 gives (3.5-1)/(6-1)*0.6 = 0.3, and speed 22.5 gives
		// 0.6+(2.5/5)*0.4 = 0.8.
		if (delta.magnitude <= 0.01f)
			normalPosition = mAttachNode.rotation * Vector3.back;
		else if (speed <= mMinSpeedLow)
			normalPosition = mAttachNode.rotation * Vector3.up;
		else if (speed > mMinSpeedLow && speed <= mMaxSpeedLow)
			distance = (speed - mMinSpeedLow) / (mMaxSpeedLow - mMinSpeedLow) * mLowSpeedDistanceRatio;
		else if (speed > mMaxSpeedLow && speed <= mMinSpeedHigh)
			distance = mLowSpeedDistanceRatio;
		else if (speed > mMinSpeedHigh && speed <= mMaxSpeedHigh)
			distance = mLowSpeedDistanceRatio + (speed - mMinSpeedHigh) / (mMaxSpeedHigh - mMinSpeedHigh) * (1 - mLowSpeedDistanceRatio);
		else if (speed > mMaxSpeedHigh)
			distance = 1;

		//decision
		mCurrentPetTargetPosition = normalPosition.normalized * (mMinDistance + Mathf.Clamp(distance, 0, 1) * (mMaxDistance - mMinDistance));
		// The target length is 0.1 + distance*1.5; for example, distance 0.3 gives 0.55. With
		// deltaTime 0.03, the offset covers 10% of the gap, and the clamp keeps it from
		// overshooting.
		float deltaTimeFraction = deltaTime / mJointSpeed;
		Vector3 deltaVector = mCurrentPetTargetPosition - mCurrentPetPosition;
		mCurrentPetPosition = mCurrentPetPosition + deltaVector.normalized * deltaVector.magnitude * Mathf.Clamp(deltaTimeFraction, 0, 1);
		Vector3 tmpVect = mCurrentPetPosition;
		// The final length is kept within 0.1 to 1.6; a zero offset stays zero, because
		// normalizing zero gives zero.
		mCurrentPetPosition = tmpVect.normalized * Mathf.Clamp(tmpVect.magnitude, mMinDistance, mMaxDistance);
	}
}
