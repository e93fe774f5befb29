/*
 * A race display pad that shows speed and gold as number controls over background boxes. The
 * values live only in the number controls, so the getters read them back from there.
 */
using UnityEngine;
using System;

[Serializable]
public class UiRaceDataPad : UiControl
{
    public UiBox mPadSpeedBg;
    public UiBox mPadGoldBg;
    public UiNumber mSpeedNum;
    public UiBox mKMBg;
    public UiBox mGoldBg;
    public UiNumber mGoldNum;

    public UiRaceDataPad()
        : base()
    {

    }

    /// <summary>
    /// Builds new copies of all six children, so the copy shares none of them with the source.
    /// </summary>
    public UiRaceDataPad(UiRaceDataPad other)
        : base(other)
    {
        mPadSpeedBg = new UiBox(other.mPadSpeedBg);
        mPadGoldBg = new UiBox(other.mPadGoldBg);
        mSpeedNum = new UiNumber(other.mSpeedNum);
        mKMBg = new UiBox(other.mKMBg);
        mGoldBg = new UiBox(other.mGoldBg);
        mGoldNum = new UiNumber(other.mGoldNum);
    }

    public override void CreateChild()
    {
        AddChild(mPadSpeedBg);
        AddChild(mPadGoldBg);
        AddChild(mSpeedNum);
        AddChild(mKMBg);
        AddChild(mGoldBg);
        AddChild(mGoldNum);
    }
    
    public virtual void SetSpeed(float speed)
    {
        // Speed is truncated toward zero, e.g. 88.7 shows as 88, and GetSpeed then returns 88.
        mSpeedNum.SetCurValue((int) speed);
    }
    
    public virtual float GetSpeed()
    {
        return mSpeedNum.GetCurValue();
    }
    
    public virtual void SetGold(int gold)
    {
        mGoldNum.SetCurValue(gold);
    }
    
    public virtual int GetGold()
    {
        return mGoldNum.GetCurValue();
    }
}
