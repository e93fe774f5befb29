/*
 * Draws one mRankTexture image, using the current rank as an array index, at its native size in
 * the control's top-left corner during repaint only.
 */
using UnityEngine;

[System.Serializable]
public class UiResultRank : UiControl
{
	public Texture2D[]	mRankTexture;
	private Texture2D	mCurTexture;
	private int			mCurRank;
	
	public UiResultRank()
	{
		mRankTexture = new Texture2D[4];
	}
	
	public virtual void SetCurValue(int val)
	{
		mCurRank = val;
	}

	public virtual int GetCurValue()
	{
		return mCurRank;
	}
	
	protected override void Draw(UiRenderState renderState)
	{
		if (Event.current.type != EventType.Repaint)
			return;
		
		// Ranks outside the array draw nothing; the default array accepts indices 0 to 3.
		if(mCurRank < 0 || mCurRank >= mRankTexture.Length)
		{
			return;
		}
		
		GUI.BeginGroup( GetRect() );
		
		Texture2D tex = mRankTexture[mCurRank];
		if (tex)
			GUI.DrawTexture(new Rect(0, 0, tex.width, tex.height), tex, ScaleMode.StretchToFill,GuiCtrl.HasAlpha(tex));
		
        GUI.EndGroup();
	}
}
