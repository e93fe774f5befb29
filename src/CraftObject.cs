/*
 * Wraps a loaded craft prefab. A static factory looks up craft data by id, loads the normal or low
 * prefab and builds the object. The constructor caches the player connect node, the effect attach
 * nodes and whichever of six collision nodes exist. Effect methods create particle effects through
 * EffectManager on first request and afterwards only toggle their visibility; the instances stay
 * in a CraftEffect holder until Delete removes them. Collision hits reuse or create either an
 * effect attached to the nearest collision point or one big or small world effect tracked by id.
 * Animation calls map enum values to names and record the last id started.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class CraftObject : ObjectBase {
    [NonSerialized]
    const string WING_L_EFFECT_NODE_NAME = "Scene Root/ROOT/carbone/MODE/carmode/carbody/car/effect/wing_left";
    [NonSerialized]
    const string WING_R_EFFECT_NODE_NAME = "Scene Root/ROOT/carbone/MODE/carmode/carbody/car/effect/wing_right";

    // collision effect
    public int mCollisionBigEffectID;
    /// <summary>
    /// Id from EffectManager of the last small world-space collision effect; it is replaced only
    /// when a new non-zero id comes back, so later small hits can reuse the same effect.
    /// </summary>
    public int mCollisionSmallEffectID;

    /// <summary>
    /// Table row this craft was built from; CreateEffectWeiYan and CreateEffectJiaSuWeiBu read its
    /// engine jet count.
    /// </summary>
    protected CraftData mNativeData;
    /// <summary>
    /// The playermode node, cached once in the constructor and returned by GetConnectNode.
    /// </summary>
    protected Transform mNodeConnect;

    // node
    protected EffectNode mEffectNode;

    // effect
    protected CraftEffect mEffect;

    /// <summary>
    /// Integer value of the last ECraftAnim passed to a play method; IsPlayingAnimation only
    /// compares against this and does not query the animation itself.
    /// </summary>
    protected int mCurAnim;
    protected bool mIsOptimize;
    /// <summary>
    /// Released by Destroy only while mIsOptimize is also true.
    /// </summary>
    protected Mesh mOptimizeMesh;

    // collision
    protected Dictionary<Transform, int>    mColiisionPoints;

    /// <summary>
    /// Order matters here: mNativeData and the collision dictionary are set before
    /// InitializeEffectNode runs. Because that method is virtual, an override runs before any
    /// derived constructor body does.
    /// </summary>
    protected CraftObject (Transform obj, CraftData craftData) : base (obj) {
        mCurAnim = 0;
        mColiisionPoints = new Dictionary<Transform, int>();
        LayerManager.PutObj(obj.gameObject, 12);

        mNativeData = craftData;
        mNodeConnect = FindNode("Scene Root/ROOT/carbone/MODE/playermode");

        InitializeEffectNode();

        // Each collision node that exists is registered with value 0, meaning no attached effect
        // yet; CreateEffectCollisionAttach later stores the created effect id here.
        Transform tmp = FindNode("collisionLF");
        if (tmp) {
            mColiisionPoints.Add(tmp, 0);
        }
        tmp = FindNode("collisionRF");
        if (tmp) {
            mColiisionPoints.Add(tmp, 0);
        }
        tmp = FindNode("collisionL");
        if (tmp) {
            mColiisionPoints.Add(tmp, 0);
        }
        tmp = FindNode("collisionR");
        if (tmp) {
            mColiisionPoints.Add(tmp, 0);
        }
        tmp = FindNode("collisionLB");
        if (tmp) {
            mColiisionPoints.Add(tmp, 0);
        }
        tmp = FindNode("collisionRB");
        if (tmp) {
            mColiisionPoints.Add(tmp, 0);
        }
    }

    public static CraftObject CreateObj (int id) {
        return CreateObj (id, false);
    }

    /// <summary>
    /// Returns null, after logging an error, when the id has no craft data or the chosen prefab
    /// cannot be loaded; callers must check for this. The low flag selects the low prefab path
    /// instead of the normal one.
    /// </summary>
    public static CraftObject CreateObj (int id, bool low) {
        CraftData data = CraftDataManager.Instance().GetData (id);
        if (data == null) {
            Debug.LogError ("can not found craft: " + id);
            return null;
        }

        string prefabPath = low ? data.GetLowPrefabPath() : data.GetPrefabPath();
        GameObject go = ObjectLoader.LoadGameObject(prefabPath);
        if (!go) {
            Debug.LogError ("can not found craft: " + prefabPath);
            return null;
        }
        CraftObject obj = new CraftObject (go.transform, data);

        return obj;
    }

    /// <summary>
    /// Fills the attach points that the effect methods use. Up to four tail pipe slots are read
    /// from tailpipe_1 to tailpipe_4 under the effect node. Empty slots 0 and 1 then try the left
    /// and right front wing tails and fall back to the plain wing tails; slots 2 and 3 try only the
    /// plain wing tails, each with a nested WingX01/WingX02 path first and a flat path second. As a
    /// result slot 0 can end on the same node as slot 2.
    /// </summary>
    protected virtual void InitializeEffectNode() {
        mEffect = new CraftEffect();
        mEffectNode = new EffectNode();

        // save some nodes
        Transform tmp = FindNode("Scene Root/ROOT/carbone/MODE/carmode/carbody/car/effect");
        Transform carBody = this.FindNode("Scene Root/ROOT/carbone/MODE/carmode/carbody");
        // All tail-pipe fallbacks sit inside this branch, so if the effect node is missing every
        // slot stays null even when the wing nodes exist.
        if (tmp) {
            mEffectNode.mBottomPipe = tmp.Find("bottompipe_1");
            mEffectNode.mCarTail = tmp.Find("car_tail_1");
            for (int index = 0; index < 4; index++) {
                mEffectNode.mTailPipe[index] = tmp.Find("tailpipe_" + (index + 1));

                if (index == 0 && mEffectNode.mTailPipe[index] == null && carBody != null) {
                    mEffectNode.mTailPipe[index] = carBody.Find("WingL01/WingL02/wingLF/Effect 3/car_tail_7");
                    if (mEffectNode.mTailPipe[index] == null) {
                        mEffectNode.mTailPipe[index] = carBody.Find("wingLF/Effect 3/car_tail_7");
                    }
                    if (mEffectNode.mTailPipe[index] == null) {
                        mEffectNode.mTailPipe[index] = carBody.Find("WingL01/WingL02/wingL/Effect 1/car_tail_5");
                    }
                    if (mEffectNode.mTailPipe[index] == null) {
                        mEffectNode.mTailPipe[index] = carBody.Find("wingL/Effect 1/car_tail_5");
                    }
                }
                if (index == 1 && mEffectNode.mTailPipe[index] == null && carBody != null) {
                    mEffectNode.mTailPipe[index] = carBody.Find("WingR01/WingR02/wingRF/Effect 4/car_tail_8");
                    if (mEffectNode.mTailPipe[index] == null) {
                        mEffectNode.mTailPipe[index] = carBody.Find("wingRF/Effect 4/car_tail_8");
                    }
                    if (mEffectNode.mTailPipe[index] == null) {
                        mEffectNode.mTailPipe[index] = carBody.Find("WingR01/WingR02/wingR/Effect 2/car_tail_6");
                    }
                    if (mEffectNode.mTailPipe[index] == null) {
                        mEffectNode.mTailPipe[index] = carBody.Find("wingR/Effect 2/car_tail_6");
                    }
                }
                if (index == 2 && mEffectNode.mTailPipe[index] == null && carBody != null) {
                    mEffectNode.mTailPipe[index] = carBody.Find("WingL01/WingL02/wingL/Effect 1/car_tail_5");
                    if (mEffectNode.mTailPipe[index] == null) {
                        mEffectNode.mTailPipe[index] = carBody.Find("wingL/Effect 1/car_tail_5");
                    }
                }
                if (index == 3 && mEffectNode.mTailPipe[index] == null && carBody != null) {
                    mEffectNode.mTailPipe[index] = carBody.Find("WingR01/WingR02/wingR/Effect 2/car_tail_6");
                    if (mEffectNode.mTailPipe[index] == null) {
                        mEffectNode.mTailPipe[index] = carBody.Find("wingR/Effect 2/car_tail_6");
                    }
                }
            }
        } else {
            Debug.LogError("Can't find effect node!!");
        }

        // mCenter is left unset when the center node is absent, and the N2o effects attached to it
        // are then created under that null parent.
        tmp = FindNode("Scene Root/ROOT/center");
        if (tmp) {
            mEffectNode.mCenter = tmp;
        }

        mEffectNode.mWing_L = FindNode(WING_L_EFFECT_NODE_NAME);
        mEffectNode.mWing_R = FindNode(WING_R_EFFECT_NODE_NAME);
    }

    public virtual Transform GetWingL() {
        return mEffectNode.GetWing_L();
    }

    public virtual Transform GetWingR() {
        return mEffectNode.GetWing_R();
    }

    public virtual Transform GetBottomPipe() {
        return mEffectNode.GetBottomPipe();
    }

    /// <summary>
    /// Deletes every non-null effect and then empties the list, so a later Create call for that
    /// list builds fresh instances instead of only re-showing them.
    /// </summary>
    static void _DeleteEffectList(List<Effect> list) {
        for (int index = 0; index < list.Count; index++) {
            if (list[index] != null) {
                EffectManager.Instance().DeleteEffect(list[index]);
            }
        }
        list.Clear();
    }

    /// <summary>
    /// Actually deletes the effects; the DeleteEffect methods further down only hide them.
    /// </summary>
    public virtual void Delete () {
        DeleteAllEffect();
    }

    /// <summary>
    /// Nulls each single effect field and clears each list after deleting it, so calling this twice
    /// deletes nothing a second time.
    /// </summary>
    void DeleteAllEffect() {
        if (mEffect.mZhuangFeng != null) {
            EffectManager.Instance().DeleteEffect(mEffect.mZhuangFeng);
            mEffect.mZhuangFeng = null;
        }
        if (mEffect.mN2oZhuangFeng != null) {
            EffectManager.Instance().DeleteEffect(mEffect.mN2oZhuangFeng);
            mEffect.mN2oZhuangFeng = null;
        }
        if (mEffect.mN2oWeiBu != null) {
            EffectManager.Instance().DeleteEffect(mEffect.mN2oWeiBu);
            mEffect.mN2oWeiBu = null;
        }
        if (mEffect.mWeiYan != null && mEffect.mWeiYan.Count > 0) {
            _DeleteEffectList(mEffect.mWeiYan);
        }
        if (mEffect.mJiaSuWeiBu != null && mEffect.mJiaSuWeiBu.Count > 0) {
            _DeleteEffectList(mEffect.mJiaSuWeiBu);
        }
        if (mEffect.mMiniN2oZhuangFeng != null) {
            EffectManager.Instance().DeleteEffect(mEffect.mMiniN2oZhuangFeng);
            mEffect.mMiniN2oZhuangFeng = null;
        }
        if (mEffect.mMiniN2oWeiBu != null) {
            EffectManager.Instance().DeleteEffect(mEffect.mMiniN2oWeiBu);
            mEffect.mMiniN2oWeiBu = null;
        }
    }

    /// <summary>
    /// Sets, rather than adds to, the car node's local z, and sets each direct child's local z to
    /// the negated value. With offset 0.5, the car node ends at z 0.5 and every child at z -0.5.
    /// Returns at once when the car node is missing.
    /// </summary>
    public virtual void SetCenterOffset (float offset) {
        Transform child;
        Vector3 vec;
        if (!GetCarNode()) return;

        vec = GetCarNode().localPosition;
        vec.z = offset;
        GetCarNode().localPosition = vec;

        IEnumerator enumerator = GetCarNode().GetEnumerator();
        while (enumerator.MoveNext()) {
            child = ((Transform)(enumerator.Current));
            vec = child.localPosition;
            vec.z = -offset;
            child.localPosition = vec;
        }
    }

    public virtual CraftData GetNativeData () {
        return mNativeData;
    }

    public virtual Transform GetConnectNode () {
        return mNodeConnect;
    }

    public virtual Transform GetCarBone () {
        return FindNode("Scene Root/ROOT/carbone");
    }

    public virtual Transform GetCarMode() {
        return FindNode("Scene Root/ROOT/carbone/MODE");
    }

    public virtual Transform GetCarBodyNode() {
        return FindNode("Scene Root/ROOT/carbone/MODE/carmode/carbody");
    }

    public virtual Transform GetCarMain() {
        return FindNode("Scene Root/ROOT/carbone/MODE/carmode/carbody/car/carMain");
    }

    public virtual Transform GetCarNode() {
        return FindNode("Scene Root/ROOT/carbone/MODE/carmode/carbody/car");
    }

    public virtual Transform GetCarWheel() {
        return FindNode("Scene Root/ROOT/carbone/MODE/carmode/carbody/car/Wheel");
    }

    public virtual Transform GetCarLight() {
        return FindNode("Scene Root/ROOT/carbone/MODE/carmode/carbody/car/Light");
    }

    public virtual Transform GetPetNode() {
        return FindNode("Scene Root/ROOT/carbone/MODE/carmode/carbody/car/carMain/pet");
    }

    public virtual Transform GetCameraShopShow() {
        return FindNode("Scene Root/Camera/shopshow");
    }

    public virtual Transform GetFullCamera() {
        return FindNode("Scene Root/ROOT/camera/full camera");
    }

    /// <summary>
    /// The drift jet mouth is the car_tail_1 node cached in InitializeEffectNode, not a fresh
    /// lookup.
    /// </summary>
    public virtual Transform GetDriftJetMouth() {
        return mEffectNode.mCarTail;
    }

    public virtual Transform GetLeftWheel() {
        return FindNode("Scene Root/ROOT/carbone/MODE/carmode/carbody/car/effect/LeftSkidmark");
    }

    public virtual Transform GetRightWheel() {
        return FindNode("Scene Root/ROOT/carbone/MODE/carmode/carbody/car/effect/RightSkidmark");
    }

    public virtual Transform GetSkidMark() {
        return FindNode("Scene Root/ROOT/carbone/MODE/carmode/carbody/car/effect/Skidmark");
    }

    /// <summary>
    /// Toggles every renderer under the native object, including disabled ones' enabled flag, then
    /// records the state in the inherited mIsShowFeature.
    /// </summary>
    public override void ShowFeature (bool show) {
        Renderer[] list = GetNativeObj().GetComponentsInChildren<Renderer>();
        if (list != null && list.Length > 0) {
            int index = 0, size = list.Length;
            for (index = 0; index < size; index++) {
                list[index].enabled = show;
            }
        }
        mIsShowFeature = show;
    }

    // for effect
    static void _SetShowEffectList (List<Effect> list, bool show) {
        for (int index = 0; index < list.Count; index++) {
            if (list[index] != null) {
                list[index].SetShow (show);
            }
        }
    }

    static Effect _CreateEffect (string name, Transform attachNode) {
        Effect eff = EffectManager.Instance().CreateEffect(name);
        if (eff != null) {
            eff.AttachTo(attachNode);
        }
        return eff;
    }

    /// <summary>
    /// Adds one entry per attach node even when creation fails and the entry is null, so list index
    /// i always matches node i; the show and delete helpers skip nulls.
    /// </summary>
    static void _CreateEffectList (List<Effect> list, string name, Transform[] attachNode) {
        Effect eff = null;
        for (int index = 0; index < attachNode.Length; index++) {
            eff = EffectManager.Instance().CreateEffect(name);
            if (eff != null) {
                eff.AttachTo(attachNode[index]);
            }
            list.Add(eff);
        }
    }

    protected static bool IsShowEffect (Effect eff) {
        return (eff != null && eff.IsShow()) ? true : false;
    }

    /// <summary>
    /// First call creates one effect per engine jet, attached to the matching tail pipe slot; later
    /// calls only re-show the existing list. A jet count outside 1 to 4 creates nothing, so a count
    /// of 5 leaves the list empty and every later call checks again.
    /// </summary>
    public virtual void CreateEffectWeiYan () {
        if (mEffect.mWeiYan.Count > 0) {
            _SetShowEffectList (mEffect.mWeiYan, true);
        } else {
            int size = mNativeData.GetEngineJetCount();
            if (size <= 0 || size > 4) {
                return;
            }

            Transform[] node = new Transform[size];
            for (int index = 0; index < size; index++) {
                node[index] = mEffectNode.mTailPipe[index];
            }

            _CreateEffectList(mEffect.mWeiYan, "weiyan", node);
        }
    }

    /// <summary>
    /// Only hides the effects; the instances are kept for reuse until Delete.
    /// </summary>
    public virtual void DeleteEffectWeiYan () {
        if (mEffect.mWeiYan.Count > 0) {
            _SetShowEffectList (mEffect.mWeiYan, false);
        }
    }

    /// <summary>
    /// Looks only at the first entry, on the assumption that the whole list is shown and hidden
    /// together.
    /// </summary>
    public virtual bool IsShowEffectJiaSuWeiBu () {
        return (mEffect.mJiaSuWeiBu.Count > 0 && IsShowEffect (mEffect.mJiaSuWeiBu[0])) ? true : false;
    }

    public virtual void CreateEffectJiaSuWeiBu () {
        if (mEffect.mJiaSuWeiBu.Count > 0) {
            _SetShowEffectList (mEffect.mJiaSuWeiBu, true);
        } else {
            int size = mNativeData.GetEngineJetCount();
            if (size <= 0 || size > 4) {
                return;
            }

            Transform[] node = new Transform[size];
            for (int index = 0; index < size; index++) {
                node[index] = mEffectNode.mTailPipe[index];
            }

            _CreateEffectList(mEffect.mJiaSuWeiBu, "jiasuweibu", node);
        }
    }

    public virtual void DeleteEffectJiaSuWeiBu () {
        if (mEffect.mJiaSuWeiBu.Count > 0) {
            _SetShowEffectList (mEffect.mJiaSuWeiBu, false);
        }
    }

    /// <summary>
    /// Created without AttachTo, unlike the other single effects, so it stays wherever
    /// EffectManager places it.
    /// </summary>
    public virtual void CreateEffectZhuangFeng () {
        if (mEffect.mZhuangFeng != null) {
            mEffect.mZhuangFeng.SetShow(true);
        } else {
            Effect eff = EffectManager.Instance().CreateEffect("zhuangfeng");
            mEffect.mZhuangFeng = eff;
        }
    }

    public virtual void DeleteEffectZhuangFeng () {
        if (mEffect.mZhuangFeng != null) {
            mEffect.mZhuangFeng.SetShow(false);
        }
    }

    public virtual bool IsShowEffectN2o () {
        return IsShowEffect (mEffect.mN2oZhuangFeng);
    }

    /// <summary>
    /// Creates or re-shows both parts independently: one effect at the center node and one at the
    /// car tail. Each part that already exists is only shown again.
    /// </summary>
    public virtual void CreateEffectN2o () {
        if (mEffect.mN2oZhuangFeng != null) {
            mEffect.mN2oZhuangFeng.SetShow(true);
        } else {
            mEffect.mN2oZhuangFeng = _CreateEffect("dangqizhuangfeng", mEffectNode.mCenter);
        }

        if (mEffect.mN2oWeiBu != null) {
            mEffect.mN2oWeiBu.SetShow(true);
        } else {
            mEffect.mN2oWeiBu = _CreateEffect("dangqiweibu", mEffectNode.mCarTail);
        }
    }

    public virtual void DeleteEffectN2o () {
        if (mEffect.mN2oZhuangFeng != null) {
            mEffect.mN2oZhuangFeng.SetShow(false);
        }
        if (mEffect.mN2oWeiBu != null) {
            mEffect.mN2oWeiBu.SetShow(false);
        }
    }

    // mini n2o
    public virtual bool IsShowEffectMiniN2o () {
        return IsShowEffect(mEffect.mMiniN2oZhuangFeng);
    }

    /// <summary>
    /// Uses the same effect names and attach nodes as CreateEffectN2o but keeps separate instances,
    /// so the regular and mini versions can be shown and hidden independently.
    /// </summary>
    public virtual void CreateEffectMiniN2o () {
        if (mEffect.mMiniN2oZhuangFeng != null) {
            mEffect.mMiniN2oZhuangFeng.SetShow(true);
        } else {
            mEffect.mMiniN2oZhuangFeng = _CreateEffect("dangqizhuangfeng", mEffectNode.mCenter);
        }

        if (mEffect.mMiniN2oWeiBu != null) {
            mEffect.mMiniN2oWeiBu.SetShow(true);
        } else {
            mEffect.mMiniN2oWeiBu = _CreateEffect("dangqiweibu", mEffectNode.mCarTail);
        }
    }

    public virtual void DeleteEffectMiniN2o () {
        if (mEffect.mMiniN2oZhuangFeng != null) {
            mEffect.mMiniN2oZhuangFeng.SetShow(false);
        }
        if (mEffect.mMiniN2oWeiBu != null) {
            mEffect.mMiniN2oWeiBu.SetShow(false);
        }
    }

    /// <summary>
    /// Picks the registered collision node whose world position is nearest to pos; nodes 10000
    /// units or more away are never chosen. If EffectManager returns an effect for that node's
    /// stored id, it is re-aimed along the negated local-space normal and restarted. Otherwise a
    /// new timed effect is created, attached to the node, aimed the same way, and its id is stored
    /// for that node.
    /// </summary>
    public virtual void CreateEffectCollisionAttach (string name, Vector3 pos, Vector3 normal, float life) {
        float len = 10000.0f;
        Transform targetNode = null;
        int index = 0;
        foreach (var item in mColiisionPoints) {
            Vector3 pos1 = mNative.TransformPoint(item.Key.localPosition);
            float len1 = (pos - pos1).magnitude;
            if (len1 < len) {
                targetNode = item.Key;
                index = item.Value;
                len = len1;
            }
        }

        if (targetNode == null) {
            return;
        }

        Effect effect = EffectManager.Instance().GetEffect(index);
        if (effect != null) {
            effect.RotateTo(-mNative.InverseTransformDirection(normal));
            effect.ReBorn();
        } else {
            index = EffectManager.Instance().CreateLifeTimeEffect(name, Vector3.zero, mNative.InverseTransformDirection(normal), life);
            effect = EffectManager.Instance().GetEffect(index);
            if (effect != null) {
                effect.AttachTo(targetNode);
                effect.RotateTo(-mNative.InverseTransformDirection(normal));
                mColiisionPoints[targetNode] = index;
            }
        }
    }

    /// <summary>
    /// Small hits go to the nearest collision point whenever any exist. Big hits, and small hits on
    /// a craft with no collision nodes, use one world-space effect per size: an existing one is
    /// moved to pos, turned to the normal and restarted; otherwise a new one is created and its id
    /// is kept if it is non-zero.
    /// </summary>
    public virtual void CreateEffectCollision (string name, Vector3 pos, Vector3 normal, float life, bool isBig) {
        if (!isBig && mColiisionPoints.Count > 0) {
            CreateEffectCollisionAttach(name, pos, normal, life);
            return;
        }

        int index = 0;
        int id = 0;
        if (isBig) {
            id = mCollisionBigEffectID;
        } else {
            id = mCollisionSmallEffectID;
        }

        Effect effect = EffectManager.Instance().GetEffect(id);
        if (effect != null) {
            effect.MoveTo(pos);
            effect.RotateTo(normal);
            effect.ReBorn();
        } else {
            index = EffectManager.Instance().CreateLifeTimeEffect(name, pos, normal, life);
            if (isBig) {
                mCollisionBigEffectID = index != 0 ? index : mCollisionBigEffectID;
            } else {
                mCollisionSmallEffectID = index != 0 ? index : mCollisionSmallEffectID;
            }
        }
    }

    /// <summary>
    /// Records the id only after the name-based call on the base class has run.
    /// </summary>
    public virtual void PlayAnimation (ECraftAnim id) {
        PlayAnimation(CraftAnimTranslate.GetName(id));
        mCurAnim = (int)id;
    }

    /// <summary>
    /// Stopping any animation immediately starts FeiTingIdle, so mCurAnim then reports that idle
    /// animation and not the stopped one.
    /// </summary>
    public virtual void StopAnimation (ECraftAnim id) {
        StopAnimation(CraftAnimTranslate.GetName(id));
        PlayAnimation(ECraftAnim.FeiTingIdle);
    }

    public virtual void StopAnimation (int id) {
        StopAnimation(CraftAnimTranslate.GetName((ECraftAnim)id));
        PlayAnimation(ECraftAnim.FeiTingIdle);
    }

    public virtual void PlayAnimationSmooth (ECraftAnim id) {
        PlayAnimationSmooth(CraftAnimTranslate.GetName(id));
        mCurAnim = (int)id;
    }

    public virtual void PlayAnimationSmooth (ECraftAnim id, float fadeLength) {
        PlayAnimationSmooth(CraftAnimTranslate.GetName(id), fadeLength);
        mCurAnim = (int)id;
    }

    public virtual void PlayAnimationSmooth (int id, float fadeLength) {
        PlayAnimationSmooth(CraftAnimTranslate.GetName((ECraftAnim)id), fadeLength);
        mCurAnim = id;
    }

    public virtual bool IsPlayingAnimation (ECraftAnim anim) {
        return mCurAnim == (int)anim;
    }

    public virtual int GetPlayingAnimation () {
        return mCurAnim;
    }

    public override void Optimize () {
    }

    /// <summary>
    /// The optimize mesh is cleared before the base object is destroyed.
    /// </summary>
    public override void Destroy () {
        if (mIsOptimize && mOptimizeMesh) {
            mOptimizeMesh.Clear();
            mOptimizeMesh = null;
        }
        base.Destroy();
    }

    [System.Serializable]
    public class EffectNode {
        [NonSerialized]
        public const int MAX_TAIL_PIPE = 4;

        public Transform    mBottomPipe;
        public Transform    mCarTail;
        public Transform[]    mTailPipe;
        public Transform    mCenter;
        public Transform    mWing_L;
        public Transform    mWing_R;

        public EffectNode () {
            mTailPipe = new Transform[MAX_TAIL_PIPE];
        }

        public virtual Transform GetBottomPipe () {
            return mBottomPipe;
        }

        /// <summary>
        /// Returns null for an index outside 0 to 3 instead of throwing.
        /// </summary>
        public virtual Transform GetTailPipe (int index) {
            if (index < 0 || index >= MAX_TAIL_PIPE) {
                return null;
            }

            return mTailPipe[index];
        }

        public virtual Transform GetWing_L () {
            return mWing_L;
        }

        public virtual Transform GetWing_R () {
            return mWing_R;
        }
    }

    [System.Serializable]
    public class CraftEffect {
        public Effect           mZhuangFeng;
        public Effect           mN2oZhuangFeng;
        public Effect           mN2oWeiBu;
        public Effect           mMiniN2oZhuangFeng;
        public Effect           mMiniN2oWeiBu;
        public List<Effect>     mWeiYan;
        public List<Effect>     mJiaSuWeiBu;

        public CraftEffect () {
            mWeiYan = new List<Effect>();
            mJiaSuWeiBu = new List<Effect>();
        }
    }
}
