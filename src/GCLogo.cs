/*
 * Controller for the logo screen. Its constructor marks it NotPlaying, and once GameCtrlManager
 * reports its scene loaded it resets the global game mode to None and shows the UipLogoFendaVex
 * page. Its per-frame and destroy hooks do nothing.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class GCLogo : GameCtrl
{
	[Serializable]
	public enum EState
	{
		None,
		LogoFendaVex,
		LogoValteLin,
		End,
		Max
	}

	private EState mState;

	private float[] mStateLiftTime;

	private float mCurProcess;

	private UipLogoFendaVex mUipLogoFendaVex;

	public GCLogo()
	{
		SetMode(EGameCtrlMode.NotPlaying);
		mState = EState.None;
		// One slot per state before Max (None, LogoFendaVex, LogoValteLin, End), so the array length
		// must follow the enum.
		mStateLiftTime = new float[4];
		mCurProcess = 0f;
		mUipLogoFendaVex = null;
	}

	private void SetState(EState state)
	{
		mState = state;
	}

	private EState GetState()
	{
		return mState;
	}

	public override void OnGameLoaded()
	{
		GameModeManager.Instance().ChangeMode(EGameMode.None);
		// The explicit cast throws if GetUiPage returns a page of another type, and a null result
		// fails at the Show call below.
		mUipLogoFendaVex = (UipLogoFendaVex)Singleton<UiManager>.Instance().GetUiPage(typeof(UipLogoFendaVex));
		mUipLogoFendaVex.Show();
	}

	public override void OnGameDestroy()
	{
	}

	public override void OnUpdate(float deltaTime)
	{
	}

	public override void OnLateUpdate(float deltaTime)
	{
	}
}
