/*
 * Runs one single-player circuit race against computer-driven cars, from building the level and
 * players through the countdown, the race, and the result and reward screens. OnGameLoaded sets
 * everything up and starts mRaceWaitTimer. Timer codes delivered to OnRaceWaitTimer then move the
 * match through its stages, and race-handler callbacks such as OnRaceFinish react to players
 * finishing. mMatchState is the shared state that guards each stage, so MatchOver must run before
 * MatchResult. OnUpdate ticks the timers and managers according to that state, and OnAbortMatch
 * tears the match down.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GCNormalSpeed : GameCtrl, IPetSkillTrigger, INotifyMatchBeginCountDown, INotifyRaceHander, INotifyRaceWaitTimer
{
	/// <summary>
	/// Match stages in the order the code moves through them. OnUpdate compares with &gt;= Playing,
	/// so Playing, MatchOver, Finish and FinishEnd must stay last and in this order.
	/// </summary>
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

	/// <summary>
	/// Named timer stages. Their underlying values 0 to 5 line up numerically with the integer
	/// codes that OnRaceWaitTimer branches on, although the code passes plain literals rather than
	/// these members.
	/// </summary>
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
	/// Drives the stage changes: each Begin call here is paired with a userData branch in
	/// OnRaceWaitTimer.
	/// </summary>
	private RaceWaitTimer mRaceWaitTimer;

	private UipGameCountDown mUipGameCountDown;

	private ResetCraftBehave mResetCraftBehave;

	private LapTips mLapTips;

	/// <summary>
	/// Separate timer that OnUpdate ticks and OnAbortMatch ends alongside the main one.
	/// </summary>
	private RaceWaitTimer mEffectTimer;

	/// <summary>
	/// Billboard that the userData 4 branch of OnRaceWaitTimer destroys.
	/// </summary>
	private uint mFinishEffectId;

	/// <summary>
	/// Read and written only through GetState and SetState; every stage method checks it before
	/// acting.
	/// </summary>
	private GCNormalSpeed.EState mMatchState;

	private WindLineGenerator mWindLineGenerator;

	private NormalSpeedGameData mGCData;

	private UipInRace mUipInGame;

	private UipRaceResult mGameResult;

	private UipMatchResult mMatchResult;

	private PetObject mPetObject;

	/// <summary>
	/// Player ids that the opening look-around camera cycles through: the first two computer-driven
	/// players, then the host.
	/// </summary>
	private List<int> mLookList;

	[NonSerialized]
	private const string FIRST_NORMAL_SPEED = "First_Normal_Speed";

	[NonSerialized]
	private const string FIRST_AGAINST_SPEED = "First_Against_Speed";

	/// <summary>
	/// Whether the first-time tips page for each mode still has to be shown; persisted through
	/// PlayerSettingsManager under the keys above.
	/// </summary>
	private bool mFirstNormalSpeed;

	private bool mFirstAgainstSpeed;

	public GCNormalSpeed()
	{
		RESULT_WAIT_TO_CONTINUE = 3f;
		mMatchState = GCNormalSpeed.EState.None;
		mLookList = new List<int>();
		mFirstNormalSpeed = true;
		mFirstAgainstSpeed = true;
		SetMode(EGameCtrlMode.NormalSpeed);
		// Saved flags default to true, so with nothing stored the tips appear on the first race of
		// each mode; these reads replace the true set just above.
		mFirstNormalSpeed = PlayerSettingsManager.Instance().GetBoolean("First_Normal_Speed", true);
		mFirstAgainstSpeed = PlayerSettingsManager.Instance().GetBoolean("First_Against_Speed", true);
	}

	/// <summary>
	/// Clears the flag and writes it back at once, so the normal-speed tips are not shown again in
	/// later sessions.
	/// </summary>
	private void PassFirstNormalSpeed()
	{
		mFirstNormalSpeed = false;
		PlayerSettingsManager.Instance().SetBoolean("First_Normal_Speed", mFirstNormalSpeed);
	}

	private void PassFirstAgainstSpeed()
	{
		mFirstAgainstSpeed = false;
		PlayerSettingsManager.Instance().SetBoolean("First_Against_Speed", mFirstAgainstSpeed);
	}

	private void SetState(GCNormalSpeed.EState state)
	{
		mMatchState = state;
	}

	private GCNormalSpeed.EState GetState()
	{
		return mMatchState;
	}

	/// <summary>
	/// Once the result has reached FinishEnd, any touch on the screen aborts the match through the
	/// manager.
	/// </summary>
	private void FinishCheck()
	{
		if (GetState() == GCNormalSpeed.EState.FinishEnd && 
			InputManager.Instance().IsAnyTouch())
		{
			Singleton<GameCtrlManager>.Instance().AbortMatch();
		}
	}

	/// <summary>
	/// Builds the whole race in dependency order: level and directors, race lap count, host craft,
	/// computer-driven crafts, cameras and managers, then the first timer. Several failures
	/// (missing game data, car parameters or start points) log and return early, which leaves setup
	/// incomplete and no timer started.
	/// </summary>
	public override void OnGameLoaded()
	{
		mRaceWaitTimer = new RaceWaitTimer(this);
		mUipGameCountDown = (UipGameCountDown)Singleton<UiManager>.Instance().GetUiPage(typeof(UipGameCountDown));
		mUipGameCountDown.SetNotifyMatchBeginCountDown(this);
		mLapTips = new LapTips();
		mLapTips.PreCreated();
		mEffectTimer = new RaceWaitTimer(this);
		PetSkillTrigger.Instance().RegisterNotify(this);
		GameCtrlManager.NormalSpeedModeData dataNormalSpeedMode = Singleton<GameCtrlManager>.Instance().GetDataNormalSpeedMode();
		GameCtrlData curGameCtrlData = Singleton<GameCtrlManager>.Instance().GetCurGameCtrlData();
		mGCData = (NormalSpeedGameData)curGameCtrlData.GetObject("NormalSpeed");
		LevelData levelData = dataNormalSpeedMode.mLevelData;
		if (mGCData == null)
		{
			Debug.LogError("Missing GameData");
			return;
		}
		// A stored lap count of 0 means use the mode default, e.g. mTotalLap 0 with mTotalRound 3
		// gives a 3-lap race.
		int totalLap = ((mGCData.mTotalLap == 0) ? dataNormalSpeedMode.mTotalRound : mGCData.mTotalLap);
		int aiCount = mGCData.mAiCount;
		Singleton<LevelManager>.Instance().LoadSPLevel(levelData.GetLevelID(), mGCData.mCCD.mIsForward);
		Singleton<SceneDirectorManager>.Instance().CreateLevelDirector(mGCData.mCCD);
		Singleton<SceneDirectorManager>.Instance().OnScenceInit();
		Singleton<RaceManager>.Instance().ReadyNewRace(totalLap);
		IndicatorManager.Instance().LoadIndicator(levelData.mSettingName);
		RandomSceneItemManager.Instance().LoadItems(levelData.GetLevelID(), false, mGCData.mCCD.mIsForward);
		Player player = Singleton<PlayerManager>.Instance().CreateHostPlayer();
		if (player == null)
		{
			Debug.LogError("Can't create host player");
		}
		int selectedCarId = GarageManager.Instance().GetSelectedCarId();
		int testCarId = TestDriveManager.Instance().GetTestCarId(mGCData.mCCD);
		// The test-drive car replaces the garage selection only in story mode and only when a test
		// car id is non-zero.
		if (testCarId != 0 && mGCData.mIsStoryMode)
		{
			selectedCarId = testCarId;
		}
		TraceHostPlayerPlayerCraft traceHostPlayerPlayerCraft = TraceHostPlayerPlayerCraft.CreateObj(selectedCarId, false);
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
				mPetObject = petObject;
			}
		}
		traceHostPlayerPlayerCraft.CreateShadow("Prefabs/CraftShadow");
		traceHostPlayerPlayerCraft.SetShowDrift(true);
		RealTimeCubeMapManager.Instance().CreateRenderTexObject(traceHostPlayerPlayerCraft, traceHostPlayerPlayerCraft.GetNative());
		// Car parameters are looked up by the id actually driven, so a test-drive car gets its own
		// parameters.
		CarPhy.CarParam nowCarParam = CarDataManager.Instance().GetNowCarParam(selectedCarId);
		if (nowCarParam == null)
		{
			Debug.Log("Missing CarParam");
			return;
		}
		traceHostPlayerPlayerCraft.GetCarAi().SetCarParam(nowCarParam);
		TraceHostPlayerController traceHostPlayerController = traceHostPlayerPlayerCraft.GetController() as TraceHostPlayerController;
		if (traceHostPlayerController != null)
		{
			traceHostPlayerController.mBanlanceSpeedPercent = nowCarParam.MAX_SPEED;
		}
		StartPoint[] startpointList = Singleton<LevelManager>.Instance().GetCurrentLevel().GetStartpointList();
		// Needs at least mAiCount + 1 start points, one per computer-driven car plus the host.
		if (startpointList.Length <= aiCount)
		{
			Debug.LogError("sp List overflow!");
			return;
		}
		Level currentLevel = null;
		UipInRace uipInRace = Singleton<UiManager>.Instance().GetUiPage(typeof(UipInRace)) as UipInRace;
		if ((bool)uipInRace)
		{
			Race race = Singleton<RaceManager>.Instance().GetRace();
			currentLevel = Singleton<LevelManager>.Instance().GetCurrentLevel();
			if (race != null && currentLevel != null)
			{
				uipInRace.SetRaceLength((float)(race.GetTotalLap() * currentLevel.GetRaceLapLength()));
			}
			uipInRace.RegisterRacePlayer(player);
		}
		// The host takes the slot just past the computer-driven cars, which use slots
		// 0..mAiCount-1; the length check above ensures Length > mAiCount, so this slot exists.
		StartPoint startPoint = startpointList[aiCount];
		if (startPoint != null)
		{
			Vector3 point = startPoint.GetPoint();
			// Against matches move the host start from the start point's default position through
			// the level, and the result is written back to the start point before the craft is
			// placed.
			if (EMATCH_TYPE.Against == (EMATCH_TYPE)mGCData.mCCD.mMatchType)
			{
				point = currentLevel.ResetStartPointPos(startPoint.GetDefaultPoint());
			}
			startPoint.mPoint = point;
			traceHostPlayerPlayerCraft.SetPosition(startPoint.GetPoint());
			traceHostPlayerPlayerCraft.ResetDirection(startPoint.GetRotation());
			traceHostPlayerPlayerCraft.CalculateTrace(true, startPoint, totalLap);
		}
		// Crafts stay held at the start until OnMatchBeginCountDown releases them.
		traceHostPlayerPlayerCraft.SetWaitForStart(true);
		// Character ids from the highest down to 1, minus the host's character, so computer-driven
		// cars avoid the host's character while spares remain.
		List<int> spareCharacterIds = new List<int>();
		for (int characterId = CharacterManager.Instance().GetCharacterCount(); characterId >= 1; characterId--)
		{
			spareCharacterIds.Add(characterId);
		}
		if (curCharacter != null)
		{
			spareCharacterIds.Remove((int)curCharacter.GetCharacterID());
		}
		// Computer-driven car i takes spare id i, or the last spare once the list runs out.
		// Example: 4 characters and host 2 give [4,3,1], so cars 0 to 3 get 4, 3, 1 and 1. The
		// loop stops early if no spare ids exist.
		for (int i = 0; i < mGCData.mAiCount && spareCharacterIds.Count > 0; i++)
		{
			int aiCharacterId = ((i < spareCharacterIds.Count) ? spareCharacterIds[i] : spareCharacterIds[spareCharacterIds.Count - 1]);
			AiPlayer aiPlayer = Singleton<PlayerManager>.Instance().CreateAiPlayer();
			// mAiCarList, mAiParam and mAiParam2 are indexed by i, so each needs at least mAiCount
			// entries.
			TraceAIPlayerCraft traceAIPlayerCraft = TraceAIPlayerCraft.CreateObj(mGCData.mAiCarList[i], false);
			traceAIPlayerCraft.SetCraftSound(false);
			aiPlayer.SetPlayerCraft(traceAIPlayerCraft);
			if (mGCData.mAiCharaList == null)
			{
				Debug.LogError("AICharacterList isNull!!??");
			}
			if (i == 0 || 1 == i)
			{
				mLookList.Add(aiPlayer.GetPlayerId());
			}
			Character character = CharacterManager.Instance().GetCharacter(aiCharacterId);
			if (character != null)
			{
				CharacterObject aiCharacterObject = CharacterObject.CreateObj((int)character.GetCharacterID());
				if (aiCharacterObject != null)
				{
					traceAIPlayerCraft.SetCharacter(aiCharacterObject);
				}
			}
			// Computer-driven cars always use the level-1 parameter set for their car id. A
			// missing set ends setup at this point, skipping the cameras, managers and first timer
			// below.
			CarPhy.CarParam carData = CarDataManager.Instance().GetCarData(mGCData.mAiCarList[i], 1);
			if (carData == null)
			{
				Debug.Log("Missing CarParam-" + mGCData.mAiCarList[i] + " " + 1);
				return;
			}
			traceAIPlayerCraft.GetCarAi().SetCarParam(carData);
			TraceAIController traceAIController = traceAIPlayerCraft.GetController() as TraceAIController;
			if (traceAIController != null)
			{
				traceAIController.SetBehindPercent(mGCData.mAiParam2[i]);
				traceAIController.mBanlanceSpeedPercent = mGCData.mAiParam[i];
			}
			startPoint = startpointList[i];
			if (startPoint != null)
			{
				// The default start point's x position becomes the car's lateral offset, which
				// keeps cars from different slots apart.
				traceAIPlayerCraft.GetCarAi().SetAIOffset(startPoint.GetDefaultPoint().x);
				traceAIPlayerCraft.SetPosition(startPoint.GetPoint());
				traceAIPlayerCraft.ResetDirection(startPoint.GetRotation());
				traceAIPlayerCraft.CalculateTrace(false, startPoint, totalLap);
			}
			traceAIPlayerCraft.SetWaitForStart(true);
			if ((bool)uipInRace)
			{
				uipInRace.RegisterRacePlayer(aiPlayer);
			}
		}
		CameraManager.Instance().BeginPlayerCamera(traceHostPlayerPlayerCraft.GetCarBodyNode());
		CameraManager.Instance().BeginSmallMapCamera(traceHostPlayerPlayerCraft.GetNative());
		Singleton<ScreenEffectManager>.Instance().AddScreenCamera(Camera.main);
		mWindLineGenerator = new WindLineGenerator();
		mWindLineGenerator.BeginShow(traceHostPlayerPlayerCraft);
		// The per-race managers are reset only after every player exists, so they include all
		// crafts.
		Singleton<PlayerManager>.Instance().ReadyNewRace();
		Singleton<PlayerRankManager>.Instance().ReadyNewRace();
		Singleton<RaceHandlerManager>.Instance().ReadyNewRace(this);
		Singleton<RaceHandlerManager>.Instance().InitAllPlayerRace();
		Singleton<GameCtrlManager>.Instance().OnLapChange();
		Singleton<GameCtrlManager>.Instance().OnTotalLapChange();
		SetState(GCNormalSpeed.EState.PreCreateEffect);
		// After one second the userData 0 branch of OnRaceWaitTimer ends the loading screen.
		mRaceWaitTimer.Begin(1f, 0);
		mSetting.mCanPause = true;
		mSetting.mShowSpeed = true;
		mSetting.mShowRank = true;
		mSetting.mShowSmallMap = true;
		mSetting.mShowEnemyPos = true;
		mSetting.mShowMatchTime = true;
		mSetting.mShowLap = true;
		mSetting.mShowItemColumn = true;
		mSetting.mShowN2OPower = true;
		mSetting.mEnableReset = true;
		// On-screen steering controls are enabled only when gravity (tilt) steering is off.
		mSetting.mEnableScreenCtrl = !GravityManager.Instance().GetGravity();
		ApplySetting();
		mLookList.Add(Singleton<PlayerManager>.Instance().GetHostPlayer().GetPlayerId());
		CarEffectManager.Instance().InitEffects();
		mGameResult = (UipRaceResult)Singleton<UiManager>.Instance().GetUiPage(typeof(UipRaceResult));
		mUipInGame = Singleton<UiManager>.Instance().GetUiPage("UipInRace") as UipInRace;
		mMatchResult = (UipMatchResult)Singleton<UiManager>.Instance().GetUiPage(typeof(UipMatchResult));
		Singleton<PlayerRankManager>.Instance().UpdateUIShow();
		Singleton<RaceSampleManager>.Instance().CalculateRaceSample();
		TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Match_Join, 9, 1u);
		TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Match_Join, 15, 1u);
		ComboDataCollector.Instance().InitCollector();
	}

	/// <summary>
	/// Stops the race-time systems (screen controls, small map, ranking, car effects, wind lines,
	/// race handlers and combo tracking). Both MatchOver and OnAbortMatch call it.
	/// </summary>
	public virtual void EndRace()
	{
		ScreenControlManager.Instance().SetActivity(false);
		Singleton<SmallMapManager>.Instance().SetActivity(false);
		Singleton<PlayerRankManager>.Instance().SetActivity(false);
		CarEffectManager.Instance().Clear();
		if (mWindLineGenerator != null)
		{
			mWindLineGenerator.EndShow();
		}
		Singleton<RaceHandlerManager>.Instance().EndRace();
		Singleton<RaceManager>.Instance().EndRace();
		ComboDataCollector.Instance().EndCombo();
	}

	/// <summary>
	/// First step of ending a race: valid only while Playing. It shows the pass or fail banner and
	/// moves to MatchOver, which stops OnUpdate from ticking the race managers.
	/// </summary>
	private void MatchOver()
	{
		if (GetState() != GCNormalSpeed.EState.Playing)
		{
			Debug.LogError("Match mot playing!! Cur State: " + GetState());
			return;
		}
		if ((bool)mUipInGame && mUipInGame.IsVisible())
		{
			mUipInGame.Hide();
		}
		Player hostPlayer = Singleton<PlayerManager>.Instance().GetHostPlayer();
		if (hostPlayer != null)
		{
			hostPlayer.GetPlayerCraft().SetCraftSound(false);
			// Success means a top-3 place in normal races, but only first place in Against
			// matches. Example: rank 2 passes a normal race but fails Against.
			bool show = Singleton<PlayerRankManager>.Instance().GetHostPlayerRank() <= 3;
			if (EMATCH_TYPE.Against == (EMATCH_TYPE)mGCData.mCCD.mMatchType)
			{
				show = Singleton<PlayerRankManager>.Instance().GetHostPlayerRank() == 1;
			}
			mMatchResult.Show();
			if (show)
			{
				mMatchResult.ShowSuccess();
			}
			else
			{
				mMatchResult.ShowFailed();
			}
		}
		CarEffectManager.Instance().Clear();
		EndRace();
		SetState(GCNormalSpeed.EState.MatchOver);
	}

	/// <summary>
	/// Second step of ending a race, valid only in MatchOver. It decides win or loss, saves career
	/// or quick-match progress, computes money, shows the result page, credits the wallet, then
	/// updates achievements and task counters.
	/// </summary>
	protected virtual void MatchResult()
	{
		if (GetState() != GCNormalSpeed.EState.MatchOver)
		{
			Debug.LogError("EState mot MatchOver!! Cur State: " + GetState());
			return;
		}
		bool isWin = false;
		int hostPlayerRank = 0;
		Player hostPlayer = Singleton<PlayerManager>.Instance().GetHostPlayer();
		// A host that has not finished keeps rank 0 and counts as a loss.
		if (hostPlayer != null && hostPlayer.GetRaceInfo().IsFinish())
		{
			hostPlayerRank = Singleton<PlayerRankManager>.Instance().GetHostPlayerRank();
			if (hostPlayerRank <= 0)
			{
				Debug.LogError("Can't get host player rank!");
			}
			if (hostPlayerRank <= 3)
			{
				isWin = true;
			}
		}
		if ((bool)mUipInGame)
		{
			if (mUipInGame.IsVisible())
			{
				mUipInGame.Hide();
			}
			mUipInGame.ClearUi();
		}
		if (isWin)
		{
			Singleton<SoundManager>.Instance().PlaySound(ESndGameSound.Finish);
		}
		else
		{
			Singleton<SoundManager>.Instance().PlaySound(ESndGameSound.NotFinish);
		}
		// totalMoney starts as the coins collected during the race and ends as the total credited
		// to the wallet.
		int totalMoney = hostPlayer.GetMoney();
		int rewardMoney = 0;
		// Story mode shows its result only when the result page exists, and unlocks the next map
		// on a win. Quick matches save to QuickMatchManager and show no reward money.
		if (mGCData.mIsStoryMode)
		{
			if ((bool)mGameResult)
			{
				if (EMATCH_TYPE.Against == (EMATCH_TYPE)mGCData.mCCD.mMatchType)
				{
					// Against redefines a win as first place only, overriding the top-3 rule
					// above.
					isWin = hostPlayerRank == 1;
					totalMoney += CalculateAdditionMoney(totalMoney);
					int finalAgainstDistance = mUipInGame.GetFinalAgainstDistance();
					int stars = 0;
					// Stars need first place and then depend on the final lead distance. Example:
					// thresholds [100, 50] give 3 stars at 120, 2 at 70 and 1 at 30. Any other
					// place gives 0 stars.
					if (hostPlayerRank == 1)
					{
						if (finalAgainstDistance >= mGCData.mCCD.mLeadDistance[0])
						{
							stars = 3;
						}
						else if (finalAgainstDistance >= mGCData.mCCD.mLeadDistance[1])
						{
							stars = 2;
						}
						else
						{
							stars = 1;
						}
					}
					CareerManager.Instance().SaveCareer(mGCData.mCCD, hostPlayer.GetRaceInfo().GetTotalFinishTime(), stars);
					if (hostPlayerRank == 1)
					{
						rewardMoney += mGCData.mCCD.mReward[hostPlayerRank - 1];
					}
					// The bonus is computed separately for race coins and for the reward, and each
					// is added to its own amount.
					rewardMoney += CalculateAdditionMoney(rewardMoney);
					mGameResult.ShowAgainstResult((hostPlayerRank != 1) ? false : true, false, hostPlayer.GetRaceInfo().GetTotalFinishTime(), (hostPlayerRank != 1) ? 7 : 1, rewardMoney, totalMoney, CareerManager.Instance().GetBestTime(mGCData.mCCD.mCareerLevel, mGCData.mCCD.mChildId), stars, hostPlayer.GetFrgment());
					totalMoney += rewardMoney;
					if (hostPlayerRank == 1)
					{
						if (CareerManager.Instance().IsFirsitFinish(mGCData.mCCD.mCareerLevel))
						{
						}
						CareerManager.Instance().RemindFinish(mGCData.mCCD.mCareerLevel);
					}
				}
				else
				{
					totalMoney += CalculateAdditionMoney(totalMoney);
					if (hostPlayer.GetRaceInfo().IsFinish())
						CareerManager.Instance().SaveCareer(mGCData.mCCD, hostPlayer.GetRaceInfo().GetTotalFinishTime(), (hostPlayerRank <= 3) ? (3 - hostPlayerRank + 1) : 0);
					if (isWin)
					{
						// Reward table index is rank minus 1, so a win at rank 3 takes mReward[2].
						rewardMoney += mGCData.mCCD.mReward[hostPlayerRank - 1];
					}
					rewardMoney += CalculateAdditionMoney(rewardMoney);
					mGameResult.ShowResult(isWin, false, hostPlayer.GetRaceInfo().GetTotalFinishTime(), hostPlayerRank, rewardMoney, totalMoney, CareerManager.Instance().GetBestTime(mGCData.mCCD.mCareerLevel, mGCData.mCCD.mChildId), hostPlayer.GetFrgment());
					totalMoney += rewardMoney;
				}
			}
			if (isWin)
			{
				CareerManager.Instance().UnlockNextMap(mGCData.mCCD);
			}
		}
		else
		{
			if (hostPlayer.GetRaceInfo().IsFinish())
				QuickMatchManager.Instance().SaveCareer(mGCData.mCCD, hostPlayer.GetRaceInfo().GetTotalFinishTime(), (hostPlayerRank <= 3) ? (3 - hostPlayerRank + 1) : 0);
			totalMoney += CalculateAdditionMoney(totalMoney);
			if ((bool)mGameResult)
			{
				mGameResult.ShowQuickResult(isWin, false, hostPlayer.GetRaceInfo().GetTotalFinishTime(), hostPlayerRank, 0, totalMoney, QuickMatchManager.Instance().GetBestTime(mGCData.mCCD.mCareerLevel, mGCData.mCCD.mChildId), hostPlayer.GetFrgment());
			}
			if (isWin)
			{
				QuickMatchManager.Instance().UnlockNextMap(mGCData.mCCD);
			}
		}
		// The whole sum (coins, reward and both bonuses) is credited at once, and the same total
		// feeds the coin achievement below.
		WalletManager.Instance().MoneyAddition(totalMoney);
		SetState(GCNormalSpeed.EState.Finish);
		// Called directly, not through the timer, so the state moves from Finish straight to
		// FinishEnd.
		OnRaceWaitTimer(2);
		if (isWin)
		{
			AchievementCollector.Instance().IncAndSyncAchieveData(EAchvDataType.DT_Victor, 1u);
			TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Match_Victor, 9, 1u);
			TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Match_Victor, 15, 1u);
			if (EMATCH_TYPE.Against == (EMATCH_TYPE)mGCData.mCCD.mMatchType)
			{
				CareerManager.Instance().UpdateMatchResultSucc(EMATCH_TYPE.Against);
			}
			else
			{
				CareerManager.Instance().UpdateMatchResultSucc(EMATCH_TYPE.NormalSpeed);
			}
		}
		else if (EMATCH_TYPE.Against == (EMATCH_TYPE)mGCData.mCCD.mMatchType)
		{
			CareerManager.Instance().UpdateMatchResultFail(EMATCH_TYPE.Against);
		}
		else
		{
			CareerManager.Instance().UpdateMatchResultFail(EMATCH_TYPE.NormalSpeed);
		}
		AchievementCollector.Instance().IncAndSyncAchieveData(EAchvDataType.DT_CoinPick, (uint)totalMoney);
		TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Currency_Get, 1, (uint)totalMoney);
	}

	/// <summary>
	/// Returns only the extra coins, not the base. Three parts are added: the privilege bonus (its
	/// result minus the base), plus base times the character gold ratio, plus base times the pet
	/// gold ratio, with truncation to int after each ratio step. Example: base 100, privilege 120,
	/// ratios 0.1 and 0.05 give 20 + 10 = 30, then 35.
	/// </summary>
	private int CalculateAdditionMoney(int getMoney)
	{
		int addition = PrivilegeManager.Instance().CalculateRaceReward(EAdditionReward.AR_GoldCoin, getMoney) - getMoney;
		addition = (int)((float)addition + (float)getMoney * CharacterManager.Instance().GetCurCharacterSkillRatio(ESkillType.ST_GoldAdd));
		return (int)((float)addition + (float)getMoney * PetManager.Instance().GetCurPetSkillRatio(ESkillType.ST_GoldAdd));
	}

	/// <summary>
	/// Ends the race, waits 2 seconds before the userData 5 branch, and blocks going back
	/// meanwhile.
	/// </summary>
	private void MatchFinish()
	{
		MatchOver();
		mRaceWaitTimer.Begin(2f, 5);
		Singleton<GameCtrlManager>.Instance().SetCanBack(false);
	}

	/// <summary>
	/// Releases scene-level resources and removes this controller from pet skill notifications,
	/// which OnGameLoaded registered.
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

	public override void OnUpdate(float deltaTime)
	{
		// Both timers are created in OnGameLoaded, so the checks cover updates that arrive before
		// setup has run.
		if (mRaceWaitTimer != null)
		{
			mRaceWaitTimer.Update(deltaTime);
		}
		if (mEffectTimer != null)
		{
			mEffectTimer.Update(deltaTime);
		}
		Singleton<AnimCameraManager>.Instance().Update(deltaTime);
		if (Singleton<PlayerManager>.Instance() != null)
		{
			Singleton<PlayerManager>.Instance().Update(deltaTime);
		}
		CameraManager.Instance().Update(deltaTime);
		// Race and handler managers keep running in every state except MatchOver, since EndRace
		// has already stopped them there.
		if (GetState() != GCNormalSpeed.EState.MatchOver)
		{
			Singleton<RaceManager>.Instance().Update(deltaTime);
			Singleton<RaceHandlerManager>.Instance().Update(deltaTime);
		}
		if (mWindLineGenerator != null)
		{
			mWindLineGenerator.Update();
		}
		// Missiles and the rank display run only while Playing; scene obstacles keep running in
		// all later stages too.
		if (GetState() == GCNormalSpeed.EState.Playing)
		{
			Singleton<MissileManager>.Instance().Update(deltaTime);
			Singleton<PlayerRankManager>.Instance().UpdateRankUI();
		}
		if (GetState() >= GCNormalSpeed.EState.Playing)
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
	/// Restarts with the same game data object, wrapped in a fresh GameCtrlData under the same key
	/// that OnGameLoaded reads.
	/// </summary>
	public override void OnRestartMatch()
	{
		GameCtrlManager.NormalSpeedModeData dataNormalSpeedMode = Singleton<GameCtrlManager>.Instance().GetDataNormalSpeedMode();
		GameCtrlData gameCtrlData = new GameCtrlData();
		gameCtrlData.SetObject("NormalSpeed", mGCData);
		if (!Singleton<GameCtrlManager>.Instance().BeginNewMatch(dataNormalSpeedMode.mLevelData, gameCtrlData))
		{
			Debug.LogError("can not restart");
		}
	}

	/// <summary>
	/// Full teardown: state reset, loaders and item managers cleared, UI hidden, EndRace, any
	/// running timers or countdown stopped, cameras ended, then players deleted and the level
	/// unloaded last.
	/// </summary>
	public override void OnAbortMatch()
	{
		SetState(GCNormalSpeed.EState.None);
		Singleton<MissileManager>.Instance().Release();
		ObjectLoader.UnLoad();
		IndicatorManager.Instance().OnEndScene();
		Singleton<SceneHinderManager>.Instance().ClearUp();
		RandomSceneItemManager.Instance().OnGameDestroy();
		Singleton<RaceSampleManager>.Instance().ClearSampleList();
		GravityManager.Instance().SaveGravity();
		if ((bool)mUipInGame)
		{
			if (mUipInGame.IsVisible())
			{
				mUipInGame.Hide();
			}
			mUipInGame.ClearUi();
		}
		EndRace();
		if ((bool)mGameResult && mGameResult.IsVisible())
		{
			mGameResult.Hide();
		}
		if (mRaceWaitTimer != null && mRaceWaitTimer.IsBegin())
		{
			mRaceWaitTimer.End();
		}
		if ((bool)mUipGameCountDown && mUipGameCountDown.IsBegin())
		{
			mUipGameCountDown.EndCountDown();
		}
		if (mEffectTimer != null && mEffectTimer.IsBegin())
		{
			mEffectTimer.End();
		}
		mLapTips.Deactivate();
		Singleton<AnimCameraManager>.Instance().OnSceneDestroy();
		CameraManager.Instance().EndPlayerCamera();
		CameraManager.Instance().EndSmallMapCamera();
		Singleton<SmallMapManager>.Instance().SetActivity(false);
		Singleton<PlayerManager>.Instance().DeleteAllPlayer();
		Singleton<LevelManager>.Instance().UnLoadLevel();
	}

	/// <summary>
	/// Reacts only to the host. The lap tip is skipped once the host has finished, so the final
	/// line crossing shows no lap banner.
	/// </summary>
	public virtual void OnRaceNewLap(Player player)
	{
		if (player == Singleton<PlayerManager>.Instance().GetHostPlayer())
		{
			Singleton<GameCtrlManager>.Instance().OnLapChange();
			if (!player.GetRaceInfo().IsFinish())
			{
				mLapTips.Activate(player.GetRaceInfo().GetCurLap(), Singleton<RaceManager>.Instance().GetRace().GetTotalLap());
			}
		}
	}

	/// <summary>
	/// Every finishing player is added to the ranking in finish order, but only the host's finish
	/// ends the match.
	/// </summary>
	public virtual void OnRaceFinish(Player player)
	{
		Singleton<PlayerRankManager>.Instance().AddFinishPlayer(player);
		player.GetPlayerCraft().SetFinishMatch(true);
		if (player.IsHost())
		{
			MatchFinish();
		}
		if ((bool)mUipInGame)
		{
			mUipInGame.UnregisterRacePlayer(player);
		}
	}

	public virtual void OnRaceShowReverseTip(Player player)
	{
	}

	public virtual void OnRaceHideReverseTip(Player player)
	{
	}

	/// <summary>
	/// Reset only acts for the host, and only when a reset behaviour is set.
	/// </summary>
	public virtual void OnRaceResetCheckpoint(Player player)
	{
		if (player == Singleton<PlayerManager>.Instance().GetHostPlayer() && mResetCraftBehave != null)
		{
			mResetCraftBehave.Start(player);
		}
	}

	/// <summary>
	/// Called when the countdown ends: it releases every craft from its start hold, starts the race
	/// and handlers, and enters Playing.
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
		SetState(GCNormalSpeed.EState.Playing);
		ComboDataCollector.Instance().StartCombo();
	}

	/// <summary>
	/// Flags every craft as at its start position. OnMatchBeginCountDown clears the flag again.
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
	/// Stage dispatcher: 0 ends loading, 1 starts the pre-race sequence, 2 marks the result done, 3
	/// ends the match, 4 removes the finish billboard, 5 finishes all players and shows the result.
	/// </summary>
	public virtual void OnRaceWaitTimer(int userData)
	{
		if (userData == 0)
		{
			ObjectLoader.HidePreLoad();
			Singleton<GameCtrlManager>.Instance().EndLoadScene();
			UipBlack uipBlack = (UipBlack)Singleton<UiManager>.Instance().GetUiPage(typeof(UipBlack));
			if ((bool)uipBlack)
			{
				uipBlack.Show();
			}
			// A 2.5-second wait before the userData 1 branch, while the black page, toast and
			// music play.
			mRaceWaitTimer.Begin(2.5f, 1);
			ShowToast();
			if (EMATCH_TYPE.Against == (EMATCH_TYPE)mGCData.mCCD.mMatchType)
			{
				Singleton<LevelManager>.Instance().PlayBossLevelMusic();
			}
			else
			{
				Singleton<LevelManager>.Instance().PlayCurLevelMusic();
			}
			Singleton<SceneDirectorManager>.Instance().Start(ESCENE_EFFECT_CONTROL_TYPE.All);
			SetState(GCNormalSpeed.EState.WaitCountDown);
		}
		else if (userData == 1)
		{
			if ((bool)mUipInGame)
			{
				mUipInGame.Show();
			}
			bool tipsShown = false;
			// The first race of a mode pauses the game and shows a modal whose OK callback begins
			// the countdown, so the countdown waits for the player. Only one of the two tips can
			// show per race.
			if (mFirstNormalSpeed && EMATCH_TYPE.NormalSpeed == (EMATCH_TYPE)mGCData.mCCD.mMatchType)
			{
				Singleton<PauseManager>.Instance().PauseWithOutSound();
				UipNormalSpeedTips uipNormalSpeedTips = (UipNormalSpeedTips)Singleton<UiManager>.Instance().GetUiPage(typeof(UipNormalSpeedTips));
				if ((bool)uipNormalSpeedTips && !uipNormalSpeedTips.IsVisible())
				{
					uipNormalSpeedTips.ShowModal();
					uipNormalSpeedTips.mOkCallBack = mUipGameCountDown.BeginCountDown;
				}
				tipsShown = true;
				PassFirstNormalSpeed();
			}
			else if (mFirstAgainstSpeed && EMATCH_TYPE.Against == (EMATCH_TYPE)mGCData.mCCD.mMatchType)
			{
				Singleton<PauseManager>.Instance().PauseWithOutSound();
				UipAgainstSpeedTips uipAgainstSpeedTips = (UipAgainstSpeedTips)Singleton<UiManager>.Instance().GetUiPage(typeof(UipAgainstSpeedTips));
				if ((bool)uipAgainstSpeedTips && !uipAgainstSpeedTips.IsVisible())
				{
					uipAgainstSpeedTips.ShowModal();
					uipAgainstSpeedTips.mOkCallBack = mUipGameCountDown.BeginCountDown;
				}
				tipsShown = true;
				PassFirstAgainstSpeed();
			}
			if (EMATCH_TYPE.Against == (EMATCH_TYPE)mGCData.mCCD.mMatchType)
			{
				mUipInGame.OpenAgainstDistance();
			}
			Singleton<GameCtrlManager>.Instance().SetCanBack(true);
			// Without tips the countdown starts at once; with tips the modal's OK callback starts
			// it.
			if ((bool)mUipGameCountDown && !tipsShown)
			{
				mUipGameCountDown.BeginCountDown();
			}
			ParamTable paramTable = null;
			// Against matches orbit the camera around the host, while other races look around
			// mLookList.
			if (EMATCH_TYPE.Against == (EMATCH_TYPE)mGCData.mCCD.mMatchType)
			{
				paramTable = Singleton<AnimCameraManager>.Instance().GetParamTable(10001);
				paramTable.SetInt("TargetId", Singleton<PlayerManager>.Instance().GetHostPlayer().GetPlayerId());
				Singleton<AnimCameraManager>.Instance().CreateAnimCamera(EAnimCamera_Type.StartARoundCamera, paramTable);
			}
			else
			{
				paramTable = Singleton<AnimCameraManager>.Instance().GetParamTable(10002);
				paramTable.SetObject("TargetList", mLookList);
				Singleton<AnimCameraManager>.Instance().CreateAnimCamera(EAnimCamera_Type.LookOtherARoundCamera, paramTable);
			}
			InitPos();
		}
		else if (userData == 2)
		{
			SetState(GCNormalSpeed.EState.FinishEnd);
		}
		else if (userData == 3)
		{
			MatchFinish();
		}
		else if (userData == 4)
		{
			Singleton<ScreenBillboardManager>.Instance().DestroyBillboard(mFinishEffectId);
		}
		else if (userData == 5)
		{
			// The host already finished, so only the others are made to finish. Every player is
			// marked finished before MatchResult reads the ranks.
			Singleton<PlayerManager>.Instance().ForeachPlayerDo(delegate(Player player)
			{
				player.GetPlayerCraft().SetFinishMatch(true);
				if (!player.IsHost())
				{
					player.StartFinish();
				}
				if ((bool)mMatchResult)
				{
					mMatchResult.BeginHide();
				}
				return true;
			});
			MatchResult();
			Singleton<SceneDirectorManager>.Instance().Stop(ESCENE_EFFECT_CONTROL_TYPE.All);
		}
	}

	private void ShowToast()
	{
		CareerChildData cCD = mGCData.mCCD;
		if (cCD != null)
		{
			CareerManager.Instance().ShowMatchToast(mGCData.mCCD);
		}
	}

	/// <summary>
	/// Countdown callbacks: these reach the same two end-of-race steps, and the state checks inside
	/// them reject calls made in the wrong stage.
	/// </summary>
	public virtual void OnFinishCountDown()
	{
		MatchOver();
	}

	public virtual void OnFinishCountDownProcess()
	{
		MatchResult();
	}

	/// <summary>
	/// Plays the effect only when OnGameLoaded attached a pet; the skill type is not used.
	/// </summary>
	public virtual void OnPetSkillTriggered(ESkillType skillType)
	{
		if (mPetObject != null)
		{
			mPetObject.PlaySkillEffect();
		}
	}
}
