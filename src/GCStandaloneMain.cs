/*
 * Main menu controller: on load it switches to standalone mode, starts the menu music and either
 * opens a page named in the main menu data or, when none is set, flags mLoadFirst. In the flagged
 * case OnUpdate shows the first main page after a short delay.
 */
using System;

[Serializable]
public class GCStandaloneMain : GameCtrl
{
	private bool mLoadFirst;

	private float mTimePass;

	private readonly float mTotalWait;

	public GCStandaloneMain()
	{
		this.mTotalWait = 0.1f;
		base.SetMode(EGameCtrlMode.NotPlaying);
	}

	public override void OnGameLoaded()
	{
		GameModeManager.Instance().ChangeMode(EGameMode.Standalone);
		Singleton<BgMusicPlayerManager>.Instance().Play(ESndBgMusic.MainMenu);
		GameCtrlManager.MainMenuData dataMainMenu = Singleton<GameCtrlManager>.Instance().GetDataMainMenu();
		// A null or empty request means first entry, so no page or popup is shown here.
		if (string.IsNullOrEmpty(dataMainMenu.GetOpenPage()))
		{
			this.mLoadFirst = true;
		}
		else
		{
			string openPage = dataMainMenu.GetOpenPage();
			UipTopBar uipTopBar = (UipTopBar)Singleton<UiManager>.Instance().GetUiPage(typeof(UipTopBar));
			// The top bar is shown unless it is already visible or the requested page is
			// "UipMouthSignIn". Clearing the request afterwards keeps a later load from reopening
			// it.
			if (uipTopBar && !uipTopBar.IsVisible() && openPage != "UipMouthSignIn")
			{
				uipTopBar.Show();
			}
			Singleton<UiManager>.Instance().GetUiPage(openPage).Show();
			dataMainMenu.ClearOpenPage();
			this.CheckAutoShowUI();
		}
		Singleton<PauseManager>.Instance().Resume();
		Singleton<GameCtrlManager>.Instance().EndLoadScene();
		Singleton<GameCtrlManager>.Instance().SetCanBack(true);
	}

	public override void OnUpdate(float deltaTime)
	{
		if (this.mLoadFirst)
		{
			// Waits until more than mTotalWait (0.1 s) has passed; with 0.04 s frames the page
			// appears on the third frame. If the page is missing, the flag stays set and the
			// lookup retries every frame.
			this.mTimePass += deltaTime;
			if (this.mTimePass <= this.mTotalWait)
			{
			    return;
			}
			UiPage uiPage = Singleton<UiManager>.Instance().GetUiPage(typeof(UipFirstMain));
			if (!uiPage)
			{
				global::UnityEngine.Debug.LogError("can't find main menu page.");
				return;
			}
			FirstManager.Instance().FirstLoadToDo();
			uiPage.Show();
			this.mLoadFirst = false;
		}
	}

	public override void OnGameDestroy()
	{
	}

	public override void OnLateUpdate(float deltaTime)
	{
	}

	/// <summary>
	/// At most one popup opens, with achievements checked before tasks.
	/// </summary>
	public virtual void CheckAutoShowUI()
	{
		if (AchievementManager.Instance().CheckIFPopAchivUI())
		{
			AchievementManager.Instance().PopAchivUI();
		}
		else if (TaskManager.Instance().CheckIFPopTaskUI())
		{
			TaskManager.Instance().PopTaskUI();
		}
	}
}
