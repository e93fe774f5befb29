/*
 * Runs one single-player ranked race, from level load to the result screen, as a state machine
 * kept in mMatchState. OnGameLoaded builds the level, host craft, cameras and HUD, then starts
 * mRaceWaitTimer, whose integer user data comes back through OnRaceWaitTimer. That handler steps
 * from PreCreateEffect to WaitCountDown and starts the countdown page, whose callback
 * OnMatchBeginCountDown releases the cars and enters Playing. When the host finishes, MatchFinish
 * ends the race, and a timed step calls MatchResult to score, pay coins and move to Finish, then
 * FinishEnd. OnUpdate gates per-frame managers on the state, and OnAbortMatch tears everything
 * down.
 */
using System;
using UnityEngine;

[Serializable]
public class GCRank : GameCtrl, IPetSkillTrigger, INotifyMatchBeginCountDown, INotifyRaceHander, INotifyRaceWaitTimer
{
	[Serializable]
	public enum EState
	{
		None,
		PreCreateEffect,
		SkipLoading,
		WaitCountDown,
		Playing,
		MatchOver,
		Finish,
		FinishEnd
	}

	[Serializable]
	public enum ETimerType
	{
		PreCreateEffect,
		BeginWait,
		ResultWait,
		MatchTimeOut,
		DeleteEffect,
		WaitForEndRace
	}

	private readonly float RESULT_WAIT_TO_CONTINUE;

	/// <summary>
	/// Drives the staged sequence: OnGameLoaded, timer step 0 and MatchFinish each begin it with a
	/// delay and the user data for the next step.
	/// </summary>
	private RaceWaitTimer mRaceWaitTimer;

	private UipGameCountDown mUipGameCountDown;

	private ResetCraftBehave mResetCraftBehave;

	private LapTips mLapTips;

	/// <summary>
	/// Second timer built with this class as its notify target; OnUpdate ticks it every frame and
	/// OnAbortMatch ends it if it is running.
	/// </summary>
	private RaceWaitTimer mEffectTimer;

	/// <summary>
	/// Billboard handle that timer step 4 destroys.
	/// </summary>
	private uint mFinishEffectId;

	private GCRank.EState mMatchState;

	private WindLineGenerator mWindLineGenerator;

	/// <summary>
	/// The "Rank" object read from the current game control data; OnRestartMatch hands this same
	/// instance to the next match.
	/// </summary>
	private RankGameData mGCData;

	private UipInRace mUipInGame;

	private UipMatchResult mMatchResult;

	private UipRankResult mGameResult;

	/// <summary>
	/// Set only when the host craft got a pet; OnPetSkillTriggered plays its effect.
	/// </summary>
	private PetObject mPetObject;

	public GCRank()
	{
		this.RESULT_WAIT_TO_CONTINUE = 3f;
		this.mMatchState = GCRank.EState.None;
		base.SetMode(EGameCtrlMode.Rank);
	}

	private void SetState(GCRank.EState state)
	{
		this.mMatchState = state;
	}

	private GCRank.EState GetState()
	{
		return this.mMatchState;
	}

	/// <summary>
	/// Lets a touch leave the result screen only once MatchResult has reached FinishEnd; in any
	/// other state it does nothing.
	/// </summary>
	private void FinishCheck()
	{
		if (this.GetState() != GCRank.EState.FinishEnd)
		{
			return;
		}
		if (InputManager.Instance().IsAnyTouch())
		{
			Singleton<GameCtrlManager>.Instance().AbortMatch();
		}
	}

	public override void OnGameLoaded()
	{
		this.mRaceWaitTimer = new RaceWaitTimer(this);
		this.mUipGameCountDown = (UipGameCountDown)Singleton<UiManager>.Instance().GetUiPage(typeof(UipGameCountDown));
		this.mUipGameCountDown.SetNotifyMatchBeginCountDown(this);
		this.mLapTips = new LapTips();
		this.mLapTips.PreCreated();
		this.mEffectTimer = new RaceWaitTimer(this);
		PetSkillTrigger.Instance().RegisterNotify(this);
		GameCtrlManager.RankModeData dataRankMode = Singleton<GameCtrlManager>.Instance().GetDataRankMode();
		GameCtrlData curGameCtrlData = Singleton<GameCtrlManager>.Instance().GetCurGameCtrlData();
		// A missing object only logs: the state then stays None and none of the level, players or
		// timers below are created.
		this.mGCData = (RankGameData)curGameCtrlData.GetObject("Rank");
		LevelData levelData = dataRankMode.mLevelData;
		if (this.mGCData == null)
		{
			global::UnityEngine.Debug.LogError("Missing GameData");
		}
		else
		{
			// A non-zero lap count in the rank data wins over the mode's round count; e.g.
			// mTotalLap 0 with mTotalRound 3 gives a 3-lap race.
			int totalLap = (this.mGCData.mTotalLap != 0) ? this.mGCData.mTotalLap : dataRankMode.mTotalRound;
			Singleton<LevelManager>.Instance().LoadSPLevel(levelData.GetLevelID(), true);
			Singleton<SceneDirectorManager>.Instance().CreateLevelDirector(this.mGCData.mCCD);
			Singleton<SceneDirectorManager>.Instance().OnScenceInit();
			Singleton<RaceManager>.Instance().ReadyNewRace(totalLap);
			IndicatorManager.Instance().LoadIndicator(levelData.mSettingName);
			RandomSceneItemManager.Instance().LoadItems(levelData.GetLevelID(), false, true);
			Player player = Singleton<PlayerManager>.Instance().CreateHostPlayer();
			if (player == null)
			{
				global::UnityEngine.Debug.LogError("Can't create host player");
			}
			int selectedCarId = GarageManager.Instance().GetSelectedCarId();
			// The craft comes from the garage's selected car. The character and pet below are
			// attached only when their objects can be created.
			TraceHostPlayerPlayerCraft traceHostPlayerPlayerCraft = TraceHostPlayerPlayerCraft.CreateObj(GarageManager.Instance().GetSelectedCarId(), false);
			traceHostPlayerPlayerCraft.SetCraftSound(true);
			player.SetPlayerCraft(traceHostPlayerPlayerCraft);
			Character curCharacter = CharacterManager.Instance().GetCurCharacter();
			if (curCharacter != null)
			{
				CharacterObject characterObject = CharacterObject.CreateObj((int)curCharacter.GetCharacterID());
				if (characterObject != null)
				{
					traceHostPlayerPlayerCraft.SetCharacter(characterObject);
				}
			}
			if (traceHostPlayerPlayerCraft != null)
			{
				PetObject petObject = PetObject.CreateObj((int)PetManager.Instance().GetCurPetID());
				if (petObject != null)
				{
					traceHostPlayerPlayerCraft.SetPet(petObject);
					this.mPetObject = petObject;
				}
			}
			traceHostPlayerPlayerCraft.CreateShadow("Prefabs/CraftShadow");
			traceHostPlayerPlayerCraft.SetShowDrift(true);
			RealTimeCubeMapManager.Instance().CreateRenderTexObject(traceHostPlayerPlayerCraft, traceHostPlayerPlayerCraft.GetNative());
			CarPhy.CarParam nowCarParam = CarDataManager.Instance().GetNowCarParam(selectedCarId);
			// Without car parameters the setup stops here after logging: there is no start
			// position, camera, HUD setting or timer, so the state stays None.
			if (nowCarParam == null)
			{
				global::UnityEngine.Debug.Log("Missing CarParam");
			}
			else
			{
				traceHostPlayerPlayerCraft.GetCarAi().SetCarParam(nowCarParam);
				TraceHostPlayerController traceHostPlayerController = traceHostPlayerPlayerCraft.GetController() as TraceHostPlayerController;
				if (traceHostPlayerController != null)
				{
					// The controller's mBanlanceSpeedPercent takes the car's MAX_SPEED value as it
					// is.
					traceHostPlayerController.mBanlanceSpeedPercent = (float)nowCarParam.MAX_SPEED;
				}
				StartPoint[] startpointList = Singleton<LevelManager>.Instance().GetCurrentLevel().GetStartpointList();
				UipInRace uipInRace = Singleton<UiManager>.Instance().GetUiPage(typeof(UipInRace)) as UipInRace;
				if (uipInRace)
				{
					Race race = Singleton<RaceManager>.Instance().GetRace();
					Level currentLevel = Singleton<LevelManager>.Instance().GetCurrentLevel();
					if (race != null && currentLevel != null)
					{
						// HUD race length is laps times lap length; e.g. 3 laps of 1200 gives
						// 3600.
						uipInRace.SetRaceLength((float)race.GetTotalLap() * currentLevel.GetRaceLapLength());
					}
					uipInRace.RegisterRacePlayer(player);
				}
				// The host always takes the first start point. Its mPoint is refreshed from
				// GetPoint() before the craft is placed, turned and given a trace for totalLap
				// laps.
				StartPoint startPoint = startpointList[0];
				if (startPoint != null)
				{
					Vector3 point = startPoint.GetPoint();
					startPoint.mPoint = point;
					traceHostPlayerPlayerCraft.SetPosition(startPoint.GetPoint());
					traceHostPlayerPlayerCraft.ResetDirection(startPoint.GetRotation());
					traceHostPlayerPlayerCraft.CalculateTrace(true, startPoint, totalLap);
				}
				// Holds the craft at the start until OnMatchBeginCountDown clears the flag.
				traceHostPlayerPlayerCraft.SetWaitForStart(true);
				CameraManager.Instance().BeginPlayerCamera(traceHostPlayerPlayerCraft.GetCarBodyNode());
				CameraManager.Instance().BeginSmallMapCamera(traceHostPlayerPlayerCraft.GetNative());
				Singleton<ScreenEffectManager>.Instance().AddScreenCamera(Camera.main);
				this.mWindLineGenerator = new WindLineGenerator();
				this.mWindLineGenerator.BeginShow(traceHostPlayerPlayerCraft);
				// Player, rank and race-handler managers are reset for the new race before the lap
				// counters are announced to GameCtrlManager.
				Singleton<PlayerManager>.Instance().ReadyNewRace();
				Singleton<PlayerRankManager>.Instance().ReadyNewRace();
				Singleton<RaceHandlerManager>.Instance().ReadyNewRace(this);
				Singleton<RaceHandlerManager>.Instance().InitAllPlayerRace();
				Singleton<GameCtrlManager>.Instance().OnLapChange();
				Singleton<GameCtrlManager>.Instance().OnTotalLapChange();
				// Enter PreCreateEffect and arm the first step: after 1 second the timer hands
				// user data 0 to OnRaceWaitTimer.
				this.SetState(GCRank.EState.PreCreateEffect);
				this.mRaceWaitTimer.Begin(1f, 0);
				// These HUD and control flags take effect only through ApplySetting below. Screen
				// steering is enabled only when gravity control is off.
				this.mSetting.mCanPause = true;
				this.mSetting.mShowSpeed = true;
				this.mSetting.mShowRank = true;
				this.mSetting.mShowSmallMap = true;
				this.mSetting.mShowEnemyPos = true;
				this.mSetting.mShowMatchTime = true;
				this.mSetting.mShowLap = true;
				this.mSetting.mShowItemColumn = true;
				this.mSetting.mShowN2OPower = true;
				this.mSetting.mEnableReset = true;
				this.mSetting.mEnableScreenCtrl = !GravityManager.Instance().GetGravity();
				this.ApplySetting();
				CarEffectManager.Instance().InitEffects();
				// Page references are cached for MatchOver, MatchResult and OnAbortMatch, which
				// check them before use.
				this.mUipInGame = (Singleton<UiManager>.Instance().GetUiPage("UipInRace") as UipInRace);
				this.mMatchResult = (UipMatchResult)Singleton<UiManager>.Instance().GetUiPage(typeof(UipMatchResult));
				this.mGameResult = (UipRankResult)Singleton<UiManager>.Instance().GetUiPage(typeof(UipRankResult));
				Singleton<PlayerRankManager>.Instance().UpdateUIShow();
				Singleton<RaceSampleManager>.Instance().CalculateRaceSample();
				// Join counters are raised for two task ids at load time, before the race starts.
				TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Match_Join, 13, 1u);
				TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Match_Join, 15, 1u);
				ComboDataCollector.Instance().InitCollector();
			}
		}
	}

	/// <summary>
	/// Shared shutdown used by MatchOver and OnAbortMatch. It stops screen control, map and rank
	/// tracking, car effects, wind lines, race handlers, the race and combo tracking.
	/// </summary>
	public virtual void EndRace()
	{
		ScreenControlManager.Instance().SetActivity(false);
		Singleton<SmallMapManager>.Instance().SetActivity(false);
		Singleton<PlayerRankManager>.Instance().SetActivity(false);
		CarEffectManager.Instance().Clear();
		if (this.mWindLineGenerator != null)
		{
			this.mWindLineGenerator.EndShow();
		}
		Singleton<RaceHandlerManager>.Instance().EndRace();
		Singleton<RaceManager>.Instance().EndRace();
		ComboDataCollector.Instance().EndCombo();
	}

	/// <summary>
	/// Runs only from Playing; any later call, such as a second finish signal, logs and returns
	/// without repeating the teardown. It hides the HUD, ends the race, moves to MatchOver, mutes
	/// the host craft and shows the success banner.
	/// </summary>
	private void MatchOver()
	{
		if (this.GetState() != GCRank.EState.Playing)
		{
			global::UnityEngine.Debug.LogError("Match mot playing!! Cur State: " + this.GetState());
			return;
		}
		if (this.mUipInGame && this.mUipInGame.IsVisible())
		{
			this.mUipInGame.Hide();
		}
		CarEffectManager.Instance().Clear();
		this.EndRace();
		this.SetState(GCRank.EState.MatchOver);
		Player hostPlayer = Singleton<PlayerManager>.Instance().GetHostPlayer();
		if (hostPlayer != null)
		{
			hostPlayer.GetPlayerCraft().SetCraftSound(false);
			this.mMatchResult.Show();
			this.mMatchResult.ShowSuccess();
		}
	}

	/// <summary>
	/// Scores the host, but only in MatchOver. A win means the host finished with rank 3 or better:
	/// rank 2 plays Finish, while rank 4 or an unfinished race plays NotFinish. An unfinished race
	/// reports rank 0 in the result.
	/// </summary>
	private void MatchResult()
	{
		if (this.GetState() != GCRank.EState.MatchOver)
		{
			global::UnityEngine.Debug.Log("EState mot MatchOver!! Cur State: " + this.GetState());
			return;
		}
		bool isWin = false;
		int hostPlayerRank = 0;
		Player hostPlayer = Singleton<PlayerManager>.Instance().GetHostPlayer();
		if (hostPlayer != null && hostPlayer.GetRaceInfo().IsFinish())
		{
			hostPlayerRank = Singleton<PlayerRankManager>.Instance().GetHostPlayerRank();
			if (hostPlayerRank <= 0)
			{
				global::UnityEngine.Debug.LogError("Can't get host player rank!");
			}
			if (hostPlayerRank <= 3)
			{
				isWin = true;
			}
		}
		if (this.mUipInGame)
		{
			if (this.mUipInGame.IsVisible())
			{
				this.mUipInGame.Hide();
			}
			this.mUipInGame.ClearUi();
		}
		if (isWin)
		{
			Singleton<SoundManager>.Instance().PlaySound(ESndGameSound.Finish);
		}
		else
		{
			Singleton<SoundManager>.Instance().PlaySound(ESndGameSound.NotFinish);
		}
		float totalFinishTime = hostPlayer.GetRaceInfo().GetTotalFinishTime();
		int money = hostPlayer.GetMoney();
		int additionMoney = 0;
		// The current score is zero when the time score is zero, otherwise base score plus time
		// score; e.g. 500 + 1200 = 1700.
		int raceTimeScore = PlayerRankerManager.Instance().GetRaceTimeScore(totalFinishTime);
		PlayerRankerManager.Instance().SetCurScore((uint)((raceTimeScore == 0) ? 0 : (hostPlayer.GetBaseScore() + raceTimeScore)));
		PlayerRankerManager.Instance().SetRecorder(hostPlayer.GetRecorder());
		// The coins shown, paid to the wallet and counted for the coin achievement all include
		// this bonus.
		additionMoney = this.CalculateAdditionMoney(money);
		money += additionMoney;
		if (this.mGameResult)
		{
			this.mGameResult.ShowRankResult(PlayerRankerManager.Instance().GetBestScore(), PlayerRankerManager.Instance().GetCurScore(), (uint)money, hostPlayer.GetRaceInfo().GetTotalFinishTime(), (uint)hostPlayerRank, hostPlayer.GetFrgment());
		}
		WalletManager.Instance().MoneyAddition(money);
		// Finish is entered and at once advanced to FinishEnd by calling the step handler directly
		// with 2, which is the state FinishCheck needs.
		this.SetState(GCRank.EState.Finish);
		this.OnRaceWaitTimer(2);
		if (isWin)
		{
			AchievementCollector.Instance().IncAndSyncAchieveData(EAchvDataType.DT_Victor, 1u);
			TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Match_Victor, 13, 1u);
			TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Match_Victor, 15, 1u);
		}
		AchievementCollector.Instance().IncAndSyncAchieveData(EAchvDataType.DT_CoinPick, (uint)money);
	}

	/// <summary>
	/// The bonus is the privilege reward minus the base, plus the base times the character's gold
	/// skill ratio, truncated to int. For example, 100 coins with a reward of 120 and a ratio of
	/// 0.1 give 20 + 10 = 30.
	/// </summary>
	private int CalculateAdditionMoney(int getMoney)
	{
		int addition = PrivilegeManager.Instance().CalculateRaceReward(EAdditionReward.AR_GoldCoin, getMoney) - getMoney;
		addition = (int)((float)addition + (float)getMoney * CharacterManager.Instance().GetCurCharacterSkillRatio(ESkillType.ST_GoldAdd));
		return addition;
	}

	/// <summary>
	/// Called when the host finishes or by timer step 3. It ends the match, schedules step 5 after
	/// 2 seconds and blocks going back; the timer and the back lock are set even when MatchOver
	/// returns early.
	/// </summary>
	private void MatchFinish()
	{
		this.MatchOver();
		this.mRaceWaitTimer.Begin(2f, 5);
		Singleton<GameCtrlManager>.Instance().SetCanBack(false);
	}

	/// <summary>
	/// Releases scene-level resources and unregisters the pet skill notify that OnGameLoaded
	/// registered.
	/// </summary>
	public override void OnGameDestroy()
	{
		RealTimeCubeMapManager.Instance().OnBeforDestoryScene();
		ObjectLoader.UnLoad();
		RandomSceneItemManager.Instance().OnGameDestroy();
		Singleton<RaceSampleManager>.Instance().ClearSampleList();
		GravityManager.Instance().SaveGravity();
		Singleton<EnvironmentEffectManager>.Instance().OnBeforeDestory();
		Singleton<SceneDirectorManager>.Instance().Terminate();
		PetSkillTrigger.Instance().UnRegisterNotify(this);
	}

	/// <summary>
	/// The race and race handlers update in every state except MatchOver. Missiles and the rank UI
	/// update only in Playing, and scene hinders in Playing and every later state.
	/// </summary>
	public override void OnUpdate(float deltaTime)
	{
		if (this.mRaceWaitTimer != null)
		{
			this.mRaceWaitTimer.Update(deltaTime);
		}
		if (this.mEffectTimer != null)
		{
			this.mEffectTimer.Update(deltaTime);
		}
		Singleton<AnimCameraManager>.Instance().Update(deltaTime);
		if (Singleton<PlayerManager>.Instance() != null)
		{
			Singleton<PlayerManager>.Instance().Update(deltaTime);
		}
		CameraManager.Instance().Update(deltaTime);
		if (this.GetState() != GCRank.EState.MatchOver)
		{
			Singleton<RaceManager>.Instance().Update(deltaTime);
			Singleton<RaceHandlerManager>.Instance().Update(deltaTime);
		}
		if (this.mWindLineGenerator != null)
		{
			this.mWindLineGenerator.Update();
		}
		if (this.GetState() == GCRank.EState.Playing)
		{
			Singleton<MissileManager>.Instance().Update(deltaTime);
			Singleton<PlayerRankManager>.Instance().UpdateRankUI();
		}
		if (this.GetState() >= GCRank.EState.Playing)
		{
			Singleton<SceneHinderManager>.Instance().Update(deltaTime);
		}
		ComboDataCollector.Instance().Tick(deltaTime);
	}

	public override void OnLateUpdate(float deltaTime)
	{
		RealTimeCubeMapManager.Instance().LateUpdate(deltaTime);
		Singleton<EnvironmentEffectManager>.Instance().LateUpdate(deltaTime);
		Singleton<SceneDirectorManager>.Instance().LateUpdate(deltaTime);
		IndicatorManager.Instance().Update(deltaTime);
	}

	/// <summary>
	/// Builds fresh game control data holding the same rank object under the "Rank" key that
	/// OnGameLoaded reads, so the restart on the same level keeps the same rank settings.
	/// </summary>
	public override void OnRestartMatch()
	{
		GameCtrlManager.RankModeData dataRankMode = Singleton<GameCtrlManager>.Instance().GetDataRankMode();
		GameCtrlData gameCtrlData = new GameCtrlData();
		gameCtrlData.SetObject("Rank", this.mGCData);
		if (!Singleton<GameCtrlManager>.Instance().BeginNewMatch(dataRankMode.mLevelData, gameCtrlData))
		{
			global::UnityEngine.Debug.LogError("can not restart");
		}
	}

	/// <summary>
	/// Setting the state to None first stops OnUpdate from ticking missiles, the rank UI and scene
	/// hinders. Timers and the countdown are ended only if running, and players and the level are
	/// unloaded last.
	/// </summary>
	public override void OnAbortMatch()
	{
		this.SetState(GCRank.EState.None);
		Singleton<MissileManager>.Instance().Release();
		ObjectLoader.UnLoad();
		IndicatorManager.Instance().OnEndScene();
		Singleton<SceneHinderManager>.Instance().ClearUp();
		RandomSceneItemManager.Instance().OnGameDestroy();
		Singleton<RaceSampleManager>.Instance().ClearSampleList();
		GravityManager.Instance().SaveGravity();
		if (this.mUipInGame)
		{
			if (this.mUipInGame.IsVisible())
			{
				this.mUipInGame.Hide();
			}
			this.mUipInGame.ClearUi();
		}
		if (this.mGameResult && this.mGameResult.IsVisible())
		{
			this.mGameResult.Hide();
		}
		this.EndRace();
		if (this.mRaceWaitTimer != null && this.mRaceWaitTimer.IsBegin())
		{
			this.mRaceWaitTimer.End();
		}
		if (this.mUipGameCountDown && this.mUipGameCountDown.IsBegin())
		{
			this.mUipGameCountDown.EndCountDown();
		}
		if (this.mEffectTimer != null && this.mEffectTimer.IsBegin())
		{
			this.mEffectTimer.End();
		}
		this.mLapTips.Deactivate();
		Singleton<AnimCameraManager>.Instance().OnSceneDestroy();
		CameraManager.Instance().EndPlayerCamera();
		CameraManager.Instance().EndSmallMapCamera();
		Singleton<SmallMapManager>.Instance().SetActivity(false);
		Singleton<PlayerManager>.Instance().DeleteAllPlayer();
		Singleton<LevelManager>.Instance().UnLoadLevel();
	}

	/// <summary>
	/// Only the host's laps update the lap counter. The lap tip is skipped once the host has
	/// finished, so crossing the final line shows none.
	/// </summary>
	public virtual void OnRaceNewLap(Player player)
	{
		if (player == Singleton<PlayerManager>.Instance().GetHostPlayer())
		{
			Singleton<GameCtrlManager>.Instance().OnLapChange();
			if (!player.GetRaceInfo().IsFinish())
			{
				this.mLapTips.Activate((int)player.GetRaceInfo().GetCurLap(), Singleton<RaceManager>.Instance().GetRace().GetTotalLap());
			}
		}
	}

	/// <summary>
	/// Each finisher is added to the rank manager in the order this is called and removed from the
	/// HUD; only the host's finish ends the match.
	/// </summary>
	public virtual void OnRaceFinish(Player player)
	{
		Singleton<PlayerRankManager>.Instance().AddFinishPlayer(player);
		player.GetPlayerCraft().SetFinishMatch(true);
		if (player.IsHost())
		{
			this.MatchFinish();
		}
		if (this.mUipInGame)
		{
			this.mUipInGame.UnregisterRacePlayer(player);
		}
	}

	public virtual void OnRaceShowReverseTip(Player player)
	{
	}

	public virtual void OnRaceHideReverseTip(Player player)
	{
	}

	/// <summary>
	/// Only the host's checkpoint reset starts the reset behaviour, and only when one is set.
	/// </summary>
	public virtual void OnRaceResetCheckpoint(Player player)
	{
		if (player == Singleton<PlayerManager>.Instance().GetHostPlayer() && this.mResetCraftBehave != null)
		{
			this.mResetCraftBehave.Start(player);
		}
	}

	/// <summary>
	/// Countdown callback: it releases every craft from its start hold and clears the init-pos flag
	/// that InitPos set, then begins the race and handlers and enters Playing.
	/// </summary>
	public virtual void OnMatchBeginCountDown()
	{
		Player[] allPlayerArray = Singleton<PlayerManager>.Instance().GetAllPlayerArray();
		for (int i = 0; i < allPlayerArray.Length; i++)
		{
			allPlayerArray[i].GetPlayerCraft().SetWaitForStart(false);
			allPlayerArray[i].GetPlayerCraft().SetInitPos(false);
		}
		if (Singleton<RaceManager>.Instance() != null)
		{
			Singleton<RaceManager>.Instance().BeginRace();
		}
		if (Singleton<RaceHandlerManager>.Instance() != null)
		{
			Singleton<RaceHandlerManager>.Instance().BeginRace();
		}
		this.SetState(GCRank.EState.Playing);
		ComboDataCollector.Instance().StartCombo();
	}

	/// <summary>
	/// Sets the init-pos flag on every craft while the countdown runs; OnMatchBeginCountDown clears
	/// it.
	/// </summary>
	private void InitPos()
	{
		Player[] allPlayerArray = Singleton<PlayerManager>.Instance().GetAllPlayerArray();
		for (int i = 0; i < allPlayerArray.Length; i++)
		{
			allPlayerArray[i].GetPlayerCraft().SetInitPos(true);
		}
	}

	/// <summary>
	/// Step handler keyed by the timer's user data. Step 0 ends loading, shows the black page,
	/// schedules step 1 after 2.5 seconds and enters WaitCountDown. Step 1 shows the HUD, starts
	/// the countdown page, an intro camera and the init-pos hold. Step 2 marks FinishEnd, 3
	/// finishes the match, 4 removes the finish billboard, and 5 finalises all players and shows
	/// the results.
	/// </summary>
	public virtual void OnRaceWaitTimer(int userData)
	{
		switch (userData)
		{
		case 0:
		{
			ObjectLoader.HidePreLoad();
			Singleton<GameCtrlManager>.Instance().EndLoadScene();
			UipBlack uipBlack = (UipBlack)Singleton<UiManager>.Instance().GetUiPage(typeof(UipBlack));
			if (uipBlack)
			{
				uipBlack.Show();
			}
			this.mRaceWaitTimer.Begin(2.5f, 1);
			this.ShowToast();
			Singleton<LevelManager>.Instance().PlayCurLevelMusic();
			Singleton<SceneDirectorManager>.Instance().Start(ESCENE_EFFECT_CONTROL_TYPE.All);
			this.SetState(GCRank.EState.WaitCountDown);
			break;
		}
		case 1:
		{
			if (this.mUipInGame)
			{
				this.mUipInGame.Show();
			}
			Singleton<GameCtrlManager>.Instance().SetCanBack(true);
			if (this.mUipGameCountDown)
			{
				this.mUipGameCountDown.BeginCountDown();
			}
			// The intro camera takes param table 10001, with the host player's id set as TargetId.
			ParamTable paramTable = Singleton<AnimCameraManager>.Instance().GetParamTable(10001);
			paramTable.SetInt("TargetId", Singleton<PlayerManager>.Instance().GetHostPlayer().GetPlayerId());
			Singleton<AnimCameraManager>.Instance().CreateAnimCamera(EAnimCamera_Type.StartARoundCamera, paramTable);
			this.InitPos();
			break;
		}
		case 2:
			this.SetState(GCRank.EState.FinishEnd);
			break;
		case 3:
			this.MatchFinish();
			break;
		case 4:
			Singleton<ScreenBillboardManager>.Instance().DestroyBillboard(this.mFinishEffectId);
			break;
		case 5:
		{
			// Every craft is marked finished and each non-host player is told to finish. BeginHide
			// runs on each pass, so the banner starts hiding even with a single player.
			Player[] allPlayerArray = Singleton<PlayerManager>.Instance().GetAllPlayerArray();
			for (int i = 0; i < allPlayerArray.Length; i++)
			{
				Player player = allPlayerArray[i];
				player.GetPlayerCraft().SetFinishMatch(true);
				if (!player.IsHost())
				{
					player.StartFinish();
				}
				if (this.mMatchResult)
				{
					this.mMatchResult.BeginHide();
				}
			}
			// MatchResult relies on the MatchOver state that MatchOver set before this step was
			// scheduled.
			this.MatchResult();
			Singleton<SceneDirectorManager>.Instance().Stop(ESCENE_EFFECT_CONTROL_TYPE.All);
			break;
		}
		}
	}

	private void ShowToast()
	{
		SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1059));
	}

	/// <summary>
	/// Countdown-page callbacks: the finish countdown ends the match and its progress step scores
	/// it, both guarded by the state checks in MatchOver and MatchResult.
	/// </summary>
	public virtual void OnFinishCountDown()
	{
		this.MatchOver();
	}

	public virtual void OnFinishCountDownProcess()
	{
		this.MatchResult();
	}

	public virtual void OnPetSkillTriggered(ESkillType skillType)
	{
		if (this.mPetObject != null)
		{
			this.mPetObject.PlaySkillEffect();
		}
	}
}
