/*
 * Places collectible items along the current level's AI checkpoint path and keeps them in a
 * dictionary by item type, so they can be shown again or destroyed later. LoadItems and
 * LoadGPGoldMode walk the path by random next-point links, skip its first checkpoints, spawn
 * prefabs through ObjectLoader, offset them sideways in the local checkpoint frame and drop them
 * to the ground with PickGround; both also place one chest through CreateChest. ResetItems
 * reactivates one stored group. ClearList, run by LoadItems and OnGameDestroy, destroys every
 * stored object and zeroes the lap gold count. All callers share the one instance returned by
 * Instance().
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RandomSceneItemManager
{
    /// <summary>
    /// Distance, summed over processed checkpoint segments, that must build up before LoadItems
    /// places the next acc item; the amount past it decides where on the segment that item goes.
    /// </summary>
    readonly float ACC_INTERVAL = 700.0f;
    readonly float MONEY_INTERVAL = 400.0f;
    /// <summary>
    /// Resource paths passed to ObjectLoader.LoadGameObject to spawn each kind of item.
    /// </summary>
    readonly String ACC_PATH = "Effect/Prop/DanQiGuan/DanQiGuan";
    readonly String MONEY_PATH = "Effect/Prop/Coin/Money";
    readonly String CHEST_PATH = "Effect/Prop/BaoXiang/BaoXiang";
    readonly String HINDER_PATH = "Item/Hinder";
    readonly String FRAGMENT_PATH = "Effect/Prop/SuiPian/SuiPian";

    [NonSerialized]
    private static RandomSceneItemManager mInstance;

    /// <summary>
    /// Number of coin objects spawned since the last ClearList; both loaders add one per coin that
    /// actually loads.
    /// </summary>
    private int mTotalGoldInLap;

    /// <summary>
    /// Spawned items per type. Entries go in through Dictionary.Add, so each type can be stored
    /// only once until ClearList empties the dictionary.
    /// </summary>
    private Dictionary<ERANDOM_ITEM_TYPE, SceneItem[]> mItemList;

    public RandomSceneItemManager()
    {
        this.mItemList = new Dictionary<ERANDOM_ITEM_TYPE, SceneItem[]>();
    } 

    static RandomSceneItemManager()
    {
    }
    
    
    /// <summary>
    /// Creates the instance on the first call; later calls return that same object, so item lists
    /// and gold count are shared by every caller.
    /// </summary>
    public static RandomSceneItemManager Instance()
    {
        if (RandomSceneItemManager.mInstance == null)
        {
            RandomSceneItemManager.mInstance = new RandomSceneItemManager();
        }
        return RandomSceneItemManager.mInstance;
    }

    public virtual int GetTotalGoldInLap()
    {
        return this.mTotalGoldInLap;
    }

    /// <summary>
    /// Rebuilds all items for the current level. Old items are destroyed first, then the chest, acc
    /// items, coin groups and fragments are placed while walking the AI checkpoints. If there is no
    /// current level or level data, it returns with the dictionary left empty.
    /// </summary>
    public virtual void LoadItems(int levelId, bool useHinder, bool isForward)
    {
        ClearList();
        Level level = Singleton<LevelManager>.Instance().GetCurrentLevel();
        
        if (level == null)
        {
            return;
        }
        
        LevelData levelData = level.GetLevelData();
        
        if (levelData == null)
        {
            return;
        }
        
        int hinderDistance = levelData.GetHinderDistance();

        CheckPoint checkPoint = level.GetAICpData(0);
        CheckPoint finalPoint = level.GetAICpData(level.GetFinalAIPointId());

        Vector3 offset = Vector3.zero;
        float accOffsetX = 0;
        float moneyOffsetX = 0;
        float accDistance = 0;

        int pointCount = 0;
        float stepCount = 0;
        Vector3 position = new Vector3();
        Quaternion rotation = new Quaternion();
        List<SceneItem> accList = new List<SceneItem>();
        List<SceneItem> moneyList = new List<SceneItem>();
        List<SceneItem> hinderList = new List<SceneItem>();
        List<SceneItem> fragmentList = new List<SceneItem>();
        GameObject[] sections = GameObject.FindGameObjectsWithTag("TSectionVision");
        
        if (sections == null)
        {
            Debug.Log("Cant Found Tag GameObject");
        }
        else
        {
            // Only tagged objects that still exist and carry a MeshCollider are kept.
            List<Collider> colliders = new List<Collider>();
            int index = 0;

            for (index=0; index < sections.Length; index++)
            {
                if (!sections[index]) continue;
                MeshCollider meshCollider = sections[index].GetComponent<MeshCollider>();
                if (!meshCollider) continue;
                colliders.Add(meshCollider);
            }
            
            CheckPoint checkPointForward = finalPoint;
            SceneItem sceneItem = null;

            CreateChest(level);

            int mc = 0;
            // Each pass moves one checkpoint along a randomly chosen next link. The walk ends on a
            // missing checkpoint, on the end id below, or on reaching the final AI point.
            while (true)
            {
                checkPoint = level.GetAICpData(checkPoint.RandomNextPointId());

                if (checkPoint == null) {
                    break;
                }

                // The segment from the current point to this one is the length added to the acc
                // distance.
                checkPointForward = level.GetAICpData(checkPoint.RandomNextPointId());

                if (checkPoint == null || checkPointForward == null) {
                    break;
                }

                // The first nine checkpoints get no items. This counter is set back to 1 after
                // each three-row coin group, so eight more checkpoints are skipped before the next
                // group, and those skipped points add nothing to the acc distance.
                pointCount += 1;
                if (pointCount < 10) {
                    continue;
                }
                
                int endPointId;
                // A forward run stops on reaching the id 11 below the checkpoint count, any other
                // run on id 10; with 200 checkpoints a forward run stops at id 189.
                endPointId = !isForward ? 10 : level.GeCheckPointCount() - 11;
                if (checkPoint.mID == endPointId)
                {
                    break;
                }
                
                float segmentLength = Vector3.Distance(checkPointForward.GetPoint(), checkPoint.GetPoint());
                accDistance += segmentLength;
                stepCount += 1;

                // Example: accDistance was 695 and the segment is 20 long, giving 715. The item
                // goes 15 units from the current point toward the next one, and MoveTowards never
                // passes that next point. The rotation blend factor is 15 / 20 = 0.75. The counter
                // then restarts at 0.
                if (accDistance >= ACC_INTERVAL) {
                    position = Vector3.MoveTowards(checkPoint.GetPoint(), checkPointForward.GetPoint(), accDistance - ACC_INTERVAL);
                    rotation = Quaternion.Lerp(checkPointForward.GetRotation(), checkPoint.GetRotation(), (accDistance - ACC_INTERVAL) / segmentLength);
                    accDistance = 0;
                    accOffsetX = UnityEngine.Random.Range(-6.0f, 6.0f);
                    GameObject mana = ObjectLoader.LoadGameObject(ACC_PATH);
                    
                    if (mana) {
                    
                        // Sideways offset in [-6, 6] plus a 1.8 lift, turned into the segment's
                        // frame before grounding.
                        offset = rotation * (new Vector3(accOffsetX, 1.8f, 0f));
                        mana.transform.position = position + offset;
                        PickGround(mana, mana.transform.position, 0.2f);
                        PutInSection(mana, colliders.ToArray());
                        sceneItem = new SceneItem();
                        sceneItem.mGameObject = mana;
                        accList.Add(sceneItem);
                    }
                }

                // stepCount is never reset, so once 20 steps have been processed every later
                // processed step is part of a coin group. mc runs 0, 1, 2 over three consecutive
                // steps and is then reset together with pointCount.
                if (stepCount >= 20 && mc <= 2) {
                    if (mc == 0) {
                        // The sideways offset is drawn once per group, so all three rows of a
                        // group line up.
                        moneyOffsetX = UnityEngine.Random.Range(-6.0f, 6.0f);
                    }

                    // Rows run from the current point to a freshly drawn next point, which can
                    // differ from checkPointForward where the path branches.
                    CheckPoint aInext = level.GetAICpData(checkPoint.RandomNextPointId());

                    // The outer loop runs once with i = 0, so every coin sits exactly at
                    // moneyOffsetX.
                    for (int i = 0; i < 1; i++) {
                        for (index = 0; index < 3; index++) {
                            // The middle row skips index 0, so a group holds 3 + 2 + 3 = 8 coins
                            // when every load succeeds.
                            if (index == 0 && 1 == mc) {
                                continue;
                            }
                            GameObject item = ObjectLoader.LoadGameObject(MONEY_PATH);
                            if (item) {
                                // The same ratio sets both the position and the rotation blend
                                // between checkPoint and aInext.
                                float ratio = ScreenHelper.GetFloat(index) / ScreenHelper.GetFloat(2);
                                position = Vector3.Lerp(checkPoint.GetPoint(), aInext.GetPoint(), ratio);
                                rotation = Quaternion.Lerp(checkPoint.GetRotation(), aInext.GetRotation(), ratio);
                                item.transform.rotation = rotation;
                                offset = rotation * (new Vector3(moneyOffsetX + i * 3, 0.7f, 0f));
                                item.transform.position = position + offset;
                                PickGround(item, item.transform.position, 0.2f);
                                PutInSection(item, colliders.ToArray());
                                sceneItem = new SceneItem();
                                sceneItem.mGameObject = item;
                                sceneItem.mAutoRotate = item.GetComponent<autoRotate>();
                                moneyList.Add(sceneItem);
                                this.mTotalGoldInLap++;
                            }
                        }
                    }

                    // The last row of each group also places one fragment two links further along
                    // the path, using the group's sideways offset.
                    if (mc == 2 ) {
                        CheckPoint aInext1 = level.GetAICpData(checkPoint.RandomNextPointId());
                        CheckPoint aInext2 = level.GetAICpData(aInext1.RandomNextPointId());
                        
                        if (aInext1 != null && aInext2 != null)
                        {
                            GameObject fragment = ObjectLoader.LoadGameObject(FRAGMENT_PATH);
                            if (fragment)
                            {
                                float ratio = ScreenHelper.GetFloat(1) / ScreenHelper.GetFloat(2);
                                position = Vector3.Lerp(aInext1.GetPoint(), aInext2.GetPoint(), ratio);
                                rotation = Quaternion.Lerp(aInext1.GetRotation(), aInext2.GetRotation(), ratio);
                                fragment.transform.rotation = rotation;
                                offset = rotation * (new Vector3(moneyOffsetX + 0, 0.7f, 0f));
                                fragment.transform.position = position + offset;
                                PickGround(fragment, fragment.transform.position, 0.2f);
                                sceneItem = new SceneItem();
                                sceneItem.mGameObject = fragment;
                                sceneItem.mAutoRotate = fragment.GetComponent<autoRotate>();
                                fragmentList.Add(sceneItem);
                            }
                        }
                    }

                    mc++;
                    if (mc > 2) {
                        mc = 0;
                        pointCount = 1;
                    }
                }

                checkPointForward = checkPoint;

                // Reaching the final AI point ends the walk even if the end id was never met.
                if (checkPoint.mID == finalPoint.mID) {
                    break;
                }
            }

            // ClearList at the top removed earlier entries, so these Add calls meet no existing
            // key.
            mItemList.Add(ERANDOM_ITEM_TYPE.Acc, accList.ToArray());
            mItemList.Add(ERANDOM_ITEM_TYPE.Money, moneyList.ToArray());
            mItemList.Add(ERANDOM_ITEM_TYPE.Hinder, hinderList.ToArray());
            mItemList.Add(ERANDOM_ITEM_TYPE.Fragment, fragmentList.ToArray());
        }
    }

    /// <summary>
    /// Places coins only, as sideways-weaving runs of seven coins separated by empty stretches
    /// along the AI path, plus the chest. It does not call ClearList, so mItemList must hold no
    /// Chest or Money entry yet, because Dictionary.Add throws on a duplicate key.
    /// </summary>
    public virtual void LoadGPGoldMode(int levelId, bool isForward)
    {
        Level level = Singleton<LevelManager>.Instance().GetCurrentLevel();
        if (level == null) {
            return;
        }

        LevelData levelData = level.GetLevelData();
        if (levelData == null) {
            return;
        }

        CheckPoint startPoint = level.GetAICpData(0);
        CheckPoint checkPoint = level.GetAICpData(0);
        CheckPoint finalAEnd = level.GetAICpData(level.GetFinalAIPointId());
        
        Vector3 offset = Vector3.zero;
        float offsetScale = 0;

        Vector3 position;
        position = new Vector3();
        Quaternion rotation;
        rotation = new Quaternion();
        List<SceneItem> moneyList;
        moneyList = new List<SceneItem>();
        GameObject[] sections = GameObject.FindGameObjectsWithTag("TSectionVision");
        
        if (sections == null)
        {
            Debug.Log("Cant Found Tag GameObject");
        }
        else
        {
            List<Collider> colliders = new List<Collider>();
            int index = 0;
            for (index = 0; index < sections.Length; index++)
            {
                if (!sections[index]) continue;
                MeshCollider meshCollider = sections[index].GetComponent<MeshCollider>();
                if (!meshCollider) continue;
                colliders.Add(meshCollider);
            }
            int pointCount = 0;

            CheckPoint checkPointForward = level.GetAICpData(finalAEnd.GetPrevPointId(0));
            
            SceneItem sceneItem = null;
            int coinCount = 0;

            CreateChest(level);
            
            // Angle in radians in [0, 2π). sin(phase) times offsetScale gives a run's sideways
            // offset, so that offset stays within ±offsetScale.
            float phase = UnityEngine.Random.Range((float)0, (float)6.28318548202515);

            int phaseCount = 0;
            // The first run's amplitude comes from [-6.5, 6.5]; later runs draw from [-6, 6].
            offsetScale = UnityEngine.Random.Range(-6.5f, 6.5f);

            // This walk has no final-point check. It ends only when a checkpoint or its next point
            // is missing, or at the end id.
            while (true)
            {
                checkPoint = level.GetAICpData(checkPoint.RandomNextPointId());
                CheckPoint aInext = level.GetAICpData(checkPoint.RandomNextPointId());

                if (null == checkPoint || null == aInext) {
                    break;
                }

                // As in LoadItems, the first nine checkpoints are skipped; the counter is never
                // reset here, so every later checkpoint offers coin slots.
                if ((pointCount = pointCount + 1) < 10) {
                    continue;
                }
                int endPointId;
                endPointId = !isForward ? 10 : level.GeCheckPointCount() - 11;
                if (checkPoint.mID == endPointId)
                {
                    break;
                }

                // Each checkpoint offers two slots, i = 0 and i = 1, because i = 2 is skipped.
                for (index = 0; index < 1; index++) {
                    for (int i = 0; i < 3; i++) {
                        if (i == 2) {
                            continue;
                        }

                        // coinCount counts slots, filled or not. Slots 1 to 7 get coins that share
                        // one phase, so they form one steady line. Slots 8 to 17 stay empty while
                        // the phase shifts ten times, and at slot 17 the counters restart with a
                        // new amplitude. At two slots per checkpoint that is 3.5 checkpoints of
                        // coins, then 5 without.
                        if (coinCount < 7) {
                            GameObject mona = ObjectLoader.LoadGameObject(MONEY_PATH);
                            
                            if (mona) {
                                float ratio = ScreenHelper.GetFloat(i) / ScreenHelper.GetFloat(2);
                                position = Vector3.Lerp(checkPoint.GetPoint(), aInext.GetPoint(), ratio);
                                rotation = Quaternion.Lerp(checkPoint.GetRotation(), aInext.GetRotation(), ratio);
                                mona.transform.rotation = rotation;
                                // Gold-mode coins are scaled to 1.4 and grounded with a 0.4 lift
                                // instead of 0.2.
                                mona.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
                        
                                offset = rotation * (new Vector3(Mathf.Sin(phase) * offsetScale, 0.7f, (float)0));
                                mona.transform.position = position + offset;
                        
                                PickGround(mona, mona.transform.position, 0.4f);
                                PutInSection(mona, colliders.ToArray());
                                sceneItem = new SceneItem();
                                sceneItem.mGameObject = mona;
                                sceneItem.mAutoRotate = mona.GetComponent<autoRotate>();
                                moneyList.Add(sceneItem);
                                this.mTotalGoldInLap++;
                            }
                        }

                        coinCount++;

                        if (coinCount >= 7) {
                            phaseCount++;
                            if (phaseCount <= 10) {
                                phase += UnityEngine.Random.Range((float)0, (float)6.28318548202515);
                            } else {
                                offsetScale = UnityEngine.Random.Range(-6f, 6f);
                                coinCount = 0;
                                phaseCount = 0;
                            }
                        }
                    }
                }
            }

            Debug.Log("GMode Count-" + moneyList.Count);
            offsetScale = UnityEngine.Random.Range(-4f, 4f);

            mItemList.Add(ERANDOM_ITEM_TYPE.Money, moneyList.ToArray());
        }
    }

    public virtual void OnGameDestroy()
    {
        ClearList();
    }

    /// <summary>
    /// Shows the stored items of one type again, with key cast to ERANDOM_ITEM_TYPE; a key with no
    /// entry touches no item. Items under keys 1 and 4 have their autoRotate reset when they carry
    /// one. Under key 3, only items whose autoRotate reports mIsDead are reset and moved to a new
    /// mid-track spot. The TSectionVision tag object is refreshed whenever GetTagObject returns a
    /// TOTSectionVision, even for a missing key.
    /// </summary>
    public virtual void ResetItems(int key)
    {
        int index = 0;

        if (this.mItemList.ContainsKey((ERANDOM_ITEM_TYPE)key))
        {
            for (index=0; index < mItemList[(ERANDOM_ITEM_TYPE)key].Length; index++)
            {
                if (key == 1)
                {
                    if (mItemList[(ERANDOM_ITEM_TYPE)key][index].mAutoRotate)
                    {
                        mItemList[(ERANDOM_ITEM_TYPE)key][index].mAutoRotate.Reset();
                    }
                }
                else if (key == 3)
                {
                    if (mItemList[(ERANDOM_ITEM_TYPE)key][index].mAutoRotate && mItemList[(ERANDOM_ITEM_TYPE)key][index].mAutoRotate.mIsDead)
                    {
                        //新增采集物---宝箱
                        mItemList[(ERANDOM_ITEM_TYPE)key][index].mAutoRotate.Reset();
                        ResetChestPos(mItemList[(ERANDOM_ITEM_TYPE)key][index]);
                    }
                }
                else if (key == 4) {
                    if (mItemList[(ERANDOM_ITEM_TYPE)key][index].mAutoRotate &&
                        mItemList[(ERANDOM_ITEM_TYPE)key][index].mAutoRotate) {
                        mItemList[(ERANDOM_ITEM_TYPE)key][index].mAutoRotate.Reset();
                    }
                }
                // Runs for every item under the key, including items the branches above left
                // unreset.
                mItemList[(ERANDOM_ITEM_TYPE)key][index].mGameObject.SetActiveRecursively(true);
            }
        }
        TOTSectionVision tagObject = Singleton<TagObjectManager>.Instance().GetTagObject("TSectionVision") as TOTSectionVision;
        if (tagObject != null) {
            tagObject.Refresh();
        }
    }

    /// <summary>
    /// Destroys every stored object that still exists, then zeroes the gold count and empties the
    /// dictionary. Unity's Destroy takes effect at the end of the frame, not at once.
    /// </summary>
    private void ClearList()
    {
        // Keys are read as int and cast back for each lookup. The dictionary is changed only after
        // the loop, which its enumeration requires.
        foreach (int key in this.mItemList.Keys)
        {
            for (int index = 0; index < this.mItemList[(ERANDOM_ITEM_TYPE)key].Length; index++)
            {
                // Unity's bool test skips objects that were already destroyed elsewhere.
                if (this.mItemList[(ERANDOM_ITEM_TYPE)key][index].mGameObject)
                {
                     UnityEngine.Object.Destroy(this.mItemList[(ERANDOM_ITEM_TYPE)key][index].mGameObject);
                }
            }
        }
        this.mTotalGoldInLap = 0;
        this.mItemList.Clear();
    }

    private void PutInSection(GameObject obj, Collider[] sectionList)
    {
        
    }

    /// <summary>
    /// Puts the chest near the middle of the track. With 101 checkpoints, halfway is 50 and spread is
    /// 25, so the point is picked from 25 to 74, because the int Range excludes its maximum.
    /// </summary>
    private void CreateChest(Level lv)
    {
        // Without a level neither a chest nor a Chest entry is created.
        if (lv == null) return;

        int checkPointCount = lv.GeCheckPointCount();
        int halfway = (checkPointCount - 1) / 2;
        int spread = halfway / 2;
        int mid = halfway + UnityEngine.Random.Range(-spread, spread);
        CheckPoint cpData = lv.GetCpData(mid);

        // A missing checkpoint only logs an error and adds no Chest entry.
        if (null == cpData)
            DebugLog.Error("Chest is Missing Point-" + mid);
        else
        {
            // If the prefab fails to load, Chest is still stored, as an empty array.
            List<SceneItem> mList = new List<SceneItem>();
            GameObject chest = ObjectLoader.LoadGameObject(CHEST_PATH);

            if (chest)
            {
                chest.transform.rotation = cpData.GetRotation();
                // Sideways offset in [-5, 5] and 1.8 up, both in the checkpoint's frame.
                chest.transform.position = cpData.GetPoint() + chest.transform.rotation * (new Vector3(UnityEngine.Random.Range(-5.0f, 5.0f), 1.8f));
                PickGround(chest, chest.transform.position, 0.2f);
                // PickGround sets transform.up to the ground normal, which changes the rotation,
                // so the checkpoint rotation is applied again; the grounded position is kept.
                chest.transform.rotation = cpData.GetRotation();
                SceneItem sceneItem = new SceneItem();
                sceneItem.mGameObject = chest.gameObject;
                //新增采集物---宝箱
                autoRotate ar = sceneItem.mGameObject.GetComponent<autoRotate>();
                if (ar)
                    sceneItem.mAutoRotate = ar;
                mList.Add(sceneItem);
            }

            mItemList.Add(ERANDOM_ITEM_TYPE.Chest, mList.ToArray());
        }
    }

    //新增采集物--宝箱
    private void ResetChestPos(SceneItem si)
    {
        // Moves an existing chest to a newly drawn mid-track checkpoint, chosen the same way as in
        // CreateChest. A missing item, level or checkpoint leaves the chest where it is.
        if (si == null) return;
        Level lv = Singleton<LevelManager>.Instance().GetCurrentLevel();
        if (lv == null) return;

        int checkPointCount = lv.GeCheckPointCount();
        int halfway = (checkPointCount - 1) / 2;
        int spread = halfway / 2;
        int mid = halfway + UnityEngine.Random.Range(-spread, spread);
        CheckPoint cpData = lv.GetCpData(mid);

        if (null == cpData)
            DebugLog.Error("Chest is Missing Point-" + mid);
        else
        {
            GameObject chest = si.mGameObject;
            if (chest)
            {
                // Only rotation and offset position are set; PickGround does not run, so the chest
                // keeps the 1.8 lift above the checkpoint point.
                chest.transform.rotation = cpData.GetRotation();
                chest.transform.position = cpData.GetPoint() + chest.transform.rotation * (new Vector3(UnityEngine.Random.Range(-5.0f, 5.0f), 1.8f));
            }
        }
    }

    //放地上
    private void PickGround(GameObject go, Vector3 pos, float yOffset)
    {
        // The ray starts 3 units above pos, reaches 10 units down (to 7 below pos) and hits only
        // layer 19. On a hit the object keeps the x and z of pos and has its up axis set to the
        // surface normal. With no BoxCollider on the object or its children, or no hit, it is not
        // moved.
        RaycastHit h;
        h = new RaycastHit();
        pos += UnityEngine.Vector3.up * 3.0f;
        BoxCollider bc = go.GetComponent<BoxCollider>();
        if (!bc) bc = go.GetComponentInChildren<BoxCollider>();
        if (!bc) return;
        if (UnityEngine.Physics.Raycast(pos, UnityEngine.Vector3.down, out h, 10, 1 << 19))
        {
            // BoxCollider.size is in local space, so scale is not applied: a box 1 high with
            // yOffset 0.2 rests 0.7 above the hit point.
            pos.y = h.point.y + bc.size.y / 2 + yOffset;
            go.transform.position = pos;
            go.transform.up = h.normal;
        }
    }
}
