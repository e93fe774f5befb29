/*
 * Shows one map card. ChangeMapData stores the data and refreshes the map texture, name, best race
 * time, visible stars and lock box, and it starts the lock's fade and scale animations when the
 * map is locked. The career logo is set separately, and OnProcessResume passes the resume notice
 * to the name label only.
 */
using UnityEngine;

[System.Serializable]
public class UiNewMapBox : UiControl
{
	public UiBox				mMapBox;
	public UiBox				mRaceTrackBox;
	public UiBox				mLockBox;
	public UiBox				mFrameBox;
	public UiBox				mTitle;
	public UiLabel				mMapName;
	public UiTimeCount			mRaceTime;
	public UiBox[]				mRaceStar;
	
	public UiBox				mCareerLogo;
	
	private UiMapBoxData		mMapData;
	
	/// <summary>
	/// The default constructor makes three empty star slots, while the copy constructor sizes the
	/// array to match the template.
	/// </summary>
	public UiNewMapBox()
	{
		mRaceStar = new UiBox[3];
	}
	
	public UiNewMapBox	(UiNewMapBox other):base(other)
	{
		mRaceStar = new UiBox[other.mRaceStar.Length];
		for(int i = 0; i<mRaceStar.Length; i++)
			mRaceStar[i] = new UiBox(other.mRaceStar[i]);
		mMapBox = new UiBox(other.mMapBox);
		mRaceTrackBox = new UiBox(other.mRaceTrackBox);
		mLockBox = new UiBox(other.mLockBox);
		mFrameBox = new UiBox(other.mFrameBox);
		mTitle = new UiBox(other.mTitle);
		mMapName = new UiLabel(other.mMapName);
		mRaceTime = new UiTimeCount(other.mRaceTime);
		mCareerLogo = new UiBox(other.mCareerLogo);
	}
	
	public override void CreateChild()
	{
		AddChild(mMapBox);
		AddChild(mRaceTrackBox);
		AddChild(mLockBox);
		AddChild(mFrameBox);
		AddChild(mTitle);
		AddChild(mMapName);
		AddChild(mRaceTime);
		AddChild(mRaceStar);
		AddChild(mCareerLogo);
	}
	
	public virtual void ChangeMapData( UiMapBoxData mapData)
	{
		if(null == mapData)
			return;
		
		mMapData = mapData;
		UpdateUI();
	}
	
	public virtual void ChangeSelect( bool select )
	{
		
	}
	
	public override void Tick( float deltaTime )
	{
		base.Tick(deltaTime);
	}
	
	public virtual void SetCareerLogo( Texture2D logoTex )
	{
		mCareerLogo.SetTexture(logoTex);
	}
	
	protected override void Draw( UiRenderState renderState )
	{
		base.Draw(renderState);
	}
	
	void UpdateUI()
	{
		if(null == mMapData)
			return;
		
		mMapBox.SetTexture(mMapData.GetMapTexture());
		
		mMapName.SetText(mMapData.mMapName);
		mRaceTime.SetTime(mMapData.mBestTime);
		
		for(int i = 0; i<mRaceStar.Length; i++)
		{
			// Star i shows only when i is below the star count: with a count of 2, stars 0 and 1
			// show and star 2 hides.
			mRaceStar[i].SetVisible(i < mMapData.mStarCount);
		}
		mLockBox.SetVisible(mMapData.mIsLock);
		
		//如果地图未解锁，就播放锁的动画
		if(mMapData.mIsLock)
		{
			mLockBox.PlayFadeAnim();
			mLockBox.PlayScaleAnim();
		}		
	}
	
	public override void OnProcessResume()
	{
		mMapName.OnProcessResume();
	}
}
