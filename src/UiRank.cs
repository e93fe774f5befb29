/*
 * Leaderboard row. SetRank picks a background texture for first, second, third or any other place
 * and writes the rank number. IsMyRank chooses the colour that the name, mobile and reward setters
 * apply, and because that colour is read when each setter runs, IsMyRank must be called before
 * them.
 */
using UnityEngine;
[System.Serializable]
public class UiRank : UiControl
{
	//视图组件
	public UiBox					mBg;
	public UiBox					mRankBg;
	public UiLabel					mRankLbl;
	public UiLabel					mNameLbl;
	public UiLabel					mMobileLbl;
	public UiLabel					mRewardLbl;
	public Texture2D				mNo1Bg;
	public Texture2D				mNo2Bg;
	public Texture2D				mNo3Bg;
	public Texture2D				mNoOtherBg;
	public Color					mMyColor;
	public Color					mOtherColor;
	private Color					mLabelColor;
	
	public UiRank()
	{
		// This copies mOtherColor as it is at construction, so later changes to that field only
		// reach mLabelColor through IsMyRank(false).
		mLabelColor = mOtherColor;
	}
	
	public UiRank(UiRank other):base(other)
	{
		mBg = new UiBox(other.mBg);
		mRankBg = new UiBox(other.mRankBg);
		mRankLbl = new UiLabel(other.mRankLbl);
		mNameLbl = new UiLabel(other.mNameLbl);
		mMobileLbl = new UiLabel(other.mMobileLbl);
		mRewardLbl = new UiLabel(other.mRewardLbl);
		mNo1Bg = other.mNo1Bg;
		mNo2Bg = other.mNo2Bg;
		mNo3Bg = other.mNo3Bg;
		mNoOtherBg = other.mNoOtherBg;
		mMyColor = other.mMyColor;
		mOtherColor = other.mOtherColor;
	}
	public override void CreateChild()
	{
		AddChild(mBg);
		AddChild(mRankBg);
		AddChild(mRankLbl);
		AddChild(mNameLbl);
		AddChild(mMobileLbl);
		AddChild(mRewardLbl);
	}
	
	public virtual void IsMyRank(bool isMine)
	{
		if(isMine)
			mLabelColor = mMyColor;
		else
			mLabelColor = mOtherColor;
	}
	
	public virtual void SetRank(int rank)
	{
		// Ranks of 1 or lower, including 0 and negative values, take the first-place texture; a
		// rank of 5 falls through to mNoOtherBg.
		if(rank <= 1)
			mRankBg.SetTexture(mNo1Bg);
		else if(rank <= 2)
			mRankBg.SetTexture(mNo2Bg);
		else if(rank <= 3)
			mRankBg.SetTexture(mNo3Bg);
		else
			mRankBg.SetTexture(mNoOtherBg);
		
		mRankLbl.SetText(rank.ToString());
	}
	
	public override void SetName( string name )
	{
		mNameLbl.SetText(name);
		mNameLbl.SetTextColor(mLabelColor);
	}
	
	public virtual void SetMobile( string mobile )
	{
		mMobileLbl.SetText(mobile);
		mMobileLbl.SetTextColor(mLabelColor);
	}
	
	public virtual void SetReward( string reward )
	{
		mRewardLbl.SetText(reward);
		mRewardLbl.SetTextColor(mLabelColor);
	}
}
