/*
 * Holds per-car motion tuning values. They are all zero until set, and the class only stores them.
 */
using System;
using UnityEngine;

[Serializable]
public class CarPhyTable
{
    public float mAccSpeed;        // 加速度(向前或后方向)
    public float mAngleSpeed;      // 旋转角速度
    public float mMaxSpeed;        // 最大速度
    public float mV0;
    public float mDrag;            // 阻力系数
    public CarPhyTable()
    {
        mAccSpeed = 0;
        mAngleSpeed = 0;
        mMaxSpeed = 0;
        mV0 = 0;
        mDrag = 0;
    }
}
