/*
 * Singleton that owns the current GameCtrl, forwards frame updates to it and swaps controllers
 * across scene loads. A match or a return to the main menu loads in two steps: the first call
 * loads the "Empty" scene and stashes the target level and data, and OnGameSceneLoaded, expected
 * after each load, calls BeginNewMatch again to load the real scene and queue a controller chosen
 * by MainMenuData's mode. The next OnGameSceneLoaded promotes the queued controller and calls its
 * OnGameLoaded. Pausing zeroes Time.timeScale and hands out real-time deltas instead, and per-mode
 * data objects hold the level and lap count set here.
 */
using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class GameCtrlManager : Singleton<GameCtrlManager>
{
	[Serializable]
	public class SpeedModeData
	{
		public LevelData mLevelData;

		public int mTotalRound;

		public DifficultType mDifficult;

		public float mMaxGameTime;

		public SpeedModeData()
		{
			mDifficult = DifficultType.Normal;
		}
	}

	[Serializable]
	public class ItemModeData
	{
		public LevelData mLevelData;

		public int mTotalRound;

		public DifficultType mDifficult;

		public float mMaxGameTime;

		public ItemModeData()
		{
			mDifficult = DifficultType.Normal;
		}
	}

	/// <summary>
	/// BeginNewMatch fills the level and lap count here for both the NormalSpeed and Tutorial
	/// modes.
	/// </summary>
	[Serializable]
	public class NormalSpeedModeData
	{
		public LevelData mLevelData;

		public int mTotalRound;

		public DifficultType mDifficult;

		public int mAiCount;

		public NormalSpeedModeData()
		{
			mDifficult = DifficultType.Normal;
		}
	}

	[Serializable]
	public class GoldModeData
	{
		public LevelData mLevelData;

		public int mTotalRound;

		public DifficultType mDifficult;

		public GoldModeData()
		{
			mDifficult = DifficultType.Normal;
		}
	}

	[Serializable]
	public class RankModeData
	{
		public LevelData mLevelData;

		public int mTotalRound;

		public DifficultType mDifficult;

		public int mAiCount;

		public RankModeData()
		{
			mDifficult = DifficultType.Normal;
		}
	}

	[Serializable]
	public class SurvivalModeData
	{
		public LevelData mLevelData;

		public int mTotalRound;

		public DifficultType mDifficult;

		public SurvivalModeData()
		{
			mDifficult = DifficultType.Normal;
		}
	}

	[Serializable]
	public class EliminateModeData
	{
		public LevelData mLevelData;

		public int mTotalRound;

		public DifficultType mDifficult;

		public EliminateModeData()
		{
			mDifficult = DifficultType.Normal;
		}
	}

	/// <summary>
	/// Choices made in the menus: mSetMode decides which controller BeginNewMatch builds and
	/// defaults to Speed, a mode BeginNewMatch has no branch for.
	/// </summary>
	[Serializable]
	public class MainMenuData
	{
		public string mPageName;

		public Hashtable mPageParam;

		public EGameCtrlMode mSetMode;

		public DifficultType mDifficult;

		public MainMenuData()
		{
			mSetMode = EGameCtrlMode.Speed;
			mDifficult = DifficultType.Normal;
			mPageParam = new Hashtable();
		}

		public virtual bool IsMode(EGameCtrlMode mode)
		{
			return mSetMode == mode;
		}

		public virtual void SetMode(EGameCtrlMode mode)
		{
			mSetMode = mode;
		}

		public virtual void SetDifficult(DifficultType difficult)
		{
			mDifficult = difficult;
		}

		public virtual void SetOpenPage(string name)
		{
			mPageName = name;
		}

		/// <summary>
		/// Stores only the short type name, so typeof(UipInRace) gives "UipInRace", the same form
		/// as the string keys passed to GetUiPage.
		/// </summary>
		public virtual void SetOpenPage(Type type)
		{
			mPageName = type.Name;
		}

		public virtual void ClearOpenPage()
		{
			mPageName = null;
		}

		public virtual string GetOpenPage()
		{
			return mPageName;
		}

		public virtual void ClearOpenPageParam()
		{
			mPageParam.Clear();
		}

		public virtual Hashtable GetOpenPageParam()
		{
			return mPageParam;
		}
	}

	[NonSerialized]
	private const float SPEED_MAX_TIME = 300f;

	[NonSerialized]
	private const int SPEED_ROUND = 3;

	[NonSerialized]
	private const float ITEM_MAX_TIME = 300f;

	[NonSerialized]
	private const int ITEM_ROUND = 3;

	[NonSerialized]
	private const int LAN_SPEED_ROUND = 3;

	[NonSerialized]
	private const int LAN_ITEM_ROUND = 3;

	[NonSerialized]
	public const float PRE_LOAD_SHOW_TIME = 1f;

	[NonSerialized]
	public const string LOADING_PATH = "UipLoadingScene";

	private EGameCtrlMode mCurPlayMode;

	private MainMenuData mMainMenuData;

	private SpeedModeData mSpeedModeData;

	private ItemModeData mItemModeData;

	private NormalSpeedModeData mNormalSpeedModeData;

	private RankModeData mRankModeData;

	private SurvivalModeData mSurvivalModeData;

	private EliminateModeData mEliminateModeData;

	private GoldModeData mGoldModeData;

	private bool mBeginSceneLoad;

	private string mLoadSceneName;

	private AsyncOperation mSceneAsyncData;

	private GameCtrl mGameCtrl;

	private GameCtrlData mGameCtrlData;

	/// <summary>
	/// Controller queued for the next OnGameSceneLoaded, which moves it and mNewGameCtrlData into
	/// mGameCtrl and mGameCtrlData and then nulls both; IsBeginNewGameCtrl reports whether one is
	/// waiting.
	/// </summary>
	private GameCtrl mNewGameCtrl;

	private GameCtrlData mNewGameCtrlData;

	private bool mIsPause;

	/// <summary>
	/// Time.timeScale saved by PauseGame and restored by ResumeGame.
	/// </summary>
	private float mOldTimeScale;

	/// <summary>
	/// Real-time marks for the Update and LateUpdate loops, kept apart so each loop's paused delta
	/// counts from its own last call.
	/// </summary>
	private float mLastRealTime_Update;

	private float mLastRealTime_LateUpdate;

	private bool mCanBack;

	/// <summary>
	/// Pending target of a two-step load; while either is set, BeginNewMatch takes its second
	/// branch and BeginStandaloneMain refuses to start.
	/// </summary>
	private LevelData mTargetLevelData;

	private GameCtrlData mTargetGCD;

	public GameCtrlManager()
	{
		mOldTimeScale = 1f;
		mCurPlayMode = EGameCtrlMode.NotPlaying;
		mMainMenuData = new MainMenuData();
		mSpeedModeData = new SpeedModeData();
		mItemModeData = new ItemModeData();
		mNormalSpeedModeData = new NormalSpeedModeData();
		mRankModeData = new RankModeData();
		mSurvivalModeData = new SurvivalModeData();
		mEliminateModeData = new EliminateModeData();
		mGoldModeData = new GoldModeData();
		mBeginSceneLoad = false;
		mGameCtrl = null;
		mNewGameCtrl = null;
	}

	public virtual bool IsCanBack()
	{
		return mCanBack;
	}

	public virtual void SetCanBack(bool back)
	{
		mCanBack = back;
	}

	public virtual void SetCurMode(EGameCtrlMode mode)
	{
		mCurPlayMode = mode;
	}

	public virtual EGameCtrlMode GetCurMode()
	{
		return mCurPlayMode;
	}

	public virtual GameCtrl GetCurGameCtrl()
	{
		return mGameCtrl;
	}

	public virtual GameCtrl GetNextGameCtrl()
	{
		return mNewGameCtrl;
	}

	public virtual GameCtrlData GetCurGameCtrlData()
	{
		return mGameCtrlData;
	}

	public virtual bool IsBeginNewGameCtrl()
	{
		return !object.ReferenceEquals(mNewGameCtrl, null);
	}

	/// <summary>
	/// The one-argument overload leaves mNewGameCtrlData as it was; OnGameSceneLoaded clears it
	/// after each load.
	/// </summary>
	public virtual void BeginNewGameCtrl(GameCtrl gameCtrl)
	{
		mNewGameCtrl = gameCtrl;
	}

	public virtual void BeginNewGameCtrl(GameCtrl gameCtrl, GameCtrlData data)
	{
		mNewGameCtrl = gameCtrl;
		mNewGameCtrlData = data;
	}

	public virtual MainMenuData GetDataMainMenu()
	{
		return mMainMenuData;
	}

	public virtual ItemModeData GetDataItemMode()
	{
		return mItemModeData;
	}

	public virtual SpeedModeData GetDataSpeedMode()
	{
		return mSpeedModeData;
	}

	public virtual RankModeData GetDataRankMode()
	{
		return mRankModeData;
	}

	public virtual NormalSpeedModeData GetDataNormalSpeedMode()
	{
		return mNormalSpeedModeData;
	}

	public virtual SurvivalModeData GetDataSurvivalMode()
	{
		return mSurvivalModeData;
	}

	public virtual GoldModeData GetDataGoldMode()
	{
		return mGoldModeData;
	}

	public virtual EliminateModeData GetDataEliminateMode()
	{
		return mEliminateModeData;
	}

	/// <summary>
	/// The first call, with no target pending, only starts loading "Empty" and stashes the
	/// arguments, which are not kept if that load cannot start. OnGameSceneLoaded then calls back
	/// here, and this second pass loads the level's scene, fills the matching mode data, queues a
	/// new controller for MainMenuData's mode and clears the stash. Returns false only when a scene
	/// load cannot start.
	/// </summary>
	public virtual bool BeginNewMatch(LevelData levelData, GameCtrlData gcData)
	{
		if (mTargetLevelData == null && mTargetGCD == null)
		{
			if (!BeginLoadScene("Empty"))
			{
				return false;
			}
			mTargetLevelData = levelData;
			mTargetGCD = gcData;
			return true;
		}
		if (!BeginLoadScene(levelData.GetSceneName()))
		{
			return false;
		}
		// Tutorial shares mNormalSpeedModeData with NormalSpeed, and NotPlaying queues
		// GCStandaloneMain with no data. Any other mode, such as Speed, queues nothing here, so
		// the next load ends with no controller unless one was queued elsewhere.
		EGameCtrlMode sMode_ = mMainMenuData.mSetMode;
		if (sMode_ == EGameCtrlMode.NormalSpeed)
		{
			mNormalSpeedModeData.mLevelData = levelData;
			mNormalSpeedModeData.mTotalRound = levelData.GetTotalLap();
			BeginNewGameCtrl(new GCNormalSpeed(), gcData);
		}
		else if (sMode_ == EGameCtrlMode.Survival)
		{
			mSurvivalModeData.mLevelData = levelData;
			mSurvivalModeData.mTotalRound = levelData.GetTotalLap();
			BeginNewGameCtrl(new GCSurvival(), gcData);
		}
		else if (sMode_ == EGameCtrlMode.Eliminate)
		{
			mEliminateModeData.mLevelData = levelData;
			mEliminateModeData.mTotalRound = levelData.GetTotalLap();
			BeginNewGameCtrl(new GCEliminate(), gcData);
		}
		else if (sMode_ == EGameCtrlMode.Tutorial)
		{
			mNormalSpeedModeData.mLevelData = levelData;
			mNormalSpeedModeData.mTotalRound = levelData.GetTotalLap();
			BeginNewGameCtrl(new GCTutorial(), gcData);
		}
		else if (sMode_ == EGameCtrlMode.Rank)
		{
			mRankModeData.mLevelData = levelData;
			mRankModeData.mTotalRound = levelData.GetTotalLap();
			BeginNewGameCtrl(new GCRank(), gcData);
		}
		else if (sMode_ == EGameCtrlMode.Gold)
		{
			mGoldModeData.mLevelData = levelData;
			mGoldModeData.mTotalRound = levelData.GetTotalLap();
			BeginNewGameCtrl(new GCGoldMode(), gcData);
		}
		else if (sMode_ == EGameCtrlMode.NotPlaying)
		{
			BeginNewGameCtrl(new GCStandaloneMain());
		}
		// Clearing the stash makes the next OnGameSceneLoaded promote the queued controller
		// instead of calling back into this method.
		mTargetLevelData = null;
		mTargetGCD = null;
		return true;
	}

	/// <summary>
	/// Restarts on the same controller and scene: it is told to abort first, then to restart.
	/// </summary>
	public virtual bool RestartMatch()
	{
		if (mGameCtrl != null)
		{
			mGameCtrl.OnAbortMatch();
			mGameCtrl.OnRestartMatch();
		}
		return true;
	}

	/// <summary>
	/// Always returns true, whatever BackToMainMenu reports.
	/// </summary>
	public virtual bool AbortMatch()
	{
		if (mGameCtrl != null)
		{
			mGameCtrl.OnAbortMatch();
		}
		BackToMainMenu();
		return true;
	}

	/// <summary>
	/// Aborts the match but stays in the current scene and keeps the controller.
	/// </summary>
	public virtual bool AbortNowMatch()
	{
		if (mGameCtrl != null)
		{
			mGameCtrl.OnAbortMatch();
		}
		return true;
	}

	/// <summary>
	/// Clears scene effects when an EffectManager instance exists, then starts the two-step load
	/// back to the standalone main scene.
	/// </summary>
	public virtual bool BackToMainMenu()
	{
		if ((object)Singleton<EffectManager>.Instance() != null)
		{
			Singleton<EffectManager>.Instance().OnDestroyScene();
		}
		return BeginStandaloneMain();
	}

	/// <summary>
	/// With a target stashed, this load is the first step, so it starts the second load and returns
	/// without touching the current controller.
	/// </summary>
	public virtual void OnGameSceneLoaded()
	{
		if (mTargetGCD != null && mTargetLevelData != null)
		{
			BeginNewMatch(mTargetLevelData, mTargetGCD);
			return;
		}
		mGameCtrl = mNewGameCtrl;
		mGameCtrlData = mNewGameCtrlData;
		mNewGameCtrl = null;
		mNewGameCtrlData = null;
		// SetCurMode runs before OnGameLoaded so the new controller's mode is current while it
		// sets up; the HasLoadedScene check keeps OnGameLoaded from running twice on one instance.
		if (mGameCtrl != null)
		{
			if (!mGameCtrl.HasLoadedScene())
			{
				SetCurMode(mGameCtrl.GetMode());
				mGameCtrl.OnGameLoaded();
				mGameCtrl.SetLoadedScene(true);
			}
		}
		else
		{
			SetCurMode(EGameCtrlMode.NotPlaying);
		}
	}

	/// <summary>
	/// OnGameDestroy is called only for a controller whose OnGameLoaded ran; the controller is
	/// dropped either way and CanBack is reset.
	/// </summary>
	public virtual void OnGameSceneDestroy()
	{
		if ((object)Singleton<EffectManager>.Instance() != null)
		{
			Singleton<EffectManager>.Instance().OnDestroyScene();
		}
		Singleton<MovieCameraManager>.Instance().OnDestroyScene();
		Singleton<PopupTipsManager>.Instance().OnDestroyScene();
		if (mGameCtrl != null)
		{
			if (mGameCtrl.HasLoadedScene())
			{
				mGameCtrl.OnGameDestroy();
			}
			mGameCtrl = null;
		}
		Singleton<GameCtrlManager>.Instance().SetCanBack(back: false);
	}

	/// <summary>
	/// Refreshes the in-race page's lap counter from the host player's race info; does nothing
	/// without the page or a host player.
	/// </summary>
	public virtual void OnLapChange()
	{
		UipInRace uipInRace = Singleton<UiManager>.Instance().GetUiPage("UipInRace") as UipInRace;
		if ((bool)uipInRace)
		{
			Player hostPlayer = Singleton<PlayerManager>.Instance().GetHostPlayer();
			if (hostPlayer != null)
			{
				uipInRace.UpdateLap(hostPlayer.GetRaceInfo().GetCurLap());
			}
		}
	}

	public virtual void OnTotalLapChange()
	{
		UipInRace uipInRace = Singleton<UiManager>.Instance().GetUiPage("UipInRace") as UipInRace;
		if ((bool)uipInRace)
		{
			int totalLap = Singleton<RaceManager>.Instance().GetRace().GetTotalLap();
			uipInRace.UpdateTotalLap(totalLap);
		}
	}

	/// <summary>
	/// Polled while a load is in flight: once the operation is done it clears the load state,
	/// otherwise it shows progress as a whole percent, truncated, so 0.456 becomes 45.
	/// </summary>
	public virtual void OnLoadSceneProcess()
	{
		if (!mBeginSceneLoad || mSceneAsyncData == null)
		{
			return;
		}
		if (mSceneAsyncData.isDone)
		{
			mSceneAsyncData = null;
			mBeginSceneLoad = false;
			return;
		}
		UipLoadingScene uipLoadingScene = Singleton<UiManager>.Instance().GetUiPage("UipLoadingScene") as UipLoadingScene;
		if ((bool)uipLoadingScene)
		{
			uipLoadingScene.SetLoadBarValue((int)(mSceneAsyncData.progress * 100f));
		}
	}

	public virtual void Update(float deltaTime)
	{
		if (mGameCtrl != null)
		{
			mGameCtrl.OnUpdate(deltaTime);
		}
	}

	public virtual void FixedUpdate(float deltaTime)
	{
		if (mGameCtrl != null)
		{
			mGameCtrl.OnFixedUpdate(deltaTime);
		}
	}

	public virtual void LateUpdate(float deltaTime)
	{
		if (mGameCtrl != null)
		{
			mGameCtrl.OnLateUpdate(deltaTime);
		}
	}

	public virtual void CheckPauseMenu()
	{
	}

	public virtual void CheckExitMenu()
	{
	}

	public virtual void CheckResetCraft()
	{
	}

	/// <summary>
	/// Looks the level up so the loading page can show that level's background type; an unknown id
	/// is logged and returns false.
	/// </summary>
	public virtual bool BeginLoadScene(int levelId)
	{
		LevelData data = Singleton<LevelDataManager>.Instance().GetData(levelId);
		if (data == null)
		{
			Debug.LogError("Can't find level id: " + levelId);
			return false;
		}
		return BeginLoadScene(data.GetSceneName(), data);
	}

	public virtual bool BeginLoadScene(string sceneName)
	{
		return BeginLoadScene(sceneName, null);
	}

	/// <summary>
	/// Offline, the loading page must exist or nothing starts and false is returned; online, no
	/// loading page is shown. After the load starts, sound and input are blocked until
	/// EndLoadScene, and HotBloodRacing.OnBeforeSceneDestroy is called.
	/// </summary>
	public virtual bool BeginLoadScene(string sceneName, LevelData levelData)
	{
		if (!Application.CanStreamedLevelBeLoaded(sceneName))
		{
			Debug.LogError("Can't find level name: " + sceneName);
			return false;
		}
		UipLoadingScene uipLoadingScene = null;
		if (!GameModeManager.Instance().IsOnline())
		{
			uipLoadingScene = (Singleton<UiManager>.Instance().GetUiPage("UipLoadingScene") as UipLoadingScene);
			if (!uipLoadingScene)
			{
				return false;
			}
		}
		mSceneAsyncData = Application.LoadLevelAsync(sceneName);
		mBeginSceneLoad = true;
		mLoadSceneName = sceneName;
		if (!GameModeManager.Instance().IsOnline())
		{
			if (levelData != null)
			{
				uipLoadingScene.StartShow(levelData.GetLoadingBgType());
			}
			else
			{
				// Without level data the background type falls back to 0.
				uipLoadingScene.StartShow(0);
			}
		}
		Singleton<SoundManager>.Instance().SetBlock(block: true);
		InputManager.Instance().SetBlock(block: true);
		HotBloodRacing.Instance().OnBeforeSceneDestroy();
		return true;
	}

	public virtual void EndLoadScene()
	{
		InputManager.Instance().SetBlock(block: false);
		Singleton<SoundManager>.Instance().SetBlock(block: false);
		UipLoadingScene uipLoadingScene = Singleton<UiManager>.Instance().GetUiPage("UipLoadingScene") as UipLoadingScene;
		if ((bool)uipLoadingScene && uipLoadingScene.IsVisible())
		{
			uipLoadingScene.Hide();
		}
	}

	/// <summary>
	/// Unblocks sound and fades the page out but leaves input blocked; only EndLoadScene unblocks
	/// input here.
	/// </summary>
	public virtual void EndLoadSceneFade()
	{
		Singleton<SoundManager>.Instance().SetBlock(block: false);
		UipLoadingScene uipLoadingScene = Singleton<UiManager>.Instance().GetUiPage("UipLoadingScene") as UipLoadingScene;
		if ((bool)uipLoadingScene)
		{
			uipLoadingScene.HideFade();
		}
	}

	/// <summary>
	/// While paused, returns the real seconds since the previous call or since PauseGame. For
	/// example, paused at 10.0 and called at 10.25, it returns 0.25 and moves the mark to 10.25.
	/// When not paused it returns 0.
	/// </summary>
	public virtual float BeginPauseUpdate()
	{
		if (!mIsPause)
		{
			return 0f;
		}
		float realtimeSinceStartup = Time.realtimeSinceStartup;
		float result = realtimeSinceStartup - mLastRealTime_Update;
		mLastRealTime_Update = realtimeSinceStartup;
		return result;
	}

	public virtual float BeginPauseLateUpdate()
	{
		if (!mIsPause)
		{
			return 0f;
		}
		float realtimeSinceStartup = Time.realtimeSinceStartup;
		float result = realtimeSinceStartup - mLastRealTime_LateUpdate;
		mLastRealTime_LateUpdate = realtimeSinceStartup;
		return result;
	}

	/// <summary>
	/// The guard keeps a second call from saving the already-zero timeScale as the value ResumeGame
	/// restores.
	/// </summary>
	public virtual void PauseGame()
	{
		if (!mIsPause)
		{
			mIsPause = true;
			mOldTimeScale = Time.timeScale;
			Time.timeScale = 0f;
			mLastRealTime_Update = Time.realtimeSinceStartup;
			mLastRealTime_LateUpdate = Time.realtimeSinceStartup;
			Singleton<SoundManager>.Instance().PauseSound();
			Singleton<SoundManager>.Instance().PauseGuiSound();
			Singleton<PlayerManager>.Instance().PauseGame();
		}
	}

	public virtual void ResumeGame()
	{
		if (mIsPause)
		{
			mIsPause = false;
			Time.timeScale = mOldTimeScale;
			Singleton<SoundManager>.Instance().ResumeSound();
			Singleton<SoundManager>.Instance().ResumeGuiSound();
			Singleton<PlayerManager>.Instance().ResumeGame();
		}
	}

	public virtual bool IsPauseGame()
	{
		return mIsPause;
	}

	/// <summary>
	/// Starts the two-step load with a stashed level whose mLevelSceneName is "StandaloneMain" and
	/// sets the menu mode to NotPlaying, so BeginNewMatch's second pass queues GCStandaloneMain.
	/// Returns false when a two-step load is already pending or the Empty scene cannot load.
	/// </summary>
	public virtual bool BeginStandaloneMain()
	{
		if (mTargetLevelData == null && mTargetGCD == null)
		{
			if (!BeginLoadScene("Empty"))
			{
				return false;
			}
			mTargetLevelData = new LevelData();
			mTargetLevelData.mLevelSceneName = "StandaloneMain";
			mTargetGCD = new GameCtrlData();
			GetDataMainMenu().SetMode(EGameCtrlMode.NotPlaying);
			return true;
		}
		return false;
	}
}
