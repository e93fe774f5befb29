/*
 * Base for the per-mode controllers that GameCtrlManager drives. It keeps the controller's mode, a
 * flag telling whether its load hook has run, and a GameCtrlSetting, and every lifecycle hook is
 * an empty virtual for subclasses to override. The manager checks HasLoadedScene so that
 * OnGameLoaded runs once per instance and OnGameDestroy runs only after it.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class GameCtrl : IGameCtrl
{
	private EGameCtrlMode mMode;

	private bool mLoadedScene;

	/// <summary>
	/// Protected so a subclass can change flags before calling ApplySetting; every flag starts
	/// true.
	/// </summary>
	protected GameCtrlSetting mSetting;

	public string mOpenPageName;

	public GameCtrl()
	{
		mOpenPageName = string.Empty;
		mMode = EGameCtrlMode.NotPlaying;
		mLoadedScene = false;
		mSetting = new GameCtrlSetting();
	}

	public virtual bool HasLoadedScene()
	{
		return mLoadedScene;
	}

	public virtual void SetLoadedScene(bool loaded)
	{
		mLoadedScene = loaded;
	}

	public virtual EGameCtrlMode GetMode()
	{
		return mMode;
	}

	public virtual void SetMode(EGameCtrlMode gameMode)
	{
		mMode = gameMode;
	}

	/// <summary>
	/// Pushes eight of the setting flags to their managers' SetActivity; mShowEnemyPos,
	/// mShowN2OPower and mEnableReset are not read here.
	/// </summary>
	public virtual void ApplySetting()
	{
		Singleton<PauseManager>.Instance().SetActivity(mSetting.mCanPause);
		Singleton<AcceleratePanelManager>.Instance().SetActivity(mSetting.mShowSpeed);
		Singleton<PlayerRankManager>.Instance().SetActivity(mSetting.mShowRank);
		Singleton<SmallMapManager>.Instance().SetActivity(mSetting.mShowSmallMap);
		Singleton<MatchTimeManager>.Instance().SetActivity(mSetting.mShowMatchTime);
		Singleton<LapManager>.Instance().SetActivity(mSetting.mShowLap);
		Singleton<ItemColumnManager>.Instance().SetActivity(mSetting.mShowItemColumn);
		ScreenControlManager.Instance().SetActivity(mSetting.mEnableScreenCtrl);
	}

	public virtual void OnGameLoaded()
	{
	}

	public virtual void OnGameDestroy()
	{
	}

	public virtual void OnUpdate(float deltaTime)
	{
	}

	public virtual void OnFixedUpdate(float deltaTime)
	{
	}

	public virtual void OnLateUpdate(float deltaTime)
	{
	}

	public virtual void OnRestartMatch()
	{
	}

	public virtual void OnAbortMatch()
	{
	}

	public virtual void OnNotifyGameCtrl(EGameCtrlNotify type, GameCtrlNotifyData data)
	{
	}
}
