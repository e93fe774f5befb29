using UnityEngine;
using System;

[Serializable]
public class UipDaySignIn : UiPageValteLin
{
	public UiBox mBlackBg;
	public UiBox mBg;
	public UiBox mTitleBg;
	public UiBox[]	mDayBg;
	public UiBox[]	mDayTitle;
	public UiLabel[]	mAwradGoldNum;
	public UiLabel[]	mAwradItemNum;
	public UiBox	mHeightLineBox;
	public int	mHeightLineInterval;
	// Five day slots, as the page's prefab holds them (the streak's reward caps at day 5).
	public UiBox[]	mSigined = new UiBox[5];
	public UiBox[]	mNeedSigin = new UiBox[5];
	public UiBoxButton	mSignIn;
	public UiBoxButton	mSkip;
	private int mSignedPos;

	public UipDaySignIn ()
	{
	}

	/// <summary>
	/// mSkip is not added, so it never receives input or draws through this page.
	/// </summary>
	protected override void CreateChild ()
	{
		AddControl (mBlackBg);
		AddControl (mBg);
		AddControl (mTitleBg);
		AddControl (mDayBg);
		AddControl (mDayTitle);
		AddControl (mAwradGoldNum);
		AddControl (mAwradItemNum);
		AddControl (mHeightLineBox);
		AddControl (mSigined);
		AddControl (mNeedSigin);
		AddControl (mSignIn);
		
	}

	protected override void Init ()
	{
			
	}
	protected override void OnShow ()
	{
		mBlackBg.SetTexture(UiManager.Instance().GetBlackTexture());
		SetupPage();
	}

	public override void OnButtonClick ( UiButton button, int type )
	{
		UipTopBar topBar = (UipTopBar) UiManager.Instance().GetUiPage(typeof(UipTopBar));
		UipHome home = (UipHome) UiManager.Instance().GetUiPage(typeof(UipHome));
		if ( button == mSignIn )
		{
			DoSignIn();
			Hide();
			if ( topBar )
				topBar.Show();
			if ( home )
				home.Show ();
		}
	}

	private void DoSignIn ()
	{
		if ( !SignInManager.Instance().IsTodaySignin() )
		{
			SignInManager.Instance().SetSiginDay();
			int series = SignInManager.Instance().GetSeries();
			// Rewards cap at streak 5; any longer streak pays the day-5 reward.
			series = series >= 5 ? 5:series;
			SignInManager.Instance().Reward(series);
			// Refreshes the page so the newly signed day shows before the page hides.
			SetupPage();
		}
	}

	/// <summary>
	/// Resets every day slot to unsigned, then marks the streak; the highlight is placed at the
	/// slot for the streak, so repeated calls keep it in the same place.
	/// </summary>
	private void SetupPage ()
	{
		int i = 0;
		//hide all signed item;
		for ( i = 0; i < mSigined.Length; i++)
			mSigined[i].Hide();

		for ( i = 0; i < mNeedSigin.Length; i++)
			mNeedSigin[i].Show();

		//show all signed item;
		if ( SignInManager.Instance().IsSeries() )
		{
			int series = SignInManager.Instance().GetSeries();
			int showingSeries = series;
			// Clamps the streak so the current-day slot index stays inside mSigined.
			if ( showingSeries > mSigined.Length-1 )
				showingSeries = mSigined.Length-1;
			if ( SignInManager.Instance().IsTodaySignin() && series > mSigined.Length-1)
				showingSeries = mSigined.Length-1;
			else if ( SignInManager.Instance().IsTodaySignin() ) {
				showingSeries = series - 1;
				}

			for ( i =0; i < showingSeries; i++ )
			{
				if ( i > mNeedSigin.Length-1 )
					break;
				mNeedSigin[i].Hide();
			}

			for ( i =0; i < showingSeries; i++ )
			{
				if ( i > mSigined.Length-1 )
					break;
				mSigined[i].Show();
			}

			CalculateHightLinePos(showingSeries);

			// The current day shows as still needing sign-in until today's sign-in is done.
			if ( !SignInManager.Instance().IsTodaySignin() )
			{
				mSigined[showingSeries].Hide();
				mNeedSigin[showingSeries].Show();
			}
			else
			{
				mSigined[showingSeries].Show();
				mNeedSigin[showingSeries].Hide();
			}
			
			mSignedPos = showingSeries;
			
		}
		else
		{
			CalculateHightLinePos(0);
			mSignedPos = 0;
		}
			
		
	}

	/// <summary>
	/// Moves the box from the previously marked slot to the given one; with interval 100,
	/// going from index 0 to index 2 moves it 200 right.
	/// </summary>
	private void CalculateHightLinePos ( int index )
	{
		int x = (int)mHeightLineBox.GetX();
		x = x + (index - mSignedPos) * mHeightLineInterval;
		mHeightLineBox.SetX(x);
	}

}
