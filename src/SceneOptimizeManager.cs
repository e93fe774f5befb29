/*
 * Sets and clears per-layer culling distances on a camera. AddCameraSetting gives layers 10 and 11
 * a distance of 350, layer 12 a distance of 200 and layer 0x13 a distance of 310. DelCameraSetting
 * sets those four entries back to zero, which Unity treats as falling back to the camera's far
 * clip plane.
 */
using System;
using UnityEngine;

[Serializable]
public class SceneOptimizeManager
{
    [NonSerialized]
    public const float NEAROBJCLIPPING_LAYER_DISTANCE = 350f;
    [NonSerialized]
    public const float FAROBJCLIPPING_LAYER_DISTANCE = 350f;
    [NonSerialized]
    public const float DYNAMICOBJ_LAYER_DISTANCE = 200f;
    [NonSerialized]
    public const float SHADOW_LAYER_DISTANCE = 310f;

    public static void AddCameraSetting(Camera camera)
    {
        float[] layerCullDistances = null;
        if (camera.layerCullDistances != null)
        {
            layerCullDistances = camera.layerCullDistances;
        }
        else
        {
            // Thirty-two entries give one slot per Unity layer, so every layer not set below stays
            // at zero.
            layerCullDistances = new float[0x20];
        }
        layerCullDistances[10] = 350f;
        layerCullDistances[11] = 350f;
        layerCullDistances[12] = 200f;
        layerCullDistances[0x13] = 310f;
        // Assigning the array back to the property is what applies the distances to the camera.
        camera.layerCullDistances = layerCullDistances;
    }

    public static void DelCameraSetting(Camera camera)
    {
        float[] layerCullDistances = camera.layerCullDistances;
        if (layerCullDistances != null)
        {
            layerCullDistances[10] = 0f;
            layerCullDistances[11] = 0f;
            layerCullDistances[12] = 0f;
            layerCullDistances[0x13] = 0f;
            camera.layerCullDistances = layerCullDistances;
        }
    }
}
