/*
 * Keeps a separate shadow caster instance next to a craft: it is instantiated from a prefab,
 * placed again from the craft's transform each time UpdateShadowPos is called, and destroyed
 * explicitly.
 */
using UnityEngine;

[System.Serializable]
public class CraftShadow {
    GameObject mShadowCaster;
    GameObject mCraftToAttach;

    public CraftShadow (GameObject craft, string prefName) {
        Initilize(craft, prefName);
    }

    public virtual void Initilize (GameObject craft, string prefName) {
        mCraftToAttach = craft;
        Object node = ObjectLoader.LoadGameObject(prefName);
        if (node != null) {
            // Instantiates a copy of the loaded object; when loading fails the caster stays null
            // and UpdateShadowPos does nothing.
            mShadowCaster = Object.Instantiate(node) as GameObject;
        } else {
            Debug.LogError("can not found craft shadow: " + prefName);
        }
    }

    public virtual void Destroy () {
        if (mShadowCaster) {
            GameObject.Destroy(mShadowCaster);
            mShadowCaster = null;
        }
        mCraftToAttach = null;
    }

    public virtual void UpdateShadowPos () {
        if (mCraftToAttach == null) {
            return;
        }

        if (mShadowCaster == null) {
            return;
        }

        // Drops the vertical part of the craft's facing so the shadow turns only with yaw. The 90
        // degree tilt about X points the caster's forward straight down, so subtracting it places
        // the caster one unit above the craft's pivot.
        Vector3 dirACC = mCraftToAttach.transform.forward;
            dirACC.y = 0;
            dirACC.Normalize ();

            mShadowCaster.transform.rotation = Quaternion.FromToRotation (
                Vector3.forward, dirACC) * Quaternion.AngleAxis (90, Vector3.right);

        mShadowCaster.transform.position = mCraftToAttach.transform.position -
            mShadowCaster.transform.rotation * Vector3.forward;
    }

    public virtual void Show (bool on) {
        mShadowCaster.active = on;
    }
}
