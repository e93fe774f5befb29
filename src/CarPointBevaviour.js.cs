/*
 * Scales the object each frame by its distance to the main camera.
 */
using System;
using UnityEngine;

[Serializable]
public class CarPointBehaviour : MonoBehaviour
{
    public Vector3 mMinSize;
    public Vector3 mMaxSize;

    public CarPointBehaviour()
    {
        mMinSize = new Vector3(1, 1, 1);
        mMaxSize = new Vector3(2.8f, 2.8f, 2.8f);

    }
    public virtual void  Update()
    {
        if (!Camera.main)
            return;

        float dist = Vector3.Distance(transform.position, Camera.main.transform.position);
        // Lerp clamps t to 0..1, so at 75 units the scale is 1.9, and beyond 150 it stays 2.8.
        transform.localScale = Vector3.Lerp(mMinSize, mMaxSize, dist / 150);
    }
}
