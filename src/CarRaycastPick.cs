/*
 * Casts one ground probe from a wheel node and keeps its current and previous hits.
 */
using UnityEngine;

[System.Serializable]
public class CarRaycastPick
{
    public Transform mTransform;
    public RaycastHit mCurRaycastPick;
    public RaycastHit mLastRaycastPick;

    public CarRaycastPick()
    {
        mTransform = null;
    }

    public virtual bool IsVaild() { return mTransform ? true : false; }
    public virtual bool IsCurPick() { return mCurRaycastPick.transform ? true : false; }

    public virtual void Pick()
    {
        Vector3 direction = mTransform.TransformDirection(Vector3.down);
        // When the down cast misses, an upward cast catches ground above the node. If that also
        // misses, the previous hit is reused; before any hit, that is a default hit with a zero
        // point.
        if (!Physics.Raycast(mTransform.position, direction, out mCurRaycastPick,
            CarPhysics.CAR_RAY_MAX_DISTANCE, CarPhysics.PICK_LAYER))
        {
            //下探失败
            {
                Vector3 direction2 = mTransform.TransformDirection(Vector3.up);
                if (!Physics.Raycast(mTransform.position, direction2, out mCurRaycastPick,
                    CarPhysics.CAR_RAY_MAX_DISTANCE, CarPhysics.PICK_LAYER))
                {
                    mCurRaycastPick = mLastRaycastPick;
                }
                else
                    Debug.Log("RePick" + mTransform.name);
            }
        }
    }
    public virtual void EndPick()
    {
        // RaycastHit is a struct, so this stores a copy that later casts do not change.
        mLastRaycastPick = mCurRaycastPick;
    }
}
