/*
 * Counts the shown number from its current value to a target over time. SetTargetNum records the
 * start, sets a duration of the distance divided by mMinMoveNum, capped at one second, and
 * restarts the scale animation; Tick then interpolates. With mMinMoveNum 10, going from 3 to 8
 * takes 0.5s, and any jump of 10 or more takes 1s.
 */
using UnityEngine;
using System;

[Serializable]
public class UiFloatNumber : UiNumber
{
    public float mMinMoveNum = 10;

    public uint mTargetValue = 0;

    private float mTimePass = 0;
    private uint mCurrentValue = 0;
    private float mMoveTotalTime = 1.0f;

    public UiFloatNumber()
        : base()
    {
    }

    public UiFloatNumber(UiNumber other)
        : base(other)
    {
    }

    public UiFloatNumber(UiFloatNumber other)
        : base(other)
    {
    }

    public virtual uint GetTargetValue()
    {
        return mTargetValue;
    }

    public virtual void SetTargetNum(int val)
    {
        // The unsigned subtraction wraps when the target is lower, and the cast to int turns it
        // back into a signed difference: 3 - 8 gives -5, and Abs makes it 5.
        mCurrentValue = (uint)_curValue; 
        mTargetValue = (uint)val;
        mTimePass = 0;
        mMoveTotalTime = Mathf.Clamp(Mathf.Abs(ScreenHelper.GetFloat((int)(mTargetValue - mCurrentValue))) / mMinMoveNum, 0, 1.0f);

        StopScaleAnim();
        PlayScaleAnim();
    }

    public virtual void SetTargetNumWithoutAnim(int val)
    {
        // Sets start, target and shown value equal, so Tick keeps the number still.
        _curValue = val;
        mCurrentValue = (uint)val;
        mTargetValue = (uint)val;
        mTimePass = 0;
    }

    public override void Tick(float deltaTime)
    {
        // Time does not pass while hidden, so the count resumes where it stopped when shown again.
        if (!IsVisible())
        {
            return;
        }        

        mTimePass += deltaTime;
        _curValue = (int)Mathf.Lerp(mCurrentValue, mTargetValue, mTimePass / mMoveTotalTime);
    }
}
