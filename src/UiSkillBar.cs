/*
 * Bar that shows a skill's current and next values against a maximum. SetMaxValue sizes the
 * background and the control to mMaxWidth, and SetCurValue and SetNextValue stretch their fill
 * boxes in proportion. Each fill keeps its nine-slice border width as a minimum, and a
 * non-positive value or maximum hides the affected part. The maximum should be set before the
 * values, because values set earlier are not rescaled.
 */
using UnityEngine;

[System.Serializable]
public class UiSkillBar : UiControl
{
	//视图组件
	public UiBox			mBg;
	public UiBox			mNextValue;
	public UiBox			mCurValue;
	public UiBox			mSplash;
	public int				mMaxWidth;
	
	
	protected float			mCurVal;	// 当前值
	protected float			mNextVal;	// 升级后的值
	protected float			mMaxVal;	// 最大值
	
	public UiSkillBar()
	{
		mMaxVal = 100;
	}
	
	public UiSkillBar(UiSkillBar other):base(other)
	{
		mMaxVal = 100;
		
		mBg = new UiBox(other.mBg);
		mNextValue = new UiBox(other.mNextValue);
		mCurValue = new UiBox(other.mCurValue);
		mSplash = new UiBox(other.mSplash);
		mMaxWidth = other.mMaxWidth;
	}
	
	public override void CreateChild()
	{
		AddChild(mBg);
		AddChild(mNextValue);
		AddChild(mCurValue);
		AddChild(mSplash);
	}
	
	public virtual int GetMaxWidth()
	{
		return mMaxWidth;
	}
	
	public virtual void SetMaxWidth(int max)
	{
		mMaxWidth = max;
	}
	
	public virtual float GetMaxValue()
	{
		return mMaxVal;
	}
	
	public virtual void SetMaxValue(float max)
	{
		mMaxVal = max;
		
		// The negated comparison also hides the bar when the maximum is NaN.
		if (!(mMaxVal > 0))
		{
			SetVisible(false);
			return;
		}
		
		mBg.SetWidth(mMaxWidth);
		SetWidth(mMaxWidth);
		SetVisible(true);
	}
	
	public virtual float GetCurValue()
	{
		return mCurVal;
	}
	
	public virtual void SetCurValue(float cur)
	{
		mCurVal = cur;
		
		if (mCurVal <= 0 || !(mMaxVal > 0))
		{
			mCurValue.SetVisible(false);
			return;
		}
		
		int a = (mCurValue.mNineSlicing.mLeft + mCurValue.mNineSlicing.mRight);
		// The borders stay fixed and only the middle part scales: with borders of 10, a max width
		// of 200 and a value of 50 out of 100, the width is 10 + 0.5 × 190 = 105.
		mCurValue.SetWidth(a + mCurVal/mMaxVal * (mMaxWidth - a));
		mCurValue.SetVisible(true);
	}
	
	public virtual float GetNextValue()
	{
		return mNextVal;
	}
	
	public virtual void SetNextValue(float next)
	{
		mNextVal = next;
		
		if (mNextVal <= 0 || !(mMaxVal > 0))
		{
			mNextValue.SetVisible(false);
			return;
		}
		
		int a = (mNextValue.mNineSlicing.mLeft + mNextValue.mNineSlicing.mRight);
		mNextValue.SetWidth(a + mNextVal/mMaxVal * (mMaxWidth - a));
		mNextValue.SetVisible(true);
	}
	
	public virtual void VisibleCurValue(bool visible)
	{
		mCurValue.SetVisible(visible);
	}
	
	public virtual void VisibleNextValue(bool visible)
	{
		mNextValue.SetVisible(visible);
	}
	
	public virtual void VisibleMaxValue(bool visible)
	{
		mBg.SetVisible(visible);
	}
}
