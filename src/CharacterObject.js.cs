/*
 * Wraps a loaded character prefab and plays its Animation clips by enum name, either one at a time
 * or from a queue that moves on when nothing is playing. It can also turn the skinned meshes under
 * the Avatar node into static meshes. ToMeshFilter records each vertex's bone weights and
 * bind-space positions and poses the Drive clip; the next Update then calls DoChange. DoChange
 * rebuilds the vertices from the posed bones into new MeshFilter objects and destroys the skinned
 * ones, and the combine state makes that rebuild run once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class CG_MESH_BONE
{
    public Transform mBone;
    public float mWeight;
    public Vector3 mDelta;
}

[Serializable]
public partial class CharacterObject : ObjectBase
{
    /// Update, 只是生成一份新mesh
    [Serializable]
    enum COMBINE_TYPE
    {
        None,
        Ready,
        Done,
    }

    protected ECharacterAnimType mAnimType;
    /// <summary>
    /// Stays None until ToMeshFilter sets Ready. Update runs DoChange only while it is Ready, and
    /// DoChange moves it to Done, so the rebuild runs once per ToMeshFilter call.
    /// </summary>
    COMBINE_TYPE mCombineToMesh = COMBINE_TYPE.None;
    protected Animation mAnimator;
    //记录 每个人物的每个mesh，每个顶点对应的骨骼和偏移量
    protected Dictionary<string, List<CG_MESH_BONE[]>> mBoneList;

    protected ESndGameSound mPropHitSound;
    //动画队列
    protected List<ECharacterAnimType> mAnimArray;

    protected CharacterObject(Transform obj , Character data):base(obj)
    {
        mPropHitSound = ESndGameSound.None;
        mAnimArray = new List<ECharacterAnimType>();

        mPropHitSound = data.GetPropHitSound();
        mAnimType = ECharacterAnimType.None;

        mAnimator = obj.gameObject.GetComponentInChildren<Animation>();
        // A missing Animation is only logged; each animation call checks mAnimator before using
        // it.
        if (!mAnimator)
            DebugLog.Error("Missing Animation in-" + obj.name);
    }

    /// <summary>
    /// Logs and returns null when the character id is unknown or its prefab path does not load.
    /// </summary>
    public static  CharacterObject CreateObj(int id)
    {
        Character character = CharacterManager.Instance().GetCharacter(id);
        if (character == null)
        {
            Debug.LogError("can not found Character: " + id);
            return null;
        }

        string tmpPath = character.GetPrefabPath();
        GameObject tmpObj = ObjectLoader.LoadGameObject(tmpPath);
        if (!tmpObj)
        {
            Debug.LogError("can not found Character: " + tmpPath);
            return null;
        }

        CharacterObject characterObject = new CharacterObject(tmpObj.transform, character);
        return characterObject;
    }

    
    public virtual Transform GetAvatarNode()
    {
        return  GetNative() ? FindNode("Xiong/Avatar") : null;
    }
    public virtual ESndGameSound GetPropHitSound()
    {
        return mPropHitSound;
    }

    public virtual void PlayAnimSmooth(ECharacterAnimType type)
    {
        if (type == mAnimType)
            return;

        // The enum name in lower case is the clip name, so Drive plays clip "drive"; asking again
        // for the current type does nothing.
        PlayAnimSmooth(type.ToString().ToLower());
        mAnimType = type;
    }
    public virtual void PlayAnimArraySmooth(Array animArray)
    {
        mAnimArray.Clear();
        if (mAnimator)
            mAnimator.Stop();
        // mAnimType is reset so the same-type check in PlayAnimSmooth does not skip the first
        // queued entry.
        mAnimType = ECharacterAnimType.None;

        for (int i = 0; animArray != null && i < animArray.Length; ++i)
        {
            ECharacterAnimType tmpType = (ECharacterAnimType)animArray.GetValue(i);
            if (tmpType != ECharacterAnimType.None)
                mAnimArray.Add(tmpType);
        }
        // The animator was just stopped, so this tick starts the first queued animation at once.
        TickCharacterAnim(0);
    }
    /// <summary>
    /// All states are disabled so Sample poses the model from this one clip alone, at the given
    /// normalized time; an unknown clip name does nothing.
    /// </summary>
    public virtual void SampleAnimation(ECharacterAnimType type ,float time)
    {
        string tmpAnimName = type.ToString().ToLower();
        if (mAnimator && mAnimator[tmpAnimName])
        {
            foreach (AnimationState tmpClip in mAnimator)
            {
                if (tmpClip)
                {
                    tmpClip.enabled = false;
                }
            }
            mAnimator[tmpAnimName].normalizedTime = time;
            mAnimator[tmpAnimName].enabled = true;
            mAnimator.Sample();
        }
    }

    public virtual bool IsAnimationPlaying()
    {
        return mAnimator && mAnimator.isPlaying ? true : false;
    }
    public virtual void Update(float deltaTime)
    {
        if (COMBINE_TYPE.Ready == mCombineToMesh)
            DoChange();

        TickCharacterAnim(deltaTime);
    }

    /// <summary>
    /// The next queued animation starts only when nothing is playing, so the entries play back to
    /// back in queue order.
    /// </summary>
    public virtual void TickCharacterAnim(float deltaTime)
    {
        if (mAnimArray.Count > 0 && !IsAnimationPlaying())
        {
            ECharacterAnimType tmpType = mAnimArray[0];
            PlayAnimSmooth(tmpType);
            mAnimArray.RemoveAt(0);
        }
    }


    /// <summary>
    /// Cross-fades over 0.2 seconds; nothing plays while the Avatar node is missing.
    /// </summary>
    protected virtual void PlayAnimSmooth(String name)
    {
        if (String.IsNullOrEmpty(name) || !GetAvatarNode())
            return;

        if(mAnimator)
            mAnimator.CrossFade(name.ToLower(), 0.2f);
    }

    public virtual void ToMeshFilter()
    {
        if (!GetAvatarNode())
            return;

        mBoneList = new Dictionary<string, List<CG_MESH_BONE[]>>();

        SkinnedMeshRenderer[] tmpSMR = GetAvatarNode().GetComponentsInChildren<SkinnedMeshRenderer>(false);
        if (tmpSMR == null)
        {
            DebugLog.Error("Cant found SkinnedMeshRenderer");
            return;
        }
        for (int i = 0; i < tmpSMR.Length; ++i)
            GetVertexInfo(tmpSMR[i]);

        // The Drive clip is sampled at its midpoint so the bones hold that pose when DoChange
        // reads them on the next Update.
        SampleAnimation(ECharacterAnimType.Drive, 0.5f);

        mCombineToMesh = COMBINE_TYPE.Ready;
    }
    /// <summary>
    /// For each vertex, only influences with a weight above 0 are kept, up to four of them. Each
    /// delta is the vertex multiplied by that bone's bindpose, which puts it in the bone's local
    /// space at bind time.
    /// </summary>
    private void GetVertexInfo(SkinnedMeshRenderer skmr)
    {
        if (!skmr)
        {
            DebugLog.Error("Param Error");
            return;
        }

        Mesh tmpMesh = skmr.sharedMesh;
        Material[] tmpMats = skmr.sharedMaterials;
        List<CG_MESH_BONE[]> tmpBoneList = new List<CG_MESH_BONE[]>();

        int i = 0;
        for (i = 0; i < tmpMesh.vertexCount; ++i)
        {
            //转换坐标系
            Vector3 tmpPos = tmpMesh.vertices[i];//用模型空间坐标

            //考虑多骨骼绑定
            //每个顶点对应最多4个骨骼
            BoneWeight tmpBoneWeight = tmpMesh.boneWeights[i];
            int[] tmpIndexArray = new int[4] {
                    tmpBoneWeight.boneIndex0,
                    tmpBoneWeight.boneIndex1,
                    tmpBoneWeight.boneIndex2,
                    tmpBoneWeight.boneIndex3
                };
            float[] tmpWeightArray = new float[4] {
                    tmpBoneWeight.weight0,
                    tmpBoneWeight.weight1,
                    tmpBoneWeight.weight2,
                    tmpBoneWeight.weight3
                };
            //记录每个骨骼信息
            List<CG_MESH_BONE> tmpList = new List<CG_MESH_BONE>();
            for (int j = 0; j < 4; ++j)
            {
                // 只有权重大于0 才保存基本信息
                if (tmpWeightArray[j] <= 0)
                    continue;

                CG_MESH_BONE tmpMCG_Bone = new CG_MESH_BONE();
                tmpMCG_Bone.mBone = skmr.bones[tmpIndexArray[j]];
                tmpMCG_Bone.mWeight = tmpWeightArray[j];
                tmpMCG_Bone.mDelta = tmpMesh.bindposes[tmpIndexArray[j]].MultiplyPoint3x4(tmpPos);
                tmpList.Add(tmpMCG_Bone);
            }
            tmpBoneList.Add(tmpList.ToArray());
        }
        // The data is keyed by the renderer's object name, so those names must be unique, since
        // Dictionary.Add throws on a repeated key.
        mBoneList.Add(skmr.transform.name, tmpBoneList);
    }
    
    private void DoChange()
    {
        Transform tmpAvatarNode = GetAvatarNode();
        if (!tmpAvatarNode)
        {
            DebugLog.Error("Param no Object");
            return;
        }
        foreach (string tmpMeshName in mBoneList.Keys)
        {
            List<CG_MESH_BONE[]> tmpBoneMesh = mBoneList[tmpMeshName];
            List<Vector3> tmpVerticesList = new List<Vector3>();

            for (int i = 0; i < tmpBoneMesh.Count; ++i)
            {
                CG_MESH_BONE[] tmpMeshBone = tmpBoneMesh[i];
                Vector3 tmpPos = Vector3.zero;

                foreach (CG_MESH_BONE cg_MeshBone in tmpMeshBone)
                    tmpPos += cg_MeshBone.mBone.TransformPoint(cg_MeshBone.mDelta) * cg_MeshBone.mWeight;

                tmpVerticesList.Add(tmpPos);
            }

            Transform tmpSkinnedNode = tmpAvatarNode.Find(tmpMeshName);
            if (!tmpSkinnedNode)
            {
                DebugLog.Error("No Found Transform");
                // A missing node skips that mesh; the pass goes on with the rest.
                continue;
            }

            SkinnedMeshRenderer skmr = tmpSkinnedNode.GetComponent<SkinnedMeshRenderer>();
            if (!skmr)
            {
                DebugLog.Error("No Skinned Mesh Renderer");
                continue;
            }

            GameObject tmpGameObj = new GameObject(tmpMeshName);
            // The new object starts at the world origin and keeps that world pose when it is
            // parented, so the world-space vertices land where the skinned mesh was drawn.
            tmpGameObj.transform.parent = tmpAvatarNode;
            MeshFilter tmpMeshFilter = tmpGameObj.AddComponent(typeof(MeshFilter)) as MeshFilter;
            MeshRenderer tmpMeshRenderer = tmpGameObj.AddComponent(typeof(MeshRenderer)) as MeshRenderer;

            Mesh tmpSharedMesh = skmr.sharedMesh;
            Material[] tmpMats = skmr.sharedMaterials;
            Mesh tmpMesh = new Mesh();

            tmpMesh.name = tmpMeshName;
            tmpMesh.vertices = tmpVerticesList.ToArray();
            tmpMesh.subMeshCount = tmpSharedMesh.subMeshCount;
            // Triangles are copied per submesh so each slot of the shared material array still
            // matches its submesh.
            for (int k = 0; k < tmpSharedMesh.subMeshCount; ++k)
                tmpMesh.SetTriangles(tmpSharedMesh.GetTriangles(k), k);
            tmpMesh.uv = tmpSharedMesh.uv;
            tmpMesh.RecalculateNormals();
            tmpMesh.RecalculateBounds();
            //合并顶点，法线，切线
            tmpMesh.Optimize();

            tmpMeshFilter.mesh = tmpMesh;
            tmpMeshRenderer.sharedMaterials = tmpMats;

            // The skinned object is removed only after its static copy exists; Destroy takes
            // effect after the current frame's update.
            GameObject.Destroy(skmr.transform.gameObject);
        }
        // Clearing frees the recorded data, so another rebuild needs a new ToMeshFilter call to
        // fill it again.
        mBoneList.Clear();
        mCombineToMesh = COMBINE_TYPE.Done;
    }
}
