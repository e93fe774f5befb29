/*
 * Holds a race's lap count and elapsed time. Update adds each frame's deltaTime to the elapsed
 * time, which starts at 0 and is never reset here.
 */
using System;

/*
	赛事相关数据
*/

[Serializable]
public class Race
{
	private int mTotalLap;
	private float mCurTime;
	
	public Race()
	{
		mTotalLap = 0;
		mCurTime = 0;
	}
	
	public virtual int GetTotalLap()
	{
		return mTotalLap;
	}
	
	public virtual void SetTotalLap(int val)
	{
		mTotalLap = val;
	}
	
	public virtual float GetCurrentTime()
	{
		return mCurTime;
	}
	
	public virtual void Update(float deltaTime)
	{
		mCurTime += deltaTime;
	}
}
