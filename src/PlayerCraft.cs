/*
 * Builds a craft on the Player physics layer from craft data, turns on character animation,
 * effects and sound, and uses a PlayerController as its controller.
 */
using UnityEngine;
using System;

/// <summary>
/// Player player. You have to init it mannual and call
/// the update function per frame.
/// </summary>
[Serializable]
public class PlayerCraft : CraftBase
{
    protected PlayerCraft(UnityEngine.Transform tranform, CraftData craftData, int phsType)
        : base(tranform, craftData, phsType)
    {
        SetCharacterAnim(true);
        SetCraftEffect(true);
        SetCraftSound(true);
    }


    /// <summary>
    /// Returns null and logs an error when the id has no craft data or the data's prefab path loads
    /// nothing; otherwise the loaded object's transform becomes the craft's.
    /// </summary>
    public static PlayerCraft CreateObj(int id)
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

        return new PlayerCraft(obj.transform, carftData, (int)PhysicsLayerType.Player);
    }

    protected override ControllerBase CreateController()
    {
        return new PlayerController();
    }
}
