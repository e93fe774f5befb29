/*
 * Button that shows one map entry. Setup stores the map data and fills in the map texture, name,
 * best time, earned stars and lock box. ChangeSelect starts a colour transition toward mColor1
 * when selected and toward mColor2 otherwise. Tick advances that transition, and Draw tints the
 * group and both labels with the current colour while skipping children scrolled off to the left.
 */
using UnityEngine;

[System.Serializable]
public class UiMapBox : UiButton
{
	public UiBox			mBgBox;
	public UiBox			mMapBox;
	public UiBox[]			mStarList;
	public UiBox[]			mGetStartList;
	public UiBox			mLock;
	public UiLabel			mMapName;
	public UiLabel			mBestTime;
	public Color			mColor1;
	public Color			mColor2;
	public float			mChangeTime = 0.5f;
	private Color			mColorPass;
	private Color			mTargetColor;
	private float 			mTimePass = 0;
	private bool			mPlay = false;
	
	private UiMapBoxData	mMapData;
	
		
	public UiMapBox()
	{
		mPressScaleAnim = false;
	}
	
	public UiMapBox( UiMapBox other ) : base( other )
	{
		mBgBox = new UiBox( other.mBgBox );
		mMapBox = new UiBox( other.mMapBox );
		mLock = new UiBox( other.mLock );
		mMapName = new UiLabel( other.mMapName );
		mBestTime = new UiLabel( other.mBestTime );
		mStarList = new UiBox[3];
		mGetStartList = new UiBox[3];
		mColor1 = other.mColor1;
		mColor2 = other.mColor2;
		mChangeTime = other.mChangeTime;
		for(int i=0 ; i<3 ; ++i)
		{
			mStarList[i] = new UiBox(other.mStarList[i]);
			mGetStartList[i] = new UiBox(other.mGetStartList[i]);
		}
	}
	
	public override void CreateChild()
	{
		
		AddChild( mBgBox );
		AddChild( mMapBox );
		AddChild( mLock );
		AddChild( mStarList );
		AddChild( mGetStartList );
		AddChild( mMapName );
		AddChild( mBestTime );
	}
	
	public virtual void Setup(UiMapBoxData mapData)
	{
		if(null == mapData)
			return;
		
		mMapData = mapData;
		UpdateUi();
	}
	
	public virtual void ChangeSelect( bool select )
	{
		mPlay = true;
		mTimePass = 0;
		mTargetColor = (select ? mColor1 : mColor2);
		if(mTargetColor == mColorPass)
			mPlay = false;
	}
	
	public override void Tick( float deltaTime )
	{
		base.Tick(deltaTime);
		
		if(IsVisible() && mPlay)
		{
			mTimePass += deltaTime;
			// Lerps from the moving current colour rather than the starting one: with a 0.5 s
			// change time and 0.25 s elapsed, this frame closes half of the remaining gap.
			mColorPass = Color.Lerp(mColorPass, mTargetColor, mTimePass / mChangeTime);
			if(mTimePass >= mChangeTime)
			{
				mColorPass = mTargetColor;
				mPlay = false;
			}
		}
	}
	
	protected override void Draw( UiRenderState renderState )
	{
		base.Draw(renderState);
		Color mDefaultColor = GUI.color;
		GUI.color = mColorPass;
		GUI.BeginGroup( GetRect() );
		mMapName.SetTextColor(mColorPass);
		mBestTime.SetTextColor(mColorPass);
		for( int i = 0; i < _ChildList.Count; i++ )
        {
            UiControl child = _ChildList[i];
			
			// Skips a child whose right edge lies left of the scroll offset: a box at x 100 with a
			// child at x 10 and width 50 ends at 160, so an offset of 200 skips it.
			if(GetX()+child.GetX()+child.GetWidth() < _ScrollOffset.x)
			{
				continue;
			}
            child.Render( renderState );
        }
		GUI.EndGroup();
		GUI.color = mDefaultColor;
	}
	
	void UpdateUi()
	{
		if(null == mMapData)
			return;
		
		mMapBox.SetTexture(mMapData.mLevelData.GetDefaultMapTexture());
		mMapName.SetText(mMapData.mMapName);
		mBestTime.SetText(TimeHelper.GetMatchTimeString(mMapData.mBestTime));
		int i;
		// All three earned stars are hidden first and then the first mStarCount are shown, so a
		// lower count from new data clears stars shown earlier.
		for(i=0 ; i<3; ++i)
			mGetStartList[i].Hide();
		for(i=0 ; i<mMapData.mStarCount; ++i)
			mGetStartList[i].Show();
		
		mLock.SetVisible(mMapData.mIsLock);
	}
	
	public override void OnProcessResume()
	{
		mMapName.OnProcessResume();
		mBestTime.OnProcessResume();
	}
}
