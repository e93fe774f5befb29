/*
 * Runs an elimination race. It loads the level, places AI cars and the host car on start points,
 * and then moves through mMatchState. The drivers are two RaceWaitTimer instances, the start
 * countdown page and the eliminate countdown page, and all of them call back into this class. The
 * normal path is: OnGameLoaded, then the PreCreateEffect timer, then the BeginWait timer, then the
 * start countdown. After that, OnMatchBeginCountDown sets Playing, repeated CountEnd calls knock
 * out the last-ranked car, and MatchFinish runs. The WaitForEndRace timer then leads to
 * MatchResult, which pays rewards and saves progress before the state reaches FinishEnd. MatchOver
 * and MatchResult each check the state left by the step before and log an error if it is wrong, so
 * a repeated finish trigger does nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CarPhy;

[Serializable]
public class GCEliminate : GameCtrl, IPetSkillTrigger,
    INotifyMatchBeginCountDown, INotifyRaceHander, INotifyRaceWaitTimer, ICountDown
{
    /// <summary>
    /// OnUpdate compares these values numerically (state &gt;= Playing), so states placed after
    /// Playing count as "race started or over" and the order must be kept.
    /// </summary>
    [Serializable]
    public enum EState
    {
        None,
        //角色预载入
        PreCreateEffect,
        //跳过Loading
        SkipLoading,
        //倒计时
        WaitCountDown,
        //比赛过程
        Playing,
        // 排名决定
        MatchOver,
        //结果显示
        Finish,
        // 退出结果画面，跳回title
        FinishEnd,
    }

    //定时器类型
    [Serializable]
    public enum ETimerType
    {
        //预载入
        PreCreateEffect,
        //等待开始及Loading计时
        BeginWait,
        //比赛结束，等待出结果
        ResultWait,
        //比赛时间超时
        MatchTimeOut,
        //预加载粒子延时
        DeleteEffect,
        //等待，比结束赛后可闪转比赛画面
        WaitForEndRace,
    }

    /// <summary>
    /// Player-settings key. The constructor reads it with a default of true, and
    /// PassFirstEliminateSpeed stores false, so the speed tip in BeginWait is offered only until it
    /// has been passed once.
    /// </summary>
    [NonSerialized]
    private const string FIRST_ELIMINATE_SPEED = "First_Eliminate_Speed";

    private readonly float RESULT_WAIT_TO_CONTINUE = 3f;

    //比赛计时器
    private RaceWaitTimer mRaceWaitTimer;

    //倒计时界面
    private UipGameCountDown mUipGameCountDown;

    //复位
    private ResetCraftBehave mResetCraftBehave;

    //圈数提示
    private LapTips mLapTips;

    //等待特效计时器
    private RaceWaitTimer mEffectTimer;

    //最终特效Id
    private uint mFinishEffectId;

    // 比赛状态
    private EState mMatchState = EState.None;

    /// <summary>
    /// Stays false until the first CountEnd. That call ends the warmup period, and every later
    /// CountEnd performs an elimination check instead.
    /// </summary>
    private bool mWarmUp;

    //风线
    private WindLineGenerator mWindLineGenerator;

    //Game配置数据
    private EliminateGameData mGCData;

    // ingame ui
    private UipInRace mUipInGame;
    // result ui
    private UipRaceResult mGameResult;
    // match result ui
    private UipMatchResult mMatchResult;
    // countdown
    private UipEliminate mGameCountDown;

    private PetObject mPetObject;

    /// <summary>
    /// Player ids for the look-around camera built in BeginWait. It holds the first two AI players,
    /// plus the host, which is added near the end of OnGameLoaded.
    /// </summary>
    private List<int> mLookList = new List<int>();

    //玩家排名
    private int mHostPlayerRank = 1;

    /// <summary>
    /// Cached copy of the FIRST_ELIMINATE_SPEED setting, loaded in the constructor.
    /// </summary>
    private bool mFirstEliminateSpeed = true;

    /// <summary>
    /// Sets the game mode and loads the first-time speed-tip flag before any match data exists.
    /// </summary>
    public GCEliminate()
    {
        SetMode(EGameCtrlMode.Eliminate);

        mFirstEliminateSpeed = PlayerSettingsManager.Instance().GetBoolean(FIRST_ELIMINATE_SPEED, true);
    }

    /// <summary>
    /// Updates the cached flag and the stored setting together, so this match and later ones skip
    /// the tip.
    /// </summary>
    private void PassFirstEliminateSpeed()
    {
        mFirstEliminateSpeed = false;
        PlayerSettingsManager.Instance().SetBoolean( FIRST_ELIMINATE_SPEED, mFirstEliminateSpeed);
    }

    private void SetState(EState state)
    {
        mMatchState = state;
    }

    private EState GetState()
    {
        return mMatchState;
    }

    /// <summary>
    /// Acts only in FinishEnd, which MatchResult reaches right after showing results. In that
    /// state, any touch leaves the match through GameCtrlManager.AbortMatch.
    /// </summary>
    private void FinishCheck()
    {
        if (GetState() != EState.FinishEnd)
        {
            return;
        }

        if (InputManager.Instance().IsAnyTouch())
        {
            GameCtrlManager.Instance().AbortMatch();
        }
    }

    //正式加载
    public override void OnGameLoaded()
    {
        // Both timers report back to this object, and OnRaceWaitTimer tells them apart by the
        // ETimerType value passed as user data to Begin.
        mRaceWaitTimer = new RaceWaitTimer(this);

        mUipGameCountDown = (UipGameCountDown)UiManager.Instance().GetUiPage(typeof(UipGameCountDown));
        // The start-countdown page calls OnMatchBeginCountDown, which is what actually starts the
        // race.
        mUipGameCountDown.SetNotifyMatchBeginCountDown(this as INotifyMatchBeginCountDown);

        mLapTips = new LapTips();
        mLapTips.PreCreated();

        mEffectTimer = new RaceWaitTimer(this);

        // 宠物Skill监听
        PetSkillTrigger.Instance().RegisterNotify(this);

        GameCtrlManager.EliminateModeData casual_data = GameCtrlManager.Instance().GetDataEliminateMode();
        GameCtrlData data = GameCtrlManager.Instance().GetCurGameCtrlData();
        mGCData = data.GetObject("Eliminate") as EliminateGameData;

        LevelData level_data = casual_data.mLevelData;

        // Each early return in this method leaves the state at None with no timer started, so the
        // match never moves past loading.
        if (mGCData == null)
        {
            Debug.LogError("Missing GameData");
            return;
        }

        mGameCountDown = (UipEliminate)UiManager.Instance().GetUiPage(typeof(UipEliminate));

        if (!mGameCountDown)
        {
            Debug.LogError("Missing Eliminate Page");
            return;
        }

        mWarmUp = false;

        mGameCountDown.Register(this);
        // The eliminate page first counts the warmup time. It stays stopped until
        // OnMatchBeginCountDown starts it, and CountEnd later switches it to mCheckTime.
        mGameCountDown.SetTotalTime(mGCData.mWarmUpTime);
        mGameCountDown.StopCountDown();

        int loopcount;
        // A nonzero configured lap count wins. For example, mTotalLap 3 gives 3 laps, while
        // mTotalLap 0 with mTotalRound 2 gives 2.
        if (mGCData.mTotalLap != 0)
        {
            loopcount = mGCData.mTotalLap;
        }
        else
        {
            loopcount = casual_data.mTotalRound;
        }
        int aicount = mGCData.mAiCount;

        // Create Level
        LevelManager.Instance().LoadSPLevel(level_data.GetLevelID(), mGCData.mCCD.mIsForward);

        SceneDirectorManager.Instance().CreateLevelDirector(mGCData.mCCD);
        SceneDirectorManager.Instance().OnScenceInit();

        // Create Race
        RaceManager.Instance().ReadyNewRace(loopcount);

        IndicatorManager.Instance().LoadIndicator(level_data.mSettingName);

        RandomSceneItemManager.Instance().LoadItems(level_data.GetLevelID(), false, mGCData.mCCD.mIsForward);

        // Set Host Player Data
        Player player = PlayerManager.Instance().CreateHostPlayer();
        if (player == null)
        {
            Debug.LogError("Can't create host player");
            return;
        }

        int carid = GarageManager.Instance().GetSelectedCarId();
        int test_car_id = TestDriveManager.Instance().GetTestCarId(mGCData.mCCD);

        // The test-drive car replaces the selected car only in story mode and only when the lookup
        // returns a nonzero id.
        if (0 != test_car_id && mGCData.mIsStoryMode)
        {
            carid = test_car_id;
        }

        TraceHostPlayerPlayerCraft craft = TraceHostPlayerPlayerCraft.CreateObj(carid, false);
        craft.SetCraftSound(true);
        player.SetPlayerCraft(craft);

        //角色对象
        Character chr = CharacterManager.Instance().GetCurCharacter();
        if (chr != null)
        {
            CharacterObject character_obj = CharacterObject.CreateObj((int)chr.GetCharacterID());
            if (character_obj != null)
            {
                craft.SetCharacter(character_obj);
            }
        }
        //宠物对象
        if (craft != null)
        {
            PetObject pet_obj = PetObject.CreateObj((int)PetManager.Instance().GetCurPetID());
            if (pet_obj != null)
            {
                craft.SetPet(pet_obj);
                mPetObject = pet_obj;
            }
        }

        craft.CreateShadow("Prefabs/CraftShadow");
        craft.SetShowDrift(true);

        RealTimeCubeMapManager.Instance().CreateRenderTexObject(craft, craft.GetNative());

        CarPhy.CarParam param = CarDataManager.Instance().GetNowCarParam(carid);

        if (null == param)
        {
            Debug.Log("Missing CarParam");
            return;
        }

        craft.GetCarAi().SetCarParam(param);

        // SetSpeedParam;
        TraceHostPlayerController playercontroller = craft.GetController() as TraceHostPlayerController;

        if (playercontroller != null)
        {
            // The host's balance speed is set to the car's MAX_SPEED. AI cars get theirs from
            // mAiParam instead.
            playercontroller.mBanlanceSpeedPercent = param.MAX_SPEED;
        }

        // Startpoint Code Here
        StartPoint[] sp_list = LevelManager.Instance().GetCurrentLevel().GetStartpointList();
        // AI i takes sp_list[i] and the host takes sp_list[aicount], so the list needs at least
        // aicount + 1 entries. For example, 5 AIs need 6 start points.
        if (sp_list.Length <= aicount)
        {
            Debug.LogError("sp List overflow!");
            return;
        }

        UipInRace uip_ingame = UiManager.Instance().GetUiPage(
            typeof(UipInRace)) as UipInRace;

        if (uip_ingame)
        {
            Race race = RaceManager.Instance().GetRace();
            Level level = LevelManager.Instance().GetCurrentLevel();

            if (race != null && level != null)
            {
                uip_ingame.SetRaceLength(race.GetTotalLap() * level.GetRaceLapLength());
            }
            uip_ingame.RegisterRacePlayer(player);
        }

        // The host takes the slot right after the AI slots, so the start-point list needs at least
        // aicount + 1 entries, which the length check above guarantees.
        StartPoint startpoint = sp_list[aicount];
        if (startpoint != null)
        {
            craft.SetPosition(startpoint.GetPoint());
            craft.ResetDirection(startpoint.GetRotation());

            craft.CalculateTrace(true, startpoint, loopcount);
        }

        craft.SetWaitForStart(true);

        List<int> characterIdToAi = new List<int>();
        int characterCount = CharacterManager.Instance().GetCharacterCount();

        // Builds the candidate AI character ids in descending order. With 5 characters this gives
        // [5,4,3,2,1], and removing host character 3 leaves [5,4,2,1].
        for (int i = characterCount; i >= 1; i--)
        {
            characterIdToAi.Add(i);
        }

        if (chr != null)
        {
            characterIdToAi.Remove((int)chr.GetCharacterID());
        }

        for (int i = 0; i < mGCData.mAiCount; i++)
        {
            // AI i uses the i-th remaining id, and any AI beyond the list reuses the last id. With
            // [5,4,2,1] and 6 AIs, AI 0 gets 5 and AIs 3, 4 and 5 all get 1.
            int aiCharacterId = i < characterIdToAi.Count ? characterIdToAi[i] : characterIdToAi[characterIdToAi.Count - 1];

            AiPlayer ai_player = PlayerManager.Instance().CreateAiPlayer();
            TraceAIPlayerCraft ai_craft = TraceAIPlayerCraft.CreateObj(mGCData.mAiCarList[i], false);
            ai_craft.SetCraftSound(false);
            ai_player.SetPlayerCraft(ai_craft);

            // Only the first two AI players are added to the camera look list.
            if (i == 0 || 1 == i)
            {
                mLookList.Add(ai_player.GetPlayerId());
            }

            Character characrter = CharacterManager.Instance().GetCharacter(aiCharacterId);
            if (characrter != null)
            {
                CharacterObject character_obj = CharacterObject.CreateObj((int)characrter.GetCharacterID());
                if (character_obj != null)
                {
                    ai_craft.SetCharacter(character_obj);
                }
            }

            // The param variable is reused for each AI. A missing entry returns early, leaving
            // later AIs uncreated and the match stuck in None.
            param = CarDataManager.Instance().GetCarData(mGCData.mAiCarList[i], 1);

            if (null == param)
            {
                Debug.Log("Missing CarParam-" + mGCData.mAiCarList[i] + " " + 1);
                return;
            }

            ai_craft.GetCarAi().SetCarParam(param);

            TraceAIController ai_controller = ai_craft.GetController() as TraceAIController;

            if (ai_controller != null)
            {
                // mAiCarList, mAiParam and mAiParam2 are indexed per AI, so each needs at least
                // mAiCount entries.
                ai_controller.SetBehindPercent(mGCData.mAiParam2[i]);
                ai_controller.mBanlanceSpeedPercent = mGCData.mAiParam[i];
            }

            startpoint = sp_list[i];

            if (startpoint != null)
            {
                // The AI lateral offset comes from the x of the start point's default position.
                ai_craft.GetCarAi().SetAIOffset(startpoint.GetDefaultPoint().x);
                ai_craft.SetPosition(startpoint.GetPoint());
                ai_craft.ResetDirection(startpoint.GetRotation());

                ai_craft.CalculateTrace(false, startpoint, loopcount);
            }

            ai_craft.SetWaitForStart(true);

            if (uip_ingame)
            {
                uip_ingame.RegisterRacePlayer(ai_player);
            }
        }

        CameraManager.Instance().BeginPlayerCamera(craft.GetCarBodyNode());
        CameraManager.Instance().BeginSmallMapCamera(craft.GetNative());

        ScreenEffectManager.Instance().AddScreenCamera(Camera.main);

        mWindLineGenerator = new WindLineGenerator();
        mWindLineGenerator.BeginShow(craft);

        PlayerManager.Instance().ReadyNewRace();
        PlayerRankManager.Instance().ReadyNewRace();
        RaceHandlerManager.Instance().ReadyNewRace(this);

        RaceHandlerManager.Instance().InitAllPlayerRace();

        GameCtrlManager.Instance().OnLapChange();
        GameCtrlManager.Instance().OnTotalLapChange();

        // Starts the load sequence: after 1 s the PreCreateEffect branch of OnRaceWaitTimer runs.
        SetState(EState.PreCreateEffect);
        mRaceWaitTimer.Begin(1.0f, (int)ETimerType.PreCreateEffect);

        mSetting.mCanPause = true;
        mSetting.mShowSpeed = true;
        mSetting.mShowRank = true;
        mSetting.mShowSmallMap = true;
        mSetting.mShowEnemyPos = true;
        mSetting.mShowMatchTime = false;
        mSetting.mShowLap = false;
        mSetting.mShowItemColumn = true;
        mSetting.mShowN2OPower = true;
        mSetting.mEnableReset = true;
        // Screen steering is offered only when gravity steering is off.
        mSetting.mEnableScreenCtrl = !GravityManager.Instance().GetGravity();

        ApplySetting();

        // The host is appended after the two AI ids, so the look-around camera gets both AIs and
        // the host.
        mLookList.Add(PlayerManager.Instance().GetHostPlayer().GetPlayerId());

        CarEffectManager.Instance().InitEffects();

        mGameResult = (UipRaceResult)UiManager.Instance().GetUiPage(typeof(UipRaceResult));
        mUipInGame = UiManager.Instance().GetUiPage("UipInRace") as UipInRace;

        mMatchResult = (UipMatchResult)UiManager.Instance().GetUiPage(typeof(UipMatchResult));

        PlayerRankManager.Instance().UpdateUIShow();

        RaceSampleManager.Instance().CalculateRaceSample();

        TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Match_Join,
            (int)(int)ECareerLevelType.CT_Eliminate, 1);

        TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Match_Join,
            (int)(int)ECareerLevelType.CT_Nitro, 1);

        if (mUipInGame)
        {
            mUipInGame.ShowRacingProgress(false);
        }

        ComboDataCollector.Instance().InitCollector();
    }

    /// <summary>
    /// Switches off the in-race managers and ends the race for the handlers and the race manager.
    /// MatchOver calls this, and so does OnAbortMatch when the state is Playing.
    /// </summary>
    public virtual void EndRace()
    {

        ScreenControlManager.Instance().SetActivity(false);
        SmallMapManager.Instance().SetActivity(false);
        PlayerRankManager.Instance().SetActivity(false);

        CarEffectManager.Instance().Clear();

        if (mWindLineGenerator != null)
        {
            mWindLineGenerator.EndShow();
        }

        RaceHandlerManager.Instance().EndRace();
        RaceManager.Instance().EndRace();

        ComboDataCollector.Instance().EndCombo();
    }

    /// <summary>
    /// Only valid in Playing. It freezes the host rank, shows the pass or fail banner, ends the
    /// race and sets MatchOver. A second trigger, such as timeout plus host finish, is rejected by
    /// the guard.
    /// </summary>
    private void MatchOver()
    {
        if (GetState() != EState.Playing)
        {
            Debug.LogError("Match mot playing!! Cur State: " + GetState());
            return;
        }

        // The rank is read from the in-race UI only while that UI is visible. Otherwise the
        // earlier value, initially 1, is kept for MatchResult.
        if (mUipInGame && mUipInGame.IsVisible())
        {
            mHostPlayerRank = mUipInGame.GetRank();
            mUipInGame.Hide();
        }

        Player host_player = PlayerManager.Instance().GetHostPlayer();
        if (host_player != null)
        {
            Race race = RaceManager.Instance().GetRace();
            if (race == null)
            {
                return;
            }

            host_player.GetPlayerCraft().SetCraftSound(false);

            // The host passes with a rank from 1 to 3. Rank 4 or worse counts as a fail, and the
            // finish time is recorded only on a pass.
            bool succ = mHostPlayerRank <= 3;

            mMatchResult.Show();
            if (succ)
            {
                mMatchResult.ShowSuccess();

                host_player.SetRaceIsFinished(succ, race.GetCurrentTime());
            }
            else
            {
                mMatchResult.ShowFailed();
            }
        }

        CarEffectManager.Instance().Clear();

        EndRace();

        SetState(EState.MatchOver);
    }

    /// <summary>
    /// Runs after the WaitForEndRace delay in state MatchOver. It settles rewards, saves the career
    /// or quick-match record, shows the result page and moves on to Finish and then FinishEnd.
    /// </summary>
    private void MatchResult()
    {
        if (GetState() != EState.MatchOver)
        {
            Debug.LogError("EState mot MatchOver!! Cur State: " + GetState());
            return;
        }

        if (mGameCountDown)
        {
            mGameCountDown.StopCountDown();
        }

        if (mUipInGame)
        {
            if (mUipInGame.IsVisible())
            {
                mUipInGame.Hide();
            }

            mUipInGame.ClearUi();
        }

        Player host_player = PlayerManager.Instance().GetHostPlayer();
        int allAddition = 0;
        if (host_player != null)
        {
            bool succ = PlayerRankManager.Instance().GetHostPlayerRank() <= 3;

            if (succ)
            {
                SoundManager.Instance().PlaySound(ESndGameSound.Finish);
            }
            else
            {
                SoundManager.Instance().PlaySound(ESndGameSound.NotFinish);
            }

            // The money picked up during the race is the base amount. Bonuses from
            // CalculateAdditionMoney are added to it.
            int all_get = host_player.GetMoney();  // 离线部分

            int rank = mHostPlayerRank;

            if (mGCData.mIsStoryMode)
            {
                // In story mode the pickup money and the rank reward get separate bonuses. Both
                // are passed to the result page, and they are summed before paying.
                all_get += CalculateAdditionMoney(all_get); // 离线部分 特权

                if (succ)
                {
                    // Star count is 3 - rank + 1 for ranks 1 to 3: rank 1 gives 3, rank 2 gives 2,
                    // rank 3 gives 1, and any other rank gives 0.
                    CareerManager.Instance().SaveCareer(mGCData.mCCD,
                        host_player.GetRaceInfo().mCurLapTime, (rank <= 3 ? 3 - rank + 1 : 0));

                    // The rank reward is indexed from zero, so rank 1 reads mReward[0].
                    allAddition += mGCData.mCCD.mReward[rank - 1];
                }

                //  在线部分 特权
                allAddition += CalculateAdditionMoney(allAddition);

                if (mGameResult)
                {
                    mGameResult.ShowResult(succ, false, host_player.GetRaceInfo().mCurLapTime, rank,
                        allAddition, all_get, CareerManager.Instance().GetBestTime(
                        mGCData.mCCD.mCareerLevel, mGCData.mCCD.mChildId),
                        host_player.GetFrgment());
                }

                // The summed amount is what gets paid out and credited to the coin achievement and
                // task counters below.
                all_get += allAddition;

                if (succ)
                {
                    CareerManager.Instance().UnlockNextMap(mGCData.mCCD);
                }
            }
            else
            {
                // 刷新快速比赛存档记录
                if (succ)
                {
                    QuickMatchManager.Instance().SaveCareer(mGCData.mCCD,
                        host_player.GetRaceInfo().mCurLapTime, (rank <= 3 ? 3 - rank + 1 : 0));
                }

                // Quick matches have no rank reward: the addition shown is 0 and only the pickup
                // money plus its bonus is paid.
                all_get += CalculateAdditionMoney(all_get); // 特权

                if (mGameResult)
                {
                    mGameResult.ShowQuickResult(succ, false, host_player.GetRaceInfo().mCurLapTime, rank,
                        0, all_get, QuickMatchManager.Instance().GetBestTime(
                        mGCData.mCCD.mCareerLevel, mGCData.mCCD.mChildId),
                        host_player.GetFrgment());
                }

                // 刷新快速比赛解锁记录
                if (succ)
                {
                    QuickMatchManager.Instance().UnlockNextMap(mGCData.mCCD);
                }
            }

            WalletManager.Instance().MoneyAddition(all_get);

            if (mGameCountDown)
            {
                mGameCountDown.StopCountDown();
                mGameCountDown.Hide();
            }

            // Finish holds only briefly: the direct ResultWait call below switches to FinishEnd
            // within the same call, which enables the touch-to-exit check.
            SetState(EState.Finish);

            OnRaceWaitTimer((int)ETimerType.ResultWait);

            if (succ)
            {
                AchievementCollector.Instance().IncAndSyncAchieveData(EAchvDataType.DT_Victor, 1);

                TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Match_Victor,
                    (int)(int)ECareerLevelType.CT_Eliminate, 1);

                TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Match_Victor,
                    (int)(int)ECareerLevelType.CT_Nitro, 1);

                CareerManager.Instance().UpdateMatchResultSucc(EMATCH_TYPE.Eliminate);
            }
            else
            {
                CareerManager.Instance().UpdateMatchResultFail(EMATCH_TYPE.Eliminate);
            }

            AchievementCollector.Instance().IncAndSyncAchieveData(
                EAchvDataType.DT_CoinPick,
                (uint)all_get);

            TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Currency_Get, (int)ECurrencyType.CT_Gold, (uint)all_get);
        }
    }

    // 获取特权额外奖励
    private int CalculateAdditionMoney(int getMoney)
    {
        // The bonus is the privilege-adjusted total minus the base, plus the character and pet
        // gold ratios applied to the base, each truncated to int. For example, base 100, privilege
        // total 120, character 0.1 and pet 0.05 gives 20, then 30, then 35.
        int money = PrivilegeManager.Instance().CalculateRaceReward(
            EAdditionReward.AR_GoldCoin, getMoney) - getMoney;

        money = (int)(money + getMoney * CharacterManager.Instance().GetCurCharacterSkillRatio(ESkillType.ST_GoldAdd));
        money = (int)(money + getMoney * PetManager.Instance().GetCurPetSkillRatio(ESkillType.ST_GoldAdd));

        return money;
    }

    // 离开比赛画面
    private void MatchFinish()
    {
        // MatchOver must run while the state is still Playing. The 2 s WaitForEndRace timer then
        // shows the full results.
        MatchOver();

        // 设置在N秒时间后显示结果
        mRaceWaitTimer.Begin(2f, (int)ETimerType.WaitForEndRace);

        // Ban the back event to avoid leave when stll waiting to show the result
        GameCtrlManager.Instance().SetCanBack(false);
    }

    // 退出游戏内容
    public override void OnGameDestroy()
    {
        RealTimeCubeMapManager.Instance().OnBeforDestoryScene();
        ObjectLoader.UnLoad();
        RandomSceneItemManager.Instance().OnGameDestroy();

        RaceSampleManager.Instance().ClearSampleList();
        GravityManager.Instance().SaveGravity();

        // disable distortion
        EnvironmentEffectManager.Instance().OnBeforeDestory();

        // destroy scene director
        SceneDirectorManager.Instance().Terminate();

        // 宠物Skill监听
        PetSkillTrigger.Instance().UnRegisterNotify(this);
    }

    /// <summary>
    /// Ticks both wait timers first, so timer callbacks fired this frame take effect before the
    /// managers update.
    /// </summary>
    public override void OnUpdate(float deltaTime)
    {
        if (mRaceWaitTimer != null)
        {
            mRaceWaitTimer.Update(deltaTime);
        }

        if (mEffectTimer != null)
        {
            mEffectTimer.Update(deltaTime);
        }

        AnimCameraManager.Instance().Update(deltaTime);

        if (PlayerManager.Instance() != null)
        {
            PlayerManager.Instance().Update(deltaTime);
        }

        CameraManager.Instance().Update(deltaTime);

        // Race and handler updates pause only during MatchOver, which lasts from finishing until
        // the results are shown.
        if (GetState() != EState.MatchOver)
        {
            RaceManager.Instance().Update(deltaTime);
            RaceHandlerManager.Instance().Update(deltaTime);
        }

        if (mWindLineGenerator != null)
        {
            mWindLineGenerator.Update();
        }

        if (GetState() == EState.Playing)
        {
            MissileManager.Instance().Update(deltaTime);
            PlayerRankManager.Instance().UpdateRankUI();
        }

        // Scene hinders update in Playing, MatchOver, Finish and FinishEnd, but not before the
        // race starts.
        if ((int)GetState() >= (int)EState.Playing)
        {
            SceneHinderManager.Instance().Update(deltaTime);
        }

        ComboDataCollector.Instance().Tick(deltaTime);
    }

    public override void OnLateUpdate(float deltaTime)
    {
        RealTimeCubeMapManager.Instance().LateUpdate(deltaTime);
        EnvironmentEffectManager.Instance().LateUpdate(deltaTime);
        SceneDirectorManager.Instance().LateUpdate(deltaTime);
        IndicatorManager.Instance().Update(deltaTime);
    }

    /// <summary>
    /// Stores the current config under the same "Eliminate" key that OnGameLoaded reads, so the
    /// restarted match uses identical settings.
    /// </summary>
    public override void OnRestartMatch()
    {
        GameCtrlManager.EliminateModeData data = GameCtrlManager.Instance().GetDataEliminateMode();

        GameCtrlData gcdata = new GameCtrlData();
        gcdata.SetObject("Eliminate", mGCData);

        if (!GameCtrlManager.Instance().BeginNewMatch(data.mLevelData, gcdata))
        {
            Debug.LogError("can not restart");
        }
    }

    /// <summary>
    /// Stops every timer and countdown that is still running, hides the result UIs, and removes
    /// players and the level.
    /// </summary>
    public override void OnAbortMatch()
    {
        SetState(EState.None);

        MissileManager.Instance().Release();
        ObjectLoader.UnLoad();
        IndicatorManager.Instance().OnEndScene();
        SceneHinderManager.Instance().ClearUp();
        RandomSceneItemManager.Instance().OnGameDestroy();
        RaceSampleManager.Instance().ClearSampleList();
        GravityManager.Instance().SaveGravity();

        if (mUipInGame)
        {
            if (mUipInGame.IsVisible())
            {
                mUipInGame.Hide();
            }

            mUipInGame.ClearUi();
        }

        if (GetState() == EState.Playing)
        {
            EndRace();
        }

        if (mGameResult)
        {
            if (mGameResult.IsVisible())
            {
                mGameResult.Hide();
            }
        }

        if (mRaceWaitTimer != null && mRaceWaitTimer.IsBegin())
        {
            mRaceWaitTimer.End();
        }

        if (mUipGameCountDown && mUipGameCountDown.IsBegin())
        {
            mUipGameCountDown.EndCountDown();
        }

        if (mEffectTimer != null && mEffectTimer.IsBegin())
        {
            mEffectTimer.End();
        }

        // mLapTips is created in OnGameLoaded, so an abort before that point would reach this call
        // with the field unset.
        mLapTips.Deactivate();

        AnimCameraManager.Instance().OnSceneDestroy();
        CameraManager.Instance().EndPlayerCamera();
        CameraManager.Instance().EndSmallMapCamera();
        SmallMapManager.Instance().SetActivity(false);

        PlayerManager.Instance().DeleteAllPlayer();
        LevelManager.Instance().UnLoadLevel();
    }

    //只剩两人或主角排名最后时结束比赛
    private bool CheckFinish()
    {
        //主角玩家排名
        int host_rank = PlayerRankManager.Instance().GetHostPlayerRank();
        // The race ends when two cars remain or when the host is ranked last. For example, with 4
        // enabled cars the host at rank 4 ends it, while the host at rank 3 does not.
        Player[] enablePlayers = PlayerManager.Instance().GetEnablePlayerList();
        if (enablePlayers != null && (2 == enablePlayers.Length || 
            host_rank == enablePlayers.Length))
        {
            return true;
        }

        return false;
    }

    public virtual void OnRaceNewLap(Player player)
    {

    }

    /// <summary>
    /// Any finishing car is recorded as finished. Only the host's finish ends the match, and every
    /// finisher is dropped from the in-race UI.
    /// </summary>
    public virtual void OnRaceFinish(Player player)
    {
        PlayerRankManager.Instance().AddFinishPlayer(player);
        player.GetPlayerCraft().SetFinishMatch(true);

        if (player.IsHost())
        {
            MatchFinish();
        }

        if (mUipInGame)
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
    /// Does nothing while mResetCraftBehave is null, and reacts only to the host's checkpoint
    /// reset.
    /// </summary>
    public virtual void OnRaceResetCheckpoint(Player player)
    {
        if (player == PlayerManager.Instance().GetHostPlayer() && mResetCraftBehave != null)
        {
            mResetCraftBehave.Start(player);
        }
    }

    /// <summary>
    /// Called at the end of BeginWait. OnMatchBeginCountDown clears the flag again when the race
    /// starts.
    /// </summary>
    private void InitPos()
    {
        Player[] players = PlayerManager.Instance().GetAllPlayerArray();

        for (int i = 0; i < players.Length; i++)
        {
            players[i].GetPlayerCraft().SetInitPos(true);
        }
    }

    // 开始计时器调用
    public virtual void OnMatchBeginCountDown()
    {
        // Releases every car at once, starts the warmup on the eliminate page, begins the race and
        // enters Playing.
        Player[] players = PlayerManager.Instance().GetAllPlayerArray();

        for (int i = 0; i < players.Length; i++)
        {
            players[i].GetPlayerCraft().SetWaitForStart(false);
            players[i].GetPlayerCraft().SetInitPos(false);
        }

        // 开始倒计时画面
        if (mGameCountDown)
        {
            mGameCountDown.StartCountDown();

            // 开始预热
            mGameCountDown.StarWarmup();
        }

        if (RaceManager.Instance() != null)
        {
            RaceManager.Instance().BeginRace();
        }

        if (RaceHandlerManager.Instance() != null)
        {
            RaceHandlerManager.Instance().BeginRace();
        }

        SetState(EState.Playing);

        ComboDataCollector.Instance().StartCombo();
    }

    /// <summary>
    /// Single callback for both timers. Each branch matches one ETimerType value, and
    /// PreCreateEffect and BeginWait chain into the next step of the start sequence.
    /// </summary>
    public virtual void OnRaceWaitTimer(int userData)
    {
        int type = (int)userData;

        if (type == (int)ETimerType.PreCreateEffect)
        {
           
            ObjectLoader.HidePreLoad();
            GameCtrlManager.Instance().EndLoadScene();

            UipBlack black_ui = (UipBlack)UiManager.Instance().GetUiPage(typeof(UipBlack));
            if (black_ui)
            {
                black_ui.Show();
            }

            // The BeginWait branch runs 2.5 s after loading ends.
            mRaceWaitTimer.Begin(2.5f, (int)ETimerType.BeginWait);

            ShowToast();

            LevelManager.Instance().PlayCurLevelMusic();

            // begin scene directing
            SceneDirectorManager.Instance().Start(ESCENE_EFFECT_CONTROL_TYPE.All);
            
            SetState(EState.WaitCountDown);  
        }
        
        else if (type == (int)ETimerType.BeginWait)
        {
            if (mUipInGame)
            {
                mUipInGame.Show();
            }

            // When the tip dialog is shown the game is paused, and the countdown starts only from
            // the dialog's OK callback instead of directly below.
            bool is_show_tip = false;

            // 加速显示规则
            if (mFirstEliminateSpeed && 3 == mGCData.mCCD.mMatchType)
            {
                // 暂停游戏
                PauseManager.Instance().PauseWithOutSound();

                UipEliminateTips dlg = (UipEliminateTips)UiManager.Instance().GetUiPage(typeof(UipEliminateTips));
                if (dlg && !dlg.IsVisible())
                {
                    is_show_tip = true;
                    // The dialog's OK callback starts the same countdown that the direct path
                    // starts.
                    dlg.mOkCallBack = mUipGameCountDown.BeginCountDown;
                    dlg.ShowModal();
                }

                // The flag is cleared on a type-3 match even if the dialog was already visible or
                // missing.
                PassFirstEliminateSpeed();
            }

            GameCtrlManager.Instance().SetCanBack(true);

            if (mUipGameCountDown && !is_show_tip)
            {
                mUipGameCountDown.BeginCountDown();
            }

            ParamTable param = AnimCameraManager.Instance().GetParamTable((int)EAnimCameraParam.EACP_LOOK_AROUND);
            param.SetObject("TargetList", mLookList);
            AnimCameraManager.Instance().CreateAnimCamera(EAnimCamera_Type.LookOtherARoundCamera, param);

            InitPos();
        }
     
        else if (type == (int)ETimerType.ResultWait)
        {
            SetState(EState.FinishEnd);
        }
        else if (type == (int)ETimerType.MatchTimeOut)
        {
            MatchFinish();
        }
        else if (type == (int)ETimerType.DeleteEffect)
        {
            ScreenBillboardManager.Instance().DestroyBillboard(mFinishEffectId);
        }
        // show result
        else if (type == (int)ETimerType.WaitForEndRace)
        {
            // Runs for each player: every car is marked finished and AI cars start their finish
            // behaviour.
            Func<Player, bool> f = (player) =>
            {
                player.GetPlayerCraft().SetFinishMatch(true);

                if (!player.IsHost())
                {
                    player.StartFinish();
                }

                if (mMatchResult)
                {
                    // This sits inside the per-player function, so BeginHide is called once for
                    // each player visited.
                    mMatchResult.BeginHide();
                }

                return true;
            };

            PlayerManager.Instance().ForeachPlayerDo(f);

            // MatchResult requires MatchOver, which MatchFinish set before starting this timer.
            MatchResult();

            SceneDirectorManager.Instance().Stop(ESCENE_EFFECT_CONTROL_TYPE.All);
        }
    }

    /// <summary>
    /// Does nothing when the config has no career child data.
    /// </summary>
    private void ShowToast()
    {
        CareerChildData ccd = mGCData.mCCD;

        if (ccd == null)
        {
            return;
        }

        CareerManager.Instance().ShowMatchToast(mGCData.mCCD);
    }

    /// <summary>
    /// Eliminate countdown completion ends the match through the same guarded MatchOver path.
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
    /// First call: warmup ends, and the page restarts with mCheckTime. Later calls end the match if
    /// CheckFinish holds; otherwise the last-ranked enabled car is disabled, removed from the
    /// minimap and ranking, and the check countdown restarts.
    /// </summary>
    public virtual void CountEnd()
    {
        if (!mWarmUp)
        {
            mWarmUp = true;
            mGameCountDown.SetTotalTime(mGCData.mCheckTime);
            mGameCountDown.StartCountDown();
            mGameCountDown.EndWarmup();
        }
        else
        {
            if (CheckFinish())
            {
                MatchFinish();
                return;
            }

            List<Player> players = PlayerRankManager.Instance().GetRankEnablePlayerList();

            // The rank list is ordered best first, so its last entry is the car to eliminate.
            Player lastPlayer = players[players.Count - 1];

            if (lastPlayer != null)
            {
                lastPlayer.SetEnable(false);
                CameraManager.Instance().GetSmallMapCamera().DeletePlayerSign((uint)lastPlayer.GetPlayerId());
                PlayerRankManager.Instance().RemovePlayer(lastPlayer);

                mGameCountDown.ShowEliminate(players.Count);

                 mGameCountDown.SetTotalTime(mGCData.mCheckTime);
                 mGameCountDown.StartCountDown();
             
            }
        }
    }
    /// <summary>
    /// Plays the effect on the host's pet, which OnGameLoaded stores when it creates one.
    /// </summary>
    public virtual void OnPetSkillTriggered(ESkillType skillType)
    {
        if(mPetObject != null)
        {
            mPetObject.PlaySkillEffect();
        }
    }
}
