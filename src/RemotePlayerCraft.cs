/*
 * Builds crafts on the RemotePlayer physics layer from craft data, each with a RemoteController
 * that holds the craft. It makes none of the animation, effect or sound calls that PlayerCraft
 * makes.
 */
using System;
using UnityEngine;

/// <summary>
/// Remote player craft. You have to init
/// it mannual and call the update function A time per frame.
/// </summary>
[Serializable]
public class RemotePlayerCraft : CraftBase
{
    protected RemotePlayerCraft(UnityEngine.Transform tranform, CraftData craftData, int phsType)
        : base(tranform, craftData, phsType)
    {
    }

    /// <summary>
    /// Returns null and logs an error when the craft data is missing or the prefab fails to load.
    /// </summary>
    public static RemotePlayerCraft CreateObj(int id)
    {
        CraftData carftData = CraftDataManager.Instance().GetData(id);
        if (carftData == null)
        {
            Debug.LogError("can not found craft: " + id);
            return null;
        }

        GameObject obj = ObjectLoader.LoadGameObject(carftData.GetPrefabPath());
        if (!obj)
        {
            Debug.LogError("can not found PlayerCraft: " + carftData.GetPrefabPath());
            return null;
        }

        return new RemotePlayerCraft(obj.transform, carftData, (int)PhysicsLayerType.RemotePlayer);
    }

    public static RemotePlayerCraft CreateObj(int id, Vector3 pos, Quaternion rot)
    {
        CraftData carftData = CraftDataManager.Instance().GetData(id);
        if (carftData == null)
        {
            Debug.LogError("can not found craft: " + id);
            return null;
        }

        GameObject obj = ObjectLoader.LoadGameObject(carftData.GetPrefabPath());
        if (!obj)
        {
            Debug.LogError("can not found PlayerCraft: " + carftData.GetPrefabPath());
            return null;
        }

        // Position and rotation are set before the craft is constructed, so the base constructor
        // sees the object already placed.
        obj.transform.position = pos;
        obj.transform.rotation = rot;

        return new RemotePlayerCraft(obj.transform, carftData, (int)PhysicsLayerType.RemotePlayer);
    }

    protected override ControllerBase CreateController()
    {
        // The controller keeps a reference to this craft.
        return new RemoteController(this);
    }
}
