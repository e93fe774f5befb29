/*
 * Shows a speed as a number and turns a pointer box across a two-stage dial. Speeds up to
 * mMaxSpeedLevel1 map linearly from mMinRotateAngle to mMidRotateAngle, speeds up to
 * mMaxSpeedLevel2 map from mMidRotateAngle to mMaxRotateAngle, and anything faster pins the
 * pointer at mMaxRotateAngle.
 */
using UnityEngine;
using System;

[Serializable]
public class UiSpeedoMeter : UiControl 
{
	public UiBox mMeterBg;
	public UiNumber mSpeedNum;
	public UiBox mMeterPointer;
    public int mMaxSpeedLevel1 = 200;
    public int mMaxSpeedLevel2 = 600;
	public float mMinRotateAngle = -90;
	public float mMidRotateAngle;
	public float mMaxRotateAngle = 90;

	public UiSpeedoMeter()
	{
	}

	public UiSpeedoMeter(UiSpeedoMeter other) : base(other)
	{
		mMeterBg = new UiBox(other.mMeterBg);
		mSpeedNum = new UiNumber(other.mSpeedNum);
		mMeterPointer = new UiBox(other.mMeterPointer);
		mMaxSpeedLevel1 = other.mMaxSpeedLevel1;
        mMaxSpeedLevel2 = other.mMaxSpeedLevel2;
		mMinRotateAngle = other.mMinRotateAngle;
		mMidRotateAngle = other.mMidRotateAngle;
		mMaxRotateAngle = other.mMaxRotateAngle;
	}

	public override void CreateChild()
	{
		AddChild(mMeterBg);
		AddChild(mSpeedNum);
		AddChild(mMeterPointer);
	}

	/// <summary>
	/// With the default limits and mMidRotateAngle 0, speed 100 gives -90 + 0.5*90 = -45, speed 400
	/// gives 0 + 200*90/400 = 45, and speed 700 gives 90. The number display shows the speed
	/// truncated to an int.
	/// </summary>
	public virtual void SetSpeed(float speed)
	{
		mSpeedNum.SetCurValue((int)speed);
		float angle = mMinRotateAngle;

		// 优速模式下速度小于200
		if (speed <= mMaxSpeedLevel1)
		{
			// 优速模式第一级所对应的角度范围,由mMinRotateAngle到mMidRotateAngle
			float tmpAngle = mMidRotateAngle - mMinRotateAngle;
			// 计算优速模式第一级下的角度偏移值,比例*角度范围
			angle = angle + (speed / mMaxSpeedLevel1) * tmpAngle;
		}
		// 优速模式下速度大于200,小于600
		else if (speed <= mMaxSpeedLevel2) 
		{
			// 200~600所对应的角度x,在mMidRotateAngle基础上
			// 计算优速模式第二级下的角度偏移值,(speed-200)*x/(600-200)
			angle = mMidRotateAngle;
			// 优速模式第二级所对应的角度范围 600-200 = 400
			float speedRange = mMaxSpeedLevel2 - mMaxSpeedLevel1;
			float tmpAngle = mMaxRotateAngle - mMidRotateAngle;
			angle += ((speed - mMaxSpeedLevel1) * tmpAngle / speedRange);
		} 
		else
		{
			angle = mMaxRotateAngle;
		}
		mMeterPointer.SetPivotRotate(angle);
	}

	/// <summary>
	/// Returns the truncated value stored by SetSpeed, not the exact float.
	/// </summary>
	public virtual float GetSpeed()
	{
		return mSpeedNum.GetCurValue();
	}
}
