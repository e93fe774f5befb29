/*
 * Fades each tagged object by its distance from the main camera, writing the alpha into the
 * "_Diffuse" colour of every child renderer's material. Each call of the animate hook recomputes
 * it, and it returns early if the object or Camera.main is missing.
 */
using System;
using UnityEngine;

[Serializable]
public class TODAAlpha : TODistanceAnimation
{
    protected float mDistCeil;
    protected float mDistFloor;

    public TODAAlpha()
    {
        this.mDistCeil = 1.0f;
    }

    protected override void Animate(GameObject obj)
    {
    }

    protected override void SuspendAnimate(GameObject obj)
    {
        if (obj == null) return;
        if (Camera.main == null) return;
        float magnitude = (obj.transform.position - Camera.main.transform.position).magnitude;
        // Alpha is 1 at mDistFloor or nearer and 0 at mDistCeil or beyond. With floor 3 and ceil
        // 15, a distance of 9 gives ratio 0.5 and alpha 0.5.
        float fadeRatio = Mathf.Clamp((magnitude - this.mDistFloor) / (this.mDistCeil - this.mDistFloor), (float)0, 1.0f);
        float alpha = Mathf.Lerp(1.0f, (float)0, fadeRatio);
        
        Renderer[] renderers = obj.GetComponentsInChildren<Renderer>() as Renderer[];
        if (renderers == null) return;
        
        foreach (Renderer ua in renderers)
        {
            if (ua.material != null && ua.material.HasProperty("_Diffuse"))
            {
                Color color = ua.material.GetColor("_Diffuse");
                color.a = alpha;
                ua.material.SetColor("_Diffuse", color);
            }
        }
    }
}
