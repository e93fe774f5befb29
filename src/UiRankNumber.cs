/*
 * Box whose texture is chosen by rank: ranks 1 to 6 each map to their own texture, and any other
 * value, such as 0 or 7, clears the texture by passing null.
 */
using UnityEngine;

[System.Serializable]
public class UiRankNumber : UiBox
{
	public Texture2D mRank1;
	public Texture2D mRank2;
	public Texture2D mRank3;
	public Texture2D mRank4;
	public Texture2D mRank5;
	public Texture2D mRank6;
	
	private int		mCurRank;
	public UiRankNumber(){}
	
	public virtual void SetCurRank(int rank)
	{
		mCurRank = rank;
		
		switch(mCurRank)
		{
		case 1: SetTexture(mRank1); break;
		case 2: SetTexture(mRank2); break;
		case 3: SetTexture(mRank3); break;
		case 4: SetTexture(mRank4); break;
		case 5: SetTexture(mRank5); break;
		case 6: SetTexture(mRank6); break;
		default: SetTexture(null); break;
		}
	}  
}
