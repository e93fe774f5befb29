/*
 * Switches track sections on and off from which section a watched player's craft is in. On
 * initialize it caches the MeshRenderers under each trigger object by name. Enter and exit events
 * keep a list of sections entered and set a refresh flag. Update then acts on the flag: all
 * sections are shown when none are occupied, otherwise only the last-entered section and its
 * listed visible sections. While suspended or on resume, the list is rebuilt from whether the
 * camera positions lie inside each section's collider bounds.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
/// <summary>
/// Triggrt On Trigger：加载可视范围
/// </summary>
public class TOTSectionVision : TOTrigger
{
    protected List<GameObject> mStayInSections = new List<GameObject>();     // 最后也只使用了一个
    protected bool mNeedToRefresh = false;
    /// <summary>
    /// The renderer cache is keyed by GameObject name. Sections sharing a name share the first
    /// one's entry, and MakeSection can only touch sections whose names are cached.
    /// </summary>
    protected Dictionary<string, MeshRenderer[]> mDictRenderer = new Dictionary<string, MeshRenderer[]>();
    public TOTSectionVision()
        : base()
    {
        mTag = "TSectionVision";
    }
    public virtual void Refresh()
    {
        mNeedToRefresh = true;
    }

    protected override void InternalInitialize()
    {
        base.InternalInitialize();

        foreach (GameObject obj in mObjects)
        {
            MeshRenderer[] renderer = obj.GetComponentsInChildren<MeshRenderer>() as MeshRenderer[]; 

            if (renderer != null)
            {
                // Only the first object with a given name is cached. Its renderers are set
                // inactive and then active again, so every section starts visible.
                if (!mDictRenderer.ContainsKey(obj.name))
                {
                    mDictRenderer.Add(obj.name, renderer);
                    MakeSection(obj, false);
                    MakeSection(obj, true);
                }
            }
            else
            {
                Debug.Log("Fuck Renderer");
            }
        }
    }
    protected override void InternalTerminate()
    {
        mStayInSections.Clear();
        mDictRenderer.Clear();
    }
    protected override void InternalResume()
    {
        CheckSectionChange();
        mNeedToRefresh = true;
    }

    public override void OnTriggerEnter(GameObject obj, GameObject other)
    {
        SectionVision sv = obj.GetComponent<SectionVision>();
        if (sv == null)
            return;

        // Entry looks up the craft on the root, while exit below uses the parent.
        if (other.transform.root == null)
            return;
        CraftBehaviour cb = other.transform.root.gameObject.GetComponent<CraftBehaviour>();
        if (cb == null)
            return;
        Player player = cb.GetCraft().GetPlayer();
        if (player == null || !player.IsBeingWatched())
            return;

        mStayInSections.Add(obj);

        mNeedToRefresh = true;
    }

    public override void OnTriggerExit(GameObject obj, GameObject other)
    {
        SectionVision sv = obj.GetComponent<SectionVision>();
        if (sv == null)
            return;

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
        i = mark.Count - 1;
        // Removing from the highest matching index down keeps the lower indices valid and removes
        // every copy of the section.
        for (; i >= 0; --i)
            mStayInSections.RemoveAt(mark[i]);

        mNeedToRefresh = true;
    }

    protected override void InternalUpdate(float deltaTime)
    {
        if (!mNeedToRefresh)
            return;

        GameObject section;
        int i = 0;
        int cnt = mObjects.Count;
        for (; i < cnt; ++i)
        {
            section = mObjects[i] as GameObject;
            // With at least one occupied section everything is hidden first. With none, everything
            // is shown and the block below is skipped.
            MakeSection(section, (mStayInSections.Count > 0) ? false : true);
        }

        if (mStayInSections.Count > 0)
        {
            // Only the most recently entered section is used. With stays [A, B], B and B's
            // VisibleSections are shown, and A stays hidden unless B lists it.
            GameObject cur = mStayInSections[mStayInSections.Count - 1];
            MakeSection(cur, true);
            SectionVision sv = cur.GetComponent<SectionVision>();
            if (sv != null)
            {
                List<GameObject> vst = sv.VisibleSections;
                foreach (GameObject obj in vst)
                {
                    MakeSection(obj, true);
                }
            }
        }

        mNeedToRefresh = false;
    }
    /// <summary>
    /// While suspended, membership is rebuilt from the camera each tick. Since that sets the
    /// refresh flag whenever a main camera exists, visibility is reapplied on those ticks.
    /// </summary>
    protected override void InternalSuspendUpdate(float deltaTime)
    {
        CheckSectionChange();
        InternalUpdate(deltaTime);
    }
    protected virtual void MakeSection(GameObject section, bool visible)
    {
        // A section whose name is not cached is left unchanged. Otherwise every cached renderer's
        // GameObject and its children are set to the given active state.
        if (mDictRenderer.ContainsKey(section.name) && (mDictRenderer[section.name]) != null)
        {
            MeshRenderer[] renderers = mDictRenderer[section.name];
            for (int i = 0, n = renderers.Length; i < n; ++i)
                renderers[i].gameObject.SetActiveRecursively(visible);
        }
    }

    protected virtual void CheckSectionChange()
    {
        // Without a main camera the list and the refresh flag stay unchanged.
        if (Camera.main == null)
            return;

        Camera playerCarCam = CameraManager.Instance().GetPlayerCamera() == null ? null : CameraManager.Instance().GetPlayerCamera().GetCamera();

        mStayInSections.Clear();
        foreach (GameObject obj in mObjects)
        {
            Collider c = obj.GetComponentInChildren<Collider>();
            if ((bool)c)
            {
                // A section counts as occupied if its first child collider's bounds contain the
                // main camera or, when it exists, the player car camera. Sections without a
                // collider are never added.
                if (!c.bounds.Contains(Camera.main.transform.position))
                {
                    if (!playerCarCam || !c.bounds.Contains(playerCarCam.transform.position))
                        continue;
                }
                mStayInSections.Add(obj as GameObject);
            }
        }

        mNeedToRefresh = true;
    }
}
