using System;
using UnityEngine;

/// <summary>
/// Pause dialog opened by PauseManager while game time is stopped: continue, restart the match or
/// leave it for the main menu. Every way out restores game time first.
/// </summary>
[Serializable]
public class UipGamePause : UiDialogValteLin
{
	public UiBox mBg;
	public UiBox mTitle;
	public UiButton mResumeBtn;
	public UiButton mRestartBtn;
	public UiButton mMainMenuBtn;

	protected override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mTitle);
		AddControl(mResumeBtn);
		AddControl(mRestartBtn);
		AddControl(mMainMenuBtn);
	}

	public virtual void ResumeAndHide()
	{
		Hide();
		Time.timeScale = 1f;
		Singleton<PauseManager>.Instance().Resume();
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type != 0)
			return;
		if (button == mResumeBtn)
			ResumeAndHide();
		else if (button == mRestartBtn)
		{
			// Restarting is refused in the tutorial, as on the result page.
			if (GameCtrlManager.Instance().GetCurMode() == EGameCtrlMode.Tutorial)
			{
				SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1109));
				return;
			}
			ResumeAndHide();
			GameCtrlManager.Instance().RestartMatch();
		}
		else if (button == mMainMenuBtn)
		{
			ResumeAndHide();
			GameCtrlManager.Instance().AbortMatch();
		}
	}
}
