/*
 * Stage entry made of a background, up to three star boxes and a button; SetStar clamps the
 * requested count and shows that many stars starting from index 0.
 */
using UnityEngine;

[System.Serializable]
public class UiRootStage : UiControl
{
	//视图组件
	public UiBox					mBg;
	private readonly int			STAR_MAX;
	public UiBox[]					mStar;
	public UiButton					mStageBtn;
	
	public UiRootStage()
	{
		STAR_MAX = 3;
		mStar = new UiBox[STAR_MAX];
	}
	
	public UiRootStage(UiRootStage other):base(other)
	{
		STAR_MAX = 3;
		mStar = new UiBox[STAR_MAX];
		
		mBg = new UiBox(other.mBg);
		mStageBtn = new UiButton(other.mStageBtn);
		// Copies only as many stars as both arrays hold; a template with two stars leaves slot 2
		// null.
		int minStarCnt = Mathf.Min(mStar.Length, other.mStar.Length);
		for(int i = 0; i < minStarCnt; i ++)
			mStar[i] = new UiBox(other.mStar[i]);
	}
	public override void CreateChild()
	{
		AddChild(mBg);
		AddChild(mStar);
		AddChild(mStageBtn);
	}
	
	public virtual void SetStar( uint starCnt )
	{
		if(starCnt > mStar.Length)
			starCnt = (uint)mStar.Length;
		
		for(int i=0; i<mStar.Length; ++i)
			mStar[i].SetVisible( i < starCnt );
	}
	
	public virtual void DoButtonAction( UiControl button )
	{
		if(button == mStageBtn)
		{
		}
	}
}
