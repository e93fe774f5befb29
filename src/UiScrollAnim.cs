using System;


using UnityEngine;
using System.Xml.Serialization;
/**
 * @brief 滑动控制.
 *
 * @see
 * @warning
 */
[System.Serializable]
public class UiScrollAnim
{
    //是否移动
    private bool mIsScrolling;
    //曲线参数
    private float mCurValue;
    private float mStartValue;
    private float mEndValue;
    private float mProcessValue;
    //经过时间
    private float mUseTime;
	
	/**
    * @brief 构造函数.
    *
    * Do something.
    *
    * @return 
    * @see
    * @warning
    */
    public UiScrollAnim()
    {
        // mUseTime is stored as a rate, 1/finishTime, so progress reaches 1 after finishTime
        // seconds. For example, a finishTime of 0.5 gives a rate of 2 per second.
        mUseTime = 1.0f;
    }
    /**
    * @brief 获取移动状态.
    *
    * Do something.
    *
    * @return bool
    * @see
    * @warning
    */
    public virtual bool IsScrolling()
    {
        return mIsScrolling;
    }
    /**
     * @brief 开始滑动.
     *
     * Do something.
     *
     * @param[in] start
     * @param[in] end
     * @param[in] finishTime [收敛所需的时间]
     * @return 
     * @see EquipSelBox.SetItemListInRow()
     * @warning
     */
    public virtual void StartScroll(float start, float end, float finishTime)
    {
        // A non-positive duration jumps straight to the end value, which avoids dividing by zero.
        if (finishTime <= 0)
        {
            mIsScrolling = false;
            mCurValue = end;
        }
        else
        {
            mIsScrolling = true;

            mStartValue = start;
            mCurValue = start;
            mEndValue = end;
            mUseTime = 1.0f / finishTime;

            mProcessValue = 0;
        }
    }
    /**
     * @brief 获取当前滑动值.
     *
     * Do something.
     *
     * @return 
     * @see
     * @warning
     */
    public virtual float GetCurValue()
    {
        return mCurValue;
    }
    /**
     * @brief 停止滑动.
     *
     * Do something.
     *
     * @return 
     * @see 
     * @warning
     */
    public virtual void StopScroll()
    {
        mIsScrolling = false;
    }
    /**
     * @brief 渲染.
     *
     * Do something.
     *
     * @param[in] deltaTime 时间
     * @return 
     * @see EquipSelBox.Tick()
     * @warning
     */
    public virtual void Tick(float deltaTime)
    {
        if (mIsScrolling)
        {
            // Progress can overshoot 1 on the last tick. The ease function receives that value,
            // and scrolling stops afterward.
            mProcessValue += deltaTime * mUseTime;

            mCurValue = MathExf.EaseOutExpo(mStartValue, mEndValue, mProcessValue);
            if (mProcessValue >= 1.0f)
                mIsScrolling = false;
        }
    }
    
}
