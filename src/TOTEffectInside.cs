/*
 * Keeps per-player co-effects alive while a watched player stays inside any of several trigger
 * objects. Entering starts one effect per trigger index, and leaving destroys it. A player-keyed
 * map holds each player's effects and the direction vectors the OnCreateCoEffect hook returns for
 * them. From the sum of those vectors it keeps a binding effect object pointed against the net
 * direction and placed next to the player. Separately, a list of entered trigger objects drives
 * the OnKeepInside and OnKeepOutside hooks. Termination clears both.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Triggrt On Trigger：包含内部效果
/// </summary>
[System.Serializable]
public partial class TOTEffectInside : TOTrigger
{
    /// <summary>
    /// Holds one player's active co-effects and their vectors, keyed by trigger index, plus the
    /// binding effect built from them.
    /// </summary>
    [System.Serializable]
    private class TriggerEffectMap
    {
        /// <summary>
        /// Maps trigger index to co-effect id. Non-host players store 0 because no co-effect is
        /// created for them.
        /// </summary>
        protected Dictionary<int, int> mEffects = new Dictionary<int, int>();
        protected uint mPlayerId;
        protected string mBindingEffectRes = string.Empty;

        protected Dictionary<int, Vector3> mVectors = new Dictionary<int, Vector3>();
        protected Vector3 mTargetVector = Vector3.zero;
        protected GameObject mBindingEffect = null;
        
        public TriggerEffectMap(uint playerId, string bindingEffectRes)
        {
            mPlayerId = playerId;
            if (!string.IsNullOrEmpty(bindingEffectRes))
                mBindingEffectRes = string.Copy(bindingEffectRes);
        }
        public virtual bool IsInTrigger(int objIndex)
        {
            return mEffects.ContainsKey(objIndex);
        }
        /// <summary>
        /// Calling RemoveEffect first replaces any existing entry for the index, so Dictionary.Add
        /// never meets a duplicate key.
        /// </summary>
        public virtual void AddEffect(int objIndex, CoEffectDesc efDesc, Vector3 vec)
        {
            RemoveEffect(objIndex);

            int ceId = 0;
            Player p = Singleton<PlayerManager>.Instance().GetPlayer((int)mPlayerId);
            // Co-effects are created only for the host player. Other players still get an entry so
            // that IsInTrigger and the vector sum track them.
            if (p != null && p.IsHost())
                ceId = Singleton<EffectManager>.Instance().CreateCoEffect(efDesc);
            mEffects.Add(objIndex, ceId);

            mVectors.Add(objIndex, vec);

            RefreshBindingEffect();
        }
        public virtual void RemoveEffect(int objIndex)
        {
            if (!IsInTrigger(objIndex))
                return;

            Player p = Singleton<PlayerManager>.Instance().GetPlayer((int)mPlayerId);
            if (p != null && p.IsHost())
                Singleton<EffectManager>.Instance().DestroyCoEffect(mEffects[objIndex]);
            mEffects.Remove(objIndex);

            mVectors.Remove(objIndex);
            
            RefreshBindingEffect();
        }
        /// <summary>
        /// Called on termination. It destroys every stored co-effect id, then empties both maps, so
        /// the refresh that follows removes the binding effect.
        /// </summary>
        public virtual void ClearEffect()
        {
            foreach (var ed in mEffects)
            {
                Singleton<EffectManager>.Instance().DestroyCoEffect(ed.Value);
            }
            mEffects.Clear();

            mVectors.Clear();

            RefreshBindingEffect();
        }

        protected virtual void CreateBindingEffect()
        {
            // Without a resource path no binding effect is ever loaded.
            if (string.IsNullOrEmpty(mBindingEffectRes))
                return;
            if (mBindingEffect != null)
                return;
            
            mBindingEffect = ObjectLoader.LoadGameObject(mBindingEffectRes);
        }
        protected virtual void DestroyBindingEffect()
        {
            if (mBindingEffect != null)
            {
                GameObject.Destroy(mBindingEffect);
                mBindingEffect = null;
            }
        }
        /// <summary>
        /// Recomputes the binding effect from the current vectors. If the player no longer exists,
        /// the effect is destroyed.
        /// </summary>
        protected virtual void RefreshBindingEffect()
        {
            if (string.IsNullOrEmpty(mBindingEffectRes))
                return;
            
            Player p = Singleton<PlayerManager>.Instance().GetPlayer((int)mPlayerId);
            if (p == null)
                DestroyBindingEffect();
            else
            {
                mTargetVector = Vector3.zero;
                foreach (var vd in mVectors)
                {
                    mTargetVector += vd.Value;
                }

                // Opposing vectors can cancel out. For example, forward*50 from one trigger and
                // -forward*50 from another sum to zero, and then the binding effect is removed
                // because it has no direction to show.
                if (mVectors.Count == 0 || mTargetVector == Vector3.zero)
                {
                    if (mBindingEffect != null)
                        DestroyBindingEffect();
                }
                else if (mVectors.Count > 0 && mTargetVector != Vector3.zero)
                {
                    if (mBindingEffect == null)
                        CreateBindingEffect();
                }

                // Called with zero time so a newly created or still-present effect is posed right
                // away instead of waiting for the next frame.
                UpdateBindingEffect(0);
            }
        }
        protected virtual void UpdateBindingEffect(float deltaTime)
        {
            if (mBindingEffect == null)
                return;

            Player p = Singleton<PlayerManager>.Instance().GetPlayer((int)mPlayerId);
            if (p == null)
                return;

            // The effect faces opposite the summed vector. A sum of (0,0,50) gives dir (0,0,-1),
            // so the effect turns to face -z and sits 0.2 units from the player on that side.
            Vector3 dir = -mTargetVector.normalized;
            dir.Normalize();
            Quaternion q = new Quaternion();
            q.SetFromToRotation(Vector3.forward, dir);
            mBindingEffect.transform.rotation = q;
            mBindingEffect.transform.position = p.GetPosition() + dir * 0.2f;
        }

        public virtual void Update(float deltaTime)
        {
            UpdateBindingEffect(deltaTime);
        }
    }

    protected int mTriggerEffectTemplateID;
    protected string mBindingEffectRes = string.Empty;
    protected List<GameObject> mStayInSections = new List<GameObject>();
    private Dictionary<uint, TriggerEffectMap> mEffects;

    public TOTEffectInside()
        : base()
    {
        // mEffects is keyed by player id.
        mEffects = new Dictionary<uint, TriggerEffectMap>();
    }
    /// <summary>
    /// Terminating the status list comes first. Then every player's effects are cleared and the
    /// per-player map is dropped.
    /// </summary>
    protected override void InternalTerminate()
    {
        StatusTerminate();

        foreach (var ed in mEffects)
        {
            ed.Value.ClearEffect();
        }
        mEffects.Clear();
    }
    /// <summary>
    /// Each frame the status hook runs, then every player's binding effect is re-posed to follow
    /// the player.
    /// </summary>
    protected override void InternalUpdate(float deltaTime)
    {
        StatusUpdate(deltaTime);

        foreach (var ed in mEffects)
        {
            ed.Value.Update(deltaTime);
        }
    }

    public override void OnTriggerEnter(GameObject obj, GameObject other)
    {
        // GetIndex identifies this trigger among the managed objects. A negative index means the
        // object is not one of them, so both the status and the effects are skipped.
        int objIndex = GetIndex(obj);
        if (objIndex < 0)
            return;

        // The status bookkeeping runs before the player checks below and does its own filtering.
        StatusTriggerEnter(obj, other);

        if (other.transform.parent == null)
            return;
        CraftBehaviour cb = other.transform.parent.gameObject.GetComponent<CraftBehaviour>();
        if (cb == null)
            return;
        Player player = cb.GetCraft().GetPlayer();
        // Only a player who is being watched gets effects here. Other players are ignored on
        // entry.
        if (player == null || !player.IsBeingWatched())
            return;
        //  当前玩家的索引为：player.GetPlayerId()
        uint playerId = (uint)player.GetPlayerId();

        if (!mEffects.ContainsKey(playerId))
            mEffects.Add(playerId, new TriggerEffectMap(playerId, mBindingEffectRes));

        // If the player is already inside this trigger index, a second enter is ignored, so each
        // index holds at most one co-effect per player.
        if (mEffects[playerId].IsInTrigger(objIndex))
            return;

        CoEffectDesc effParam = new CoEffectDesc();
        effParam.mTemplateID = mTriggerEffectTemplateID;
        effParam.mRTParamUInt.Add("RTTI_EATargetID0", playerId);
        // The hook fills in effect parameters and returns the vector that feeds the binding
        // effect's direction. The base version returns zero, which never shows a binding effect.
        Vector3 inVector = OnCreateCoEffect(effParam, obj);
        mEffects[playerId].AddEffect(objIndex, effParam, inVector);
    }

    public override void OnTriggerExit(GameObject obj, GameObject other)
    {
        int objIndex = GetIndex(obj);
        if (objIndex < 0)
            return;    

        StatusTriggerExit(obj, other);

        if (other.transform.parent == null)
            return;
        CraftBehaviour cb = other.transform.parent.gameObject.GetComponent<CraftBehaviour>();
        if (cb == null)
            return;
        Player player = cb.GetCraft().GetPlayer();
        // Unlike entry, leaving does not require the player to be watched, so effects added
        // earlier are still removed.
        if (player == null)
            return;
        //  当前玩家的索引为：player.GetPlayerId()
        uint playerId = (uint)player.GetPlayerId();

        if (!mEffects.ContainsKey(playerId))
            mEffects.Add(playerId, new TriggerEffectMap(playerId, mBindingEffectRes));
        
        if (!mEffects[playerId].IsInTrigger(objIndex))
            return;

        mEffects[playerId].RemoveEffect(objIndex);
    }

    protected virtual Vector3 OnCreateCoEffect(CoEffectDesc eDesc, GameObject obj)
    {
        return Vector3.zero;
    }
    protected virtual void StatusTerminate()
    {
        mStayInSections.Clear();
    }
    /// <summary>
    /// Each watched entry adds the trigger object to the list, even if it is already there, and
    /// calls OnKeepInside every time.
    /// </summary>
    protected virtual void StatusTriggerEnter(GameObject obj, GameObject other)
    {
        if (other.transform.parent == null)
            return;
        CraftBehaviour cb = other.transform.parent.gameObject.GetComponent<CraftBehaviour>();
        if (cb == null)
            return;
        Player player = cb.GetCraft().GetPlayer();
        if (player == null || !player.IsBeingWatched())
            return;
        mStayInSections.Add(obj);
        OnKeepInside(player);
    }
    protected virtual void StatusTriggerExit(GameObject obj, GameObject other)
    {
        if (other.transform.parent == null)
            return;
        CraftBehaviour cb = other.transform.parent.gameObject.GetComponent<CraftBehaviour>();
        if (cb == null)
            return;
        Player player = cb.GetCraft().GetPlayer();
        if (player == null || !player.IsBeingWatched())
            return;
        List<int> mark = new List<int>();
        int i = 0;
        for (; i < mStayInSections.Count; ++i)
            if (mStayInSections[i] == obj)
                mark.Add(i);
        // Matching indices are removed from last to first so earlier indices stay valid. For marks
        // [1,3], index 3 is removed before 1. All copies of the object are removed.
        i = mark.Count - 1;
        for (; i >= 0; --i)
            mStayInSections.RemoveAt(mark[i]);
        // OnKeepOutside fires only when the watched player has left every trigger object in the
        // list.
        if (mStayInSections.Count <= 0)
            OnKeepOutside(player);
    }
    protected virtual void StatusUpdate(float deltaTime)
    {
    }
    protected virtual void OnKeepInside(Player player)
    {
    }
    protected virtual void OnKeepOutside(Player player)
    {
    }
}
