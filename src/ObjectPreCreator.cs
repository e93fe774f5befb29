/*
 * Creates a fixed set of effect instances through ObjectLoader.LoadGameObject and keeps them until
 * Clear. Loading them also fills the loader's runtime prefab cache for these paths. Each
 * PreCreateObject call adds a new set, so pair it with Clear.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPreCreator
{
    static private List<GameObject> mPrecreateList = new List<GameObject>();


    static public void Clear()
    {
        for(int i = 0 ; i < mPrecreateList.Count ; i ++)
        {
            // Uses Unity's bool conversion to skip entries that are already destroyed, and
            // destroys the rest one second later.
            if (mPrecreateList[i])
                GameObject.Destroy(mPrecreateList[i], 1.0f);
        }
        mPrecreateList.Clear();
    }

    static public void PreCreateObject()
    {
        // Paths that load nothing give null and are not added, so the list holds only real
        // instances.
        GameObject obj = ObjectLoader.LoadGameObject("Effect/Prop/HuDun/HuDun");
        if (obj)
            mPrecreateList.Add(obj);

        obj = ObjectLoader.LoadGameObject("Effect/Prop/FeiDan/FeiDan");
        if (obj)
            mPrecreateList.Add(obj);

        obj = ObjectLoader.LoadGameObject("Effect/Prop/BaoZha/BaoZha");
        if (obj)
            mPrecreateList.Add(obj);

        obj = ObjectLoader.LoadGameObject("Effect/Race/GetCoin/GetCoin");
        if (obj)
            mPrecreateList.Add(obj);

        obj = ObjectLoader.LoadGameObject("Effect/Race/GetDanQiGuan/GetDanQiGuan");
        if (obj)
            mPrecreateList.Add(obj);

        obj = ObjectLoader.LoadGameObject("Effect/Race/JiaSu");
        if (obj)
            mPrecreateList.Add(obj);

        obj = ObjectLoader.LoadGameObject("CarEffect/chepengzhuang");
        if (obj)
            mPrecreateList.Add(obj);
    }
}
