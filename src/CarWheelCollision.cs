/*
 * Groups four wheel probes (front, rear, left, right) and turns their ground hits into a pitch
 * angle for the car. Slots follow WHEEL_LIST order, and WHEEL_POS_NAME_LIST gives the matching
 * node suffixes. Callers run BeginPick, read angles, then EndPick, so each probe keeps its hit as
 * the next fallback.
 */
using UnityEngine;

[System.Serializable]
public class CarWheelCollision
{
    public CarRaycastPick[] mWheelPicks;

    /// <summary>
    /// This index order is shared by mWheelPicks and WHEEL_POS_NAME_LIST, so changing one list
    /// means changing the other to match.
    /// </summary>
    public static EWHEEL_POS[] WHEEL_LIST = { EWHEEL_POS.FRONT, EWHEEL_POS.REAR, EWHEEL_POS.LEFT, EWHEEL_POS.RIGHT };
    public static string[] WHEEL_POS_NAME_LIST = { "F", "B", "L", "R" };

    public CarWheelCollision()
    {
        mWheelPicks = new CarRaycastPick[WHEEL_LIST.Length];

        for (int i = 0; i < WHEEL_LIST.Length; ++i)
        {
            mWheelPicks[i] = new CarRaycastPick();
        }
    }

    public virtual bool IsVaild()
    {
        for (int i = 0; i < WHEEL_LIST.Length; ++i)
        {
            if (!mWheelPicks[i].IsVaild())
                return false;
        }

        return true;
    }
    public virtual Vector3 GetTargetRotation() { return new Vector3(GetVerticalAngle(), 0, 0); }
    public virtual float GetVerticalAngle()
    {
        CarRaycastPick wheelFront = GetWheelPick((int)EWHEEL_POS.FRONT);
        CarRaycastPick wheelRear = GetWheelPick((int)EWHEEL_POS.REAR);
        // The slope is the angle between the rear-minus-front vector and its flat projection,
        // negated when the rear hit is lower. A front hit at y=1 and a rear hit at y=0, two units
        // apart on the flat, gives -26.6 degrees.
        Vector3 diff = wheelRear.mCurRaycastPick.point - wheelFront.mCurRaycastPick.point;

        float verticalAngle = Vector3.Angle(diff.normalized, new Vector3(diff.x, 0, diff.z).normalized);
        if (wheelRear.mCurRaycastPick.point.y < wheelFront.mCurRaycastPick.point.y)
            verticalAngle = -verticalAngle;

        // When both hits are level, the probe nodes' own offset in the y-z plane is compared with
        // the hit offset. If the two are within 5 degrees, that angle is subtracted when the front
        // node is below its hit, or added when the rear node is.
        if (Mathf.Approximately(verticalAngle, 0))
        {
            //拿两个车之间的实际距离做一个修正
            Vector3 curDirection = wheelRear.mTransform.position - wheelFront.mTransform.position;
            float angle = Vector3.Angle(new Vector3(0, diff.y, diff.z), new Vector3(0, curDirection.y, curDirection.z));
            if (angle > 5)
            {
                return verticalAngle;
            }

            if (wheelFront.mTransform.position.y < wheelFront.mCurRaycastPick.point.y)
                verticalAngle -= angle;
            else if (wheelRear.mTransform.position.y < wheelRear.mCurRaycastPick.point.y)
                verticalAngle += angle;
        }

        return verticalAngle;
    }
    public virtual float GetHorizontalAngle()
    {
        CarRaycastPick wheelLeft = GetWheelPick((int)EWHEEL_POS.LEFT);
        CarRaycastPick wheelRight = GetWheelPick((int)EWHEEL_POS.RIGHT);
        Vector3 normalLeft = wheelLeft.mCurRaycastPick.normal;
        Vector3 normalRight = wheelRight.mCurRaycastPick.normal;
        Vector3 normal = normalLeft + normalRight;

        // Roll uses the same method across the left and right hits; GetTargetRotation does not
        // call this.
        Vector3 diff = wheelRight.mCurRaycastPick.point - wheelLeft.mCurRaycastPick.point;

        float horizontalAngle = Vector3.Angle(diff, new Vector3(diff.x, 0, diff.z));
        if (wheelRight.mCurRaycastPick.point.y < wheelLeft.mCurRaycastPick.point.y)
            horizontalAngle = -horizontalAngle;

        return horizontalAngle;
    }

    public virtual bool BeginPick()
    {
        for (int i = 0; i < WHEEL_LIST.Length; ++i)
        {
            mWheelPicks[i].Pick();
        }

        return true;
    }
    public virtual bool EndPick()
    {
        for (int i = 0; i < WHEEL_LIST.Length; ++i)
        {
            mWheelPicks[i].EndPick();
        }

        return true;
    }

    public virtual CarRaycastPick GetWheelPick(int pos)
    {
        int index = GetIndex(pos);
        return GetWheelPickByIndex(index);
    }
    public virtual CarRaycastPick GetWheelPickByIndex(int index) { return (index >= 0) && (index < WHEEL_LIST.Length) ? mWheelPicks[index] : null; }

    private int GetIndex(int pos)
    {
        for (int i = 0; i < WHEEL_LIST.Length; ++i)
        {
            if ((int)WHEEL_LIST[i] == pos)
                return i;
        }

        // Returns -1 for an unknown position, which GetWheelPickByIndex turns into null.
        return -1;
    }
}
