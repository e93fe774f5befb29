/*
 * Groups a background, a cup box and a time counter. SetTime forwards the value to the counter,
 * while SetCup and DoButtonAction take no action in this class.
 */
using UnityEngine;

[System.Serializable]
public class UiMyMedal : UiControl
{
	//视图组件
	public UiBox					mBg;
	public UiBox					mCup;
	public UiTimeCount				mTime;
	
	public UiMyMedal()
	{
	}
	public UiMyMedal(UiMyMedal other):base(other)
	{
		mBg = new UiBox(other.mBg);
		mCup = new UiBox(other.mCup);
		mTime = new UiTimeCount(other.mTime);
	}
	public override void CreateChild()
	{
		AddChild(mBg);
		AddChild(mCup);
		AddChild(mTime);
	}
	
	public virtual void SetCup( int cupType )
	{
		
	}
	
	public virtual void SetTime( float time )
	{
		mTime.SetTime(time);
	}
	
	public virtual void DoButtonAction( UiControl button )
	{
		
	}
}
