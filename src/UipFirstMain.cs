using System;

/// <summary>
/// Title page shown first when the main menu loads; a tap on Start opens the home page with the
/// top bar (through the daily sign-in page when today is not signed yet), or on the first run
/// (tutorial not yet done) starts the tutorial race.
/// </summary>
[Serializable]
public class UipFirstMain : UiPage
{
	public UiBox mBg;
	public UiBox mLogo;
	public UiButton mStartBtn;

	protected override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mLogo);
		AddControl(mStartBtn);
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type != 0 || button != mStartBtn)
			return;
		Hide();
		if (PlayerInfoManager.Instance().GetIsFirstInGame() && TutorialMaskManager.Instance().GetCurrStep() == 0 && GCTutorial.Begin())
			return;
		// The day's first way home passes the daily sign-in page, whose own button goes on home.
		if (!SignInManager.Instance().IsTodaySignin())
		{
			Singleton<UiManager>.Instance().GetUiPage(typeof(UipDaySignIn)).Show();
			return;
		}
		UiPage topBar = Singleton<UiManager>.Instance().GetUiPage(typeof(UipTopBar));
		if (topBar)
			topBar.Show();
		UiPage home = Singleton<UiManager>.Instance().GetUiPage(typeof(UipHome));
		if (home)
			home.Show();
	}
}
