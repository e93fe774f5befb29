/*
 * Turns four held-key flags, set from outside, into steering and throttle steps of -1, 0 or 1.
 */
using System;
using UnityEngine;

[Serializable]
public class CarPhyController
{
    public bool mIsUpKeyDown;
    public bool mIsDownKeyDown;
    public bool mIsLeftKeyDown;
    public bool mIsRightKeyDown;

    public CarPhyController()
    {
        mIsUpKeyDown = false;
        mIsDownKeyDown = false;
        mIsLeftKeyDown = false;
        mIsRightKeyDown = false;
    }

    /// <summary>
    /// Left is checked first, so holding both left and right steers -1.
    /// </summary>
    public virtual int GetRotation()
    {
        if( mIsLeftKeyDown ) return -1;
        if( mIsRightKeyDown ) return 1;
        return 0;
    }

    /// <summary>
    /// Down wins over up, so holding both gives -1.
    /// </summary>
    public virtual int GetForward()
    {
        // Rounding down keeps reverse negative, distinct from no key held.
        float backward = -0.5f;
        if( mIsDownKeyDown ) return Mathf.FloorToInt(backward);
        if( mIsUpKeyDown ) return 1;
        return 0;
    }
}
