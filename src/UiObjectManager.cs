/*
 * Creates a craft by ID and moves its native object to layer 0x1f (31); returns null when creation
 * fails.
 */
using System;
using UnityEngine;

[Serializable]
public class UiObjectManager
{
    public static CraftObject CreateCraft(int id)
    {
        CraftObject craft = CraftObject.CreateObj(id);
        if (craft != null)
        {
            LayerManager.PutObj(craft.GetNativeObj(), 0x1f);
            return craft;
        }
        return null;
    }
}
