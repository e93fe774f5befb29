/*
 * Acts as the game's single persistent root: a MonoBehaviour singleton that survives scene loads,
 * brings up the managers once and drives their per-frame updates. Awake registers the first
 * instance and destroys any later copy. OnEnable and OnLevelWasLoaded both run Init, which does
 * its manager setup only once, and then OnBeginScene for per-scene setup. Update, FixedUpdate and
 * LateUpdate hand a clamped delta to the managers and switch to pause paths when scaled time
 * stands still. Scene teardown is caught through a helper object created in OnBeginScene, whose
 * destruction triggers OnAfterSceneDestroy.
 */
using System.Text;
using System.Threading;
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class HotBloodRacing : MonoBehaviour
{
	[System.Serializable]
	public enum EPLATFORM_TYPE
	{
		MM,
		TEL,
		TEL_OTHER,
		TEL_TEST,
		Ngsteam,
		SelfTest,
		FeiFan,
		Lanrilio,
		CyveLia,
	}
	
	public bool MainThreadMonitor = false;
	private float mHeartBeatTime = 0;
	
	public EPLATFORM_TYPE mPlatformType = EPLATFORM_TYPE.MM;
	
	/// <summary>
	/// Holds the live singleton; it is set in Awake and cleared only by DeleteInstance or by the
	/// owning instance's OnDestroy.
	/// </summary>
	[System.NonSerialized]
	private static HotBloodRacing mInstance_ = null;
	[System.NonSerialized]
	private const string DUMMY_LISTEN_NAME = "HotBloodRacingDummyListen";
	
	public bool IsDebug = false;
	public bool ShowFPS = true;
	
	/// <summary>
	/// Set only after every manager in Init is set up, so later calls return early; if Init throws
	/// partway, the flag stays false and the next call starts over.
	/// </summary>
	private bool mInited = false;
	
	[System.NonSerialized]
	private const string MAIN_ENTRY_NAME = "MainMenuLoader";
	
	private GameObject mDummyListenObj = null;
	
	private readonly int GC_COLLECTION_INTERVAL = 300;
	private float mTimePass;
	
	/// <summary>
	/// Logs an error but still returns null when no instance exists. Unity's overloaded bool check
	/// also treats a destroyed instance as missing, so use IsLoadInstance first where absence is
	/// possible.
	/// </summary>
	public static HotBloodRacing Instance()
	{
		if (!mInstance_)
		{
			Debug.LogError("HotBloodRacing not be create!!!");

		}
		
		return mInstance_;
	}
	
	/// <summary>
	/// Destroys this component rather than its GameObject, and clears the static at once, so
	/// IsLoadInstance turns false before Unity's deferred destroy completes.
	/// </summary>
	public static void DeleteInstance()
	{
		if (mInstance_ != null) 
		{
			GameObject.Destroy(mInstance_);
			mInstance_ = null;
		}
	} 

	public static bool IsLoadInstance()
	{
		return mInstance_ != null;
	}
	
	/// <summary>
	/// Called from Init before any manager; runInBackground keeps Update running while the app is
	/// unfocused.
	/// </summary>
	public virtual void GameSetting()
	{
		int sleepTimeout = 0;

		DebugLog.Log("========== Begin GameSetting HotBloodRacing Init ==========");
		
		ScreenHelper.InitScreen();

		Application.targetFrameRate = 60;
		Application.runInBackground = true;

		QualitySettingManager.Instance().Detect();
		DebugLog.Log("========== End GameSetting HotBloodRacing Init ==========");

		// Start runs after OnEnable and sets NeverSleep, which replaces this value.
		Screen.sleepTimeout = sleepTimeout;
	}
	
	
	public virtual void Init()
	{
		if (mInited) return;
		
		//use different random seed
		UnityEngine.Random.seed = System.DateTime.Now.Millisecond;
		
		GameSetting();
		
		DebugLog.Log("========== Begin HotBloodRacing Init ==========");
		SystemCaller.Instance().Log("========== Begin HotBloodRacing Init ==========");
		
		//--- init---//
		//Caution: Must be the top of all managers, because other manager may call it
		UiCommunicator.Instance();
		
		CameraManager.CreateMainCamera();

		//更新进入游戏次数和进入游戏时间
		PlayerInfoManager.Instance().UpdateEnterTimeCount();
		
		DebugManager.Instance().Initialize();

		ObjectLoader.Initialize();
		
		PlayerSetting.ReadConfig();

		UnityTexture.InitShader();
		
		IPManager.Instance();
		InputManager.Instance().Initialize();
		Singleton<UiManager>.Instance().Initialize();
		Singleton<ConfigManager>.Instance().Initialize();
		
		ChestManager.Instance().Initialize();
		Singleton<PropManager>.Instance().Initialize();
		
		DebugLog.Log("========== During HotBloodRacing Init ==========");
		SystemCaller.Instance().Log("========== During HotBloodRacing Init ==========");

		//scene object 
		Singleton<SceneObjectManager>.Instance().Initialize();
		Singleton<WeatherManager>.Instance().Initialize();
		SystemCaller.Instance().Log("========== During HotBloodRacing Init ItemManger==========");
		ItemManger.Instance().Initialize();
		SystemCaller.Instance().Log("========== During HotBloodRacing Init 001==========");
		CareerManager.Instance();
		SystemCaller.Instance().Log("========== During HotBloodRacing Init 002==========");
		QuickMatchManager.Instance();
		SystemCaller.Instance().Log("========== During HotBloodRacing Init 003==========");		
		AchievementManager.Instance( ).Initialize();
		SystemCaller.Instance().Log("========== During HotBloodRacing Init 004==========");
		TaskManager.Instance().Initialize();
		SystemCaller.Instance().Log("========== During HotBloodRacing Init 005==========");
		GemCfgManager.Instance().Initialize();
		SystemCaller.Instance().Log("========== During HotBloodRacing Init 006==========");
		CoinCfgManager.Instance().Initialize();
		SystemCaller.Instance().Log("========== During HotBloodRacing Init 007==========");
		PrivilegeManager.Instance().Initialize();
		SystemCaller.Instance().Log("========== During HotBloodRacing Init 008==========");
		CharacterManager.Instance().Initialize();

		SystemCaller.Instance().Log("========== During HotBloodRacing Init 009==========");
		UiFramesCache.Instance().Initialize();
		SystemCaller.Instance().Log("========== During HotBloodRacing Init 010==========");
		UiActionManager.Instance().Initialize();
		ActionManager3D.Instance().Initialize();

		SystemCaller.Instance().Log("========== During HotBloodRacing Init 011==========");
		ShareManager.Instance().Initialize();

		SystemCaller.Instance().Log("========== During HotBloodRacing Init 012==========");
		GiftDispatcher.Instance().Initialize();

		SystemCaller.Instance().Log("========== During HotBloodRacing Init 013==========");
		PetManager.Instance().Initialize();
		
		ActivityManager.Instance().Initialize();
		
		GarageManager.Instance().Initialize();
		MouthSignInManager.Instance().Initialize();
		SystemCaller.Instance().Log("========== During HotBloodRacing Init 014==========");

		FragmentManager.Instance().Initialize();
		
		SystemCaller.Instance().Log("========== During HotBloodRacing Init 015==========");
			
		// A leading slash limits the search to root-level objects; if the entry object or its
		// LoaderBase is absent, Init completes without starting a load.
		GameObject loadComObj = GameObject.Find("/" + MAIN_ENTRY_NAME);
		
		if (loadComObj) 
		{
			LoaderBase lBase = loadComObj.GetComponent<LoaderBase>();
			if (lBase) lBase.Load();
		}
		
		mInited = true;
		
		DebugLog.Log("========== End HotBloodRacing Init ==========");
		SystemCaller.Instance().Log("========== End HotBloodRacing Init ==========");
	}

	/// <summary>
	/// Runs on every enable and level load. The helper object it creates is not kept across loads,
	/// so the next scene change destroys it, and its OnDestroy calls back into OnAfterSceneDestroy.
	/// </summary>
	private void OnBeginScene()
	{
		SystemCaller.Instance().Log("==========Begin OnBeginScene ==========");
		mDummyListenObj = new GameObject(DUMMY_LISTEN_NAME);
		mDummyListenObj.AddComponent<HotBloodRacingDummyListen>();
		ObjectLoader.PreLoadStatic();
		Singleton<UiManager>.Instance().LoadUiPageOnLoadScene();
		Singleton<SoundManager>.Instance().OnChangeSceneListener();
		Singleton<BgMusicPlayerManager>.Instance().OnChangeScene();
		Singleton<EffectManager>.Instance().OnChangeScene();
		CarEffectManager.Instance().Clear();
		Singleton<ScreenEffectManager>.Instance().OnChangeScene();
		Singleton<WeatherManager>.Instance().EnterScene();
		
		Singleton<GameCtrlManager>.Instance().OnGameSceneLoaded();
		Singleton<TagObjectManager>.Instance().Initialize();

		ObjectPreCreator.Clear();
		
		InputManager.Instance().OnChangeScene();
		QualitySettingManager.Instance().UpdateTextureAnisoLevel();

		SystemCaller.Instance().Log("==========End OnBeginScene ==========");
	}
	
	/// <summary>
	/// Releases scene-bound state in sound, tagged objects, scene objects, weather and mirrors; the
	/// helper object's destruction triggers OnAfterSceneDestroy, not this method.
	/// </summary>
	public virtual void OnBeforeSceneDestroy()
	{
		SystemCaller.Instance().Log("==========Begin OnBeforeSceneDestroy ==========");
		Singleton<SoundManager>.Instance().OnBeforeSceneDestroy();
		Singleton<TagObjectManager>.Instance().Terminate();
		Singleton<SceneObjectManager>.Instance().Terminate();
		Singleton<WeatherManager>.Instance().ExitScene();
		Singleton<MirrorManager>.Instance().ClearList();

		SystemCaller.Instance().Log("==========End OnBeforeSceneDestroy ==========");
	}
	
	/// <summary>
	/// Reached through DummyListenDestroyCallback while the old scene's objects are being
	/// destroyed.
	/// </summary>
	public virtual void OnAfterSceneDestroy()
	{
		SystemCaller.Instance().Log("==========Begin OnAfterSceneDestroy ==========");
		Singleton<GameCtrlManager>.Instance().OnGameSceneDestroy();
		Singleton<UiPageAnimationManager>.Instance().OnBeforeSceneDestroy();
		Singleton<UiManager>.Instance().OnDestroyScene();
		TutorialMaskManager.Instance().ClearTutorialMask();
		
		SystemCaller.Instance().Log("==========End OnAfterSceneDestroy ==========");
	}
	
	public virtual void DummyListenDestroyCallback()
	{
		OnAfterSceneDestroy();
	}

	/// <summary>
	/// A later copy disables itself and is destroyed at once together with its GameObject, so it
	/// never runs its enable-time Init; the first copy becomes the singleton and is kept across
	/// loads.
	/// </summary>
	public virtual void Awake()
	{
		SystemCaller.Instance().Log("==========Begin Awake ==========");
		if (IsLoadInstance())
		{
			enabled = false;
			DestroyImmediate(gameObject, true);
		}
		
		else
		{
			mInstance_ = this;
		
				DontDestroyOnLoad(this);
			
			SystemCaller.Instance().Log("==========End Awake ==========");
		}
	}

	/// <summary>
	/// Collects garbage left by the previous scene before per-scene setup; after the first full
	/// run, Init returns at once here.
	/// </summary>
	public virtual void OnLevelWasLoaded( int level  )
	{
		SystemCaller.Instance().Log("==========Begin OnLevelWasLoaded ==========");
		GC.Collect();
		Init();
		PlayerInfoManager.Instance().UpdateTotalTime();
		OnBeginScene();
		TutorialMaskManager.Instance().RenewTutorialMask();
		SystemCaller.Instance().Log("==========End OnLevelWasLoaded ==========");
	}

	/// <summary>
	/// Does the same setup as OnLevelWasLoaded, except that it does not renew the tutorial mask.
	/// </summary>
	public virtual void OnEnable()
	{
		SystemCaller.Instance().Log("==========Begin OnEnable ==========");
		GC.Collect();
		Init();
		PlayerInfoManager.Instance().UpdateTotalTime();
		OnBeginScene();
		SystemCaller.Instance().Log("==========End OnEnable ==========");
	}

	public virtual void Start()
	{
		SystemCaller.Instance().Log("==========Begin Start ==========");
		ScreenHelper.InitScreen();
		ScreenHelper.UpdateRotio();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		SystemCaller.Instance().EnableKeyPad();
		SystemCaller.Instance().Log("==========End Start ==========");
	}

	public virtual void OnDestroy()
	{
		SystemCaller.Instance().Log("==========Begin OnDestroy ==========");
		// Clears the static only when the singleton itself dies, so the duplicate destroyed in
		// Awake leaves the live instance registered.
		if (IsLoadInstance() && Instance() == this) 
		{
			mInstance_ = null;
		}
		
		SystemCaller.Instance().Log("==========End OnDestroy ==========");
	}

	/// <summary>
	/// Ticks the managers in a fixed order each frame; a zero scaled delta, as with Time.timeScale
	/// at 0, diverts to OnPauseUpdate.
	/// </summary>
	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) UiCommunicator.Instance().OnSystemKeyPress("BACK");

		float deltaTime = Time.deltaTime;
		
		if (deltaTime == 0)
		{
			OnPauseUpdate();
			return;
		}
		
		float min = Time.fixedDeltaTime;
		
		// Caps the step at the physics step: with fixedDeltaTime 0.02 and a 0.05 s frame, managers
		// advance by 0.02, so a long frame slows the game instead of making objects jump.
		if (deltaTime > min) deltaTime = min;
		
		//input
		//有的manager 会主动判断信号
		if (InputManager.IsLoadInstance())
		{
			// Input is sampled here and cleared in LateUpdate, so every manager ticked this frame
			// sees the same state.
			InputManager.Instance().GetInputState();
			InputManager.Instance().Update(deltaTime);
		}
		Singleton<NetworkManager>.Instance().Update(deltaTime);
		Singleton<UiPageAnimationManager>.Instance().Update(deltaTime);
		Singleton<UiManager>.Instance().Update(deltaTime);
		Singleton<EffectManager>.Instance().Update(deltaTime);
		Singleton<ScreenEffectManager>.Instance().Update(deltaTime);
		Singleton<GameCtrlManager>.Instance().Update(deltaTime);

		Singleton<PropManager>.Instance().Update(deltaTime);
		SystemCaller.Instance().Update(deltaTime);

		Singleton<ZoneObjectManager>.Instance().Update(deltaTime);
		Singleton<SceneObjectManager>.Instance().Update(deltaTime);
		Singleton<PropBoxManager>.Instance().Update(deltaTime);
		Singleton<TagObjectManager>.Instance().Update(deltaTime);
		
		Singleton<WeatherManager>.Instance().Update(deltaTime);
		
		CarEffectManager.Instance().Update(deltaTime);
		
		PurchaseManager.Instance().Update();
		TaskManager.Instance().Update(deltaTime);
		RaidManager.Instance().Update(deltaTime);
		UiActionManager.Instance().Update(deltaTime);
		ActionManager3D.Instance().Update(deltaTime);
		EventFreezer.Instance().TickFreezeEvent(deltaTime);
		ActivityManager.Instance().Tick(deltaTime);
		PetManager.Instance().Tick(deltaTime);
	}
	
	/// <summary>
	/// While paused, only input, UI, system calls and purchases advance, using the delta
	/// GameCtrlManager supplies; UI actions get the unscaled delta, so they keep moving while game
	/// time is frozen.
	/// </summary>
	private void OnPauseUpdate()
	{
		float deltaTime = Singleton<GameCtrlManager>.Instance().BeginPauseUpdate();
		
		//input
		//有的manager 会主动判断信号
		if (InputManager.IsLoadInstance())
		{
			InputManager.Instance().GetInputState();
			InputManager.Instance().Update(deltaTime);
		}
       
		Singleton<UiManager>.Instance().Update(deltaTime);
		Singleton<UiPageAnimationManager>.Instance().Update(deltaTime);
		SystemCaller.Instance().Update(deltaTime);
		
		PurchaseManager.Instance().Update();

		UiActionManager.Instance().UpdatePause(Time.unscaledDeltaTime);
	}
	
	/// <summary>
	/// Skips the step when the reported delta is zero; otherwise it passes the delta to
	/// GameCtrlManager without the clamp used in Update.
	/// </summary>
	public virtual void FixedUpdate()
	{
		float deltaTime = Time.deltaTime;
		
		if (deltaTime == 0)
		{
			return;
		}
		
		Singleton<GameCtrlManager>.Instance().FixedUpdate(deltaTime);
	}
	
	/// <summary>
	/// Uses the same clamp as Update, then clears input last so state read during this frame does
	/// not carry into the next.
	/// </summary>
	public virtual void LateUpdate()
	{
		float deltaTime = Time.deltaTime;
		if (deltaTime == 0) 
		{
			OnPauseLateUpdate();
			return;
		}

		float min = Time.fixedDeltaTime;
		
		if (deltaTime > min) deltaTime = min;
		
		Singleton<GameCtrlManager>.Instance().LateUpdate(deltaTime);
		
		if (InputManager.IsLoadInstance()) InputManager.Instance().ResetInputState();
	}
	
	/// <summary>
	/// While paused, the camera is refreshed with a zero step, and the host player's craft has its
	/// shadow repositioned if both player and craft exist.
	/// </summary>
	private void OnPauseLateUpdate()
	{
		float deltaTime = Singleton<GameCtrlManager>.Instance().BeginPauseLateUpdate();
		
		if (InputManager.IsLoadInstance()) InputManager.Instance().ResetInputState();
	
		CameraManager.Instance().Update(0);
		
		if (Singleton<PlayerManager>.Instance().GetHostPlayer() != null && ((Player)Singleton<PlayerManager>.Instance().GetHostPlayer()).GetPlayerCraft() != null)
			((Player)Singleton<PlayerManager>.Instance().GetHostPlayer()).GetPlayerCraft().UpdateShadowPos();
	}
	
	//GUI
	public virtual void OnGUI()
	{
	}
	
	public virtual void OnApplicationQuit()
	{
		Singleton<UnityTexFont>.Instance().ApplicationQuit();
	}
	
	/// <summary>
	/// Separate from OnApplicationQuit; when called, it unloads unused assets and closes every
	/// network socket.
	/// </summary>
	public virtual void ClearupOnQuit()
	{
		Resources.UnloadUnusedAssets();
		Singleton<NetworkManager>.Instance().CloseAllSocket();
		DebugLog.Log("Clear all");
	}
		
	/// <summary>
	/// Builds a timestamped multi-line report and logs it as an error; thread details are added
	/// only when the event carries a Thread, while name, status and stack are always written.
	/// </summary>
	public virtual void OnThreadMonitorEvent(object sender, ThreadMonitor.ThreadMonitorEvent args)
{
	StringBuilder sb = new StringBuilder();
	sb.AppendLine(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
	sb.AppendLine("ThreadMonitorEvent");
	sb.AppendLine("Thread Name:" + args.Name);
	sb.AppendLine("Thread Status:" + args.Status.ToString());
	Thread t = args.Thread;
	if(t != null)
	{
		sb.AppendLine("Thread State:" + t.ThreadState);
		sb.AppendLine("Thread IsAlive:" + t.IsAlive);
		sb.AppendLine("Thread IsBackground:" + t.IsBackground);
		sb.AppendLine("Thread IsThreadPoolThread:" + t.IsThreadPoolThread);
		sb.AppendLine("Thread Priority:" + t.Priority);
	}
	
	sb.AppendLine("Thread Stack:"+args.StackTrace);
	Debug.LogError(sb.ToString());
}
}

[System.Serializable]
public class HotBloodRacingDummyListen : MonoBehaviour
{
	/// <summary>
	/// Forwards its own destruction to the singleton, and does nothing once the root instance is
	/// gone.
	/// </summary>
	public virtual void OnDestroy()
	{
		if (HotBloodRacing.IsLoadInstance()) HotBloodRacing.Instance().DummyListenDestroyCallback();
	}
}
