/*
 * Tracks a five-career racing progression (careers 1 to 5, each holding ordered stages) and
 * launches its matches. The constructor loads each career's table into a dictionary keyed by
 * level, then restores play counters from player settings. Stage records (best time, stars, lock
 * and first-finish flags) are not cached: each read or write goes to player settings under a key
 * built from the format fields and the level and stage ids. CareerBegin picks a game mode from the
 * stage's match type, counts the play and hands a per-mode data object to the game controller.
 * Unlock-all listeners are called under a flag that defers removals until the loop ends.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class CareerManager
{
	/// <summary>
	/// A stage counts as passed when its stored star count is at least this value; with 1, any
	/// stage holding one or more stars passes.
	/// </summary>
	public readonly int FINISH_NEED_STAR_COUNT = 1;

	private readonly string CAREER_MATCH_RESULT_SUCC = "CAREER_MATCH_RESULT_SUCC";

	private readonly string CAREER_MATCH_RESULT_FAIL = "CAREER_MATCH_RESULT_FAIL";

	/// <summary>
	/// The per-stage key formats are filled with the level id then the stage id. Changing any of
	/// these strings makes saved progress under the old keys unreadable.
	/// </summary>
	private readonly string CAREER_TIME_PATH = "Career_{0}_{1}_TIME";

	private readonly string CAREER_STAR_PATH = "Career_{0}_{1}_STAR";

	private readonly string CAREER_LOCK_PATH = "Career_{0}_{1}_LOCK";

	/// <summary>
	/// Career-level lock key, filled with the level id only, unlike the per-stage lock key above.
	/// </summary>
	private readonly string CAREER_LOCK = "Career_{0}_LOCK";

	private readonly string CAREER_FIRST_FINISH = "Career_{0}_First_Finish";

	[NonSerialized]
	public const int MAX_CAREER = 5;

	private readonly string CAREER_FIRST_LEVEL_LOSE = "First_Lose_Count";

	private readonly string LOSE_FIRST_GAME = "LoseFirstGame";

	private readonly string TOTAL_PLAY = "Career_Total_Play";

	[NonSerialized]
	private static CareerManager mInstance;

	/// <summary>
	/// Filled once by LoadTable during construction, keyed by CareerData.mLevel; GetCareer returns
	/// null for any level that failed to load.
	/// </summary>
	private Dictionary<int, CareerData> mDictLevel = new Dictionary<int, CareerData>();

	private readonly string CONFIG_PATH = "config/Career/Career_";

	/// <summary>
	/// The stage most recently started; CareerBegin sets it after dispatching the match.
	/// </summary>
	private CareerChildData mLastChanllengeData;

	private List<IUnlockAllLevel> mNotifyList = new List<IUnlockAllLevel>();

	/// <summary>
	/// Listeners unregistered while mLockNotify is set wait here, so mNotifyList is not changed
	/// during the notify loop; EndNotify applies them.
	/// </summary>
	private List<IUnlockAllLevel> mPendingDelList = new List<IUnlockAllLevel>();

	private bool mLockNotify;

	private bool mRemindUnlock;

	/// <summary>
	/// Level id whose first-finish reward is waiting; 0 means nothing is waiting, matching the rule
	/// that level 0 never counts as first-finished.
	/// </summary>
	private int mRemindFirstFinish;

	private int mLoseFirstTime;

	private int mTotalPlay;

	/// <summary>
	/// Four counters, one per match kind: index 0 normal speed, 1 survival, 2 eliminate, 3 against.
	/// The update methods stop each at 255.
	/// </summary>
	private byte[] mFirstLoseLevelCount = new byte[4];

	private byte[] mMatchResultSucc = new byte[4];

	private byte[] mMatchResultFail = new byte[4];

	/// <summary>
	/// Tables load first, then the counters. Each stored byte array replaces the four-zero default
	/// only when settings return one, so a fresh install keeps the defaults.
	/// </summary>
	public CareerManager()
	{
		SystemCaller.Instance().Log("========== During HotBloodRacing Init 001_001==========");
		LoadTable();

		SystemCaller.Instance().Log("========== During HotBloodRacing Init 001_002==========");

		mLoseFirstTime = PlayerSettingsManager.Instance().GetInt(LOSE_FIRST_GAME, 0);
		
		SystemCaller.Instance().Log("========== During HotBloodRacing Init 001_003==========");
		
		mTotalPlay = PlayerSettingsManager.Instance().GetInt(TOTAL_PLAY, 0);

		SystemCaller.Instance().Log("========== During HotBloodRacing Init 001_004==========");

		byte[] firstLoseLevelCount = PlayerSettingsManager.Instance().GetByteArray(CAREER_FIRST_LEVEL_LOSE);
		if (firstLoseLevelCount != null)
		{
			mFirstLoseLevelCount = firstLoseLevelCount;
		}

		SystemCaller.Instance().Log("========== During HotBloodRacing Init 001_005==========");

		byte[] matchResultSucc = PlayerSettingsManager.Instance().GetByteArray(CAREER_MATCH_RESULT_SUCC);
		if (matchResultSucc != null)
		{
			mMatchResultSucc = matchResultSucc;
		}
		byte[] matchResultFail = PlayerSettingsManager.Instance().GetByteArray(CAREER_MATCH_RESULT_FAIL);
		if (matchResultFail != null)
		{
			mMatchResultFail = matchResultFail;
		}
	}

	/// <summary>
	/// Created lazily on first call, which also triggers the table load and settings reads in the
	/// constructor.
	/// </summary>
	public static CareerManager Instance()
	{
		if (mInstance == null)
		{
			mInstance = new CareerManager();
		}
		return mInstance;
	}

	public virtual byte[] GetMatchResultSuccCount()
	{
		return mMatchResultSucc;
	}

	/// <summary>
	/// Adds one to the slot for the match kind, holding at 255 (255 stays 255), then writes and
	/// saves the array. Unlisted types return before the write, so nothing is saved.
	/// </summary>
	public virtual void UpdateMatchResultSucc(EMATCH_TYPE type)
	{
		switch (type)
		{
			case EMATCH_TYPE.NormalSpeed:
				mMatchResultSucc[0] = (byte)((mMatchResultSucc[0] >= byte.MaxValue) ? mMatchResultSucc[0] : (mMatchResultSucc[0] + 1));
				break;
			case EMATCH_TYPE.Survival:
				mMatchResultSucc[1] = (byte)((mMatchResultSucc[1] >= byte.MaxValue) ? mMatchResultSucc[1] : (mMatchResultSucc[1] + 1));
				break;
			case EMATCH_TYPE.Eliminate:
				mMatchResultSucc[2] = (byte)((mMatchResultSucc[2] >= byte.MaxValue) ? mMatchResultSucc[2] : (mMatchResultSucc[2] + 1));
				break;
			case EMATCH_TYPE.Against:
				mMatchResultSucc[3] = (byte)((mMatchResultSucc[3] >= byte.MaxValue) ? mMatchResultSucc[3] : (mMatchResultSucc[3] + 1));
				break;
			default:
				return;
		}
		PlayerSettingsManager.Instance().SetByteArray(CAREER_MATCH_RESULT_SUCC, mMatchResultSucc);
		PlayerSettingsManager.Instance().Save();
	}

	public virtual byte[] GetMatchResultFailCount()
	{
		return mMatchResultFail;
	}

	/// <summary>
	/// Same slot mapping and 255 ceiling as UpdateMatchResultSucc, applied to the failure counters.
	/// </summary>
	public virtual void UpdateMatchResultFail(EMATCH_TYPE type)
	{
		switch (type)
		{
			case EMATCH_TYPE.NormalSpeed:
				mMatchResultFail[0] = (byte)((mMatchResultFail[0] >= byte.MaxValue) ? mMatchResultFail[0] : (mMatchResultFail[0] + 1));
				break;
			case EMATCH_TYPE.Survival:
				mMatchResultFail[1] = (byte)((mMatchResultFail[1] >= byte.MaxValue) ? mMatchResultFail[1] : (mMatchResultFail[1] + 1));
				break;
			case EMATCH_TYPE.Eliminate:
				mMatchResultFail[2] = (byte)((mMatchResultFail[2] >= byte.MaxValue) ? mMatchResultFail[2] : (mMatchResultFail[2] + 1));
				break;
			case EMATCH_TYPE.Against:
				mMatchResultFail[3] = (byte)((mMatchResultFail[3] >= byte.MaxValue) ? mMatchResultFail[3] : (mMatchResultFail[3] + 1));
				break;
			default:
				return;
		}
		PlayerSettingsManager.Instance().SetByteArray(CAREER_MATCH_RESULT_FAIL, mMatchResultFail);
		PlayerSettingsManager.Instance().Save();
	}

	public virtual byte[] GetLoseFirstGameLevelCount()
	{
		return mFirstLoseLevelCount;
	}

	/// <summary>
	/// The total loss count is always incremented and written. The per-level slot changes only when
	/// lvlIndex falls inside the array and the slot is below 255.
	/// </summary>
	public virtual void UpdateLoseFirstGame(int lvlIndex)
	{
		PlayerSettingsManager.Instance().SetInt(LOSE_FIRST_GAME, ++mLoseFirstTime);
		if (mFirstLoseLevelCount.Length > lvlIndex && mFirstLoseLevelCount[lvlIndex] + 1 <= byte.MaxValue)
		{
			mFirstLoseLevelCount[lvlIndex] = (byte)(mFirstLoseLevelCount[lvlIndex] + 1);
			PlayerSettingsManager.Instance().SetByteArray(CAREER_FIRST_LEVEL_LOSE, mFirstLoseLevelCount);
		}
	}

	/// <summary>
	/// Increments the in-memory total and writes it to settings under TOTAL_PLAY.
	/// </summary>
	public virtual void UpdateCareerPlay()
	{
		PlayerSettingsManager.Instance().SetInt(TOTAL_PLAY, ++mTotalPlay);
	}

	/// <summary>
	/// Clamps the int counter into a byte; for example, 300 plays reads as 255.
	/// </summary>
	public virtual byte GetTotoalPlay()
	{
		return (mTotalPlay > 255) ? byte.MaxValue : ((byte)mTotalPlay);
	}

	public virtual byte GetLoseFirstGame()
	{
		return (mLoseFirstTime > 255) ? byte.MaxValue : ((byte)mLoseFirstTime);
	}

	/// <summary>
	/// Duplicate registrations are ignored, so each listener is called at most once per
	/// notification.
	/// </summary>
	public virtual void RegisterNotify(IUnlockAllLevel notify)
	{
		if (!mNotifyList.Contains(notify))
		{
			mNotifyList.Add(notify);
		}
	}

	/// <summary>
	/// Outside a notification the listener is removed at once. During one it is queued once in
	/// mPendingDelList.
	/// </summary>
	public virtual void UnRegisterNotify(IUnlockAllLevel notify)
	{
		if (!mLockNotify)
		{
			if (mNotifyList.Contains(notify))
			{
				mNotifyList.Remove(notify);
			}
		}
		else if (!mPendingDelList.Contains(notify))
		{
			mPendingDelList.Add(notify);
		}
	}

	/// <summary>
	/// Builds "mode name:map description" and appends a second line when a test drive is available.
	/// A stage of unknown match type gives an empty mode name, so the toast starts with the colon.
	/// </summary>
	public virtual void ShowMatchToast(CareerChildData ccd)
	{
		if (ccd == null)
		{
			return;
		}
		string toast = GetModeName(ccd.mMatchType) + ":" + ccd.mMapDesc;
		if (TestDriveManager.Instance().GetCurrentCanTestDrive())
		{
			toast += "\n" + GameMessageManager.Instance().GetString(1125);
		}
		SystemCaller.Instance().CreateToast(toast);
	}

	/// <summary>
	/// Maps controller modes 9, 10 and 11 to match types 1, 2 and 3; any other value gives 0.
	/// </summary>
	public virtual int ChangeGCModeToMatchType(int mode)
	{
		switch (mode)
		{
			case 9:
				return 1;
			case 10:
				return 2;
			case 11:
				return 3;
		}
		return 0;
	}

	/// <summary>
	/// Match types 1 and 4 both start a speed race. Unknown types give NotPlaying, which
	/// CareerBegin's dispatch does not handle, so no match starts.
	/// </summary>
	public virtual EGameCtrlMode GetGCModeByMatchType(int type)
	{
		switch (type)
		{
			case 1:
			case 4:
				return EGameCtrlMode.Speed;
			case 2:
				return EGameCtrlMode.Survival;
			case 3:
				return EGameCtrlMode.KnockOut;
			default:
				return EGameCtrlMode.NotPlaying;
		}
	}

	public virtual void SetLastCareerChildData(CareerChildData data)
	{
		mLastChanllengeData = data;
	}

	public virtual CareerChildData GetLastCareerChildData()
	{
		return mLastChanllengeData;
	}

	/// <summary>
	/// Each match type reads its own message string; unknown types give an empty string.
	/// </summary>
	public virtual string GetModeName(int type)
	{
		switch (type)
		{
			case 1:
				return GameMessageManager.Instance().GetString(1021);
			case 4:
				return GameMessageManager.Instance().GetString(1022);
			case 2:
				return GameMessageManager.Instance().GetString(1023);
			case 3:
				return GameMessageManager.Instance().GetString(1024);
			default:
				return string.Empty;
		}
	}

	/// <summary>
	/// The stored flag falls back to true, so a level is "first finish" until SetFirsitFinish
	/// writes false. Level 0 always reads false.
	/// </summary>
	public virtual bool IsFirsitFinish(int levelId)
	{
		return (levelId == 0) ? false : PlayerSettingsManager.Instance().GetBoolean(StringEx.ComposeString(CAREER_FIRST_FINISH, new int[1] { levelId }), true);
	}

	/// <summary>
	/// Writes false for the level, which makes IsFirsitFinish false from then on; level 0 is
	/// ignored.
	/// </summary>
	public virtual void SetFirsitFinish(int levelId)
	{
		if (levelId != 0)
		{
			PlayerSettingsManager.Instance().SetBoolean(StringEx.ComposeString(CAREER_FIRST_FINISH, new int[1] { levelId }), false);
		}
	}

	/// <summary>
	/// Returns the -1 fallback when no time is stored for the stage.
	/// </summary>
	public virtual float GetBestTime(int levelId, int childId)
	{
		return PlayerSettingsManager.Instance().GetFloat(StringEx.ComposeString(CAREER_TIME_PATH, new int[2] { levelId, childId }), -1f);
	}

	public virtual int GetStarCount(int levelId, int childId)
	{
		return PlayerSettingsManager.Instance().GetInt(StringEx.ComposeString(CAREER_STAR_PATH, new int[2] { levelId, childId }));
	}

	/// <summary>
	/// Returns false on the first stage below the star threshold. Null entries are not counted, so
	/// any null entry also gives false through the final count check.
	/// </summary>
	public virtual bool IsFinishCareer(int levelId)
	{
		CareerData career = GetCareer(levelId);
		if (career != null && career.mChildData != null)
		{
			int passedCount = 0;
			CareerChildData[] children = career.mChildData;
			int childCount = children.Length;
			for (int i = 0; i < childCount; i++)
			{
				CareerChildData childData = children[i];
				if (childData != null)
				{
					if (FINISH_NEED_STAR_COUNT > GetStarCount(levelId, childData.mChildId))
					{
						return false;
					}
					passedCount++;
				}
			}
			return childCount == passedCount;
		}
		return false;
	}

	public virtual void CheckCarBag(CareerChildData data, bool isWin)
	{
	}

	/// <summary>
	/// Stage 0 always reads unlocked; other stages read their stored flag.
	/// </summary>
	public virtual bool GetCareerChildIsLock(int levelId, int childId)
	{
		return (childId == 0) ? false : PlayerSettingsManager.Instance().GetBoolean(StringEx.ComposeString(CAREER_LOCK_PATH, new int[2] { levelId, childId }));
	}

	/// <summary>
	/// Career 1 always reads unlocked; other careers read their stored career-level flag.
	/// </summary>
	public virtual bool GetCareerIsLock(int levelId)
	{
		return (1 == levelId) ? false : PlayerSettingsManager.Instance().GetBoolean(StringEx.ComposeString(CAREER_LOCK, new int[1] { levelId }));
	}

	/// <summary>
	/// Counts stages meeting the star threshold, skipping null entries; an unknown level gives 0.
	/// </summary>
	public virtual int GetCareerChildPassCount(int levelId)
	{
		int passCount = 0;
		CareerData career = GetCareer(levelId);
		if (career != null)
		{
			CareerChildData[] children = career.mChildData;
			int childCount = children.Length;
			for (int i = 0; i < childCount; i++)
			{
				CareerChildData careerChildData = children[i];
				if (careerChildData != null && FINISH_NEED_STAR_COUNT <= GetStarCount(levelId, careerChildData.mChildId))
				{
					passCount++;
				}
			}
		}
		return passCount;
	}

	public virtual CareerData GetCareer(int levelId)
	{
		return (!mDictLevel.ContainsKey(levelId)) ? null : mDictLevel[levelId];
	}

	/// <summary>
	/// If ccd is the last stage, the next career is unlocked instead. For example, with mChildCount
	/// 5, stage 4 unlocks the next career, while stage 2 clears stage 3's stored flag and its
	/// in-memory flag, then saves.
	/// </summary>
	public virtual void UnlockNextMap(CareerChildData ccd)
	{
		if (ccd == null)
		{
			return;
		}
		CareerData career = GetCareer(ccd.mCareerLevel);
		if (career == null)
		{
			return;
		}
		if (ccd.mChildId == career.mChildCount - 1)
		{
			UnlockNextCareer(career);
			return;
		}
		PlayerSettingsManager.Instance().SetBoolean(StringEx.ComposeString(CAREER_LOCK_PATH, new int[2]
		{
			ccd.mCareerLevel,
			ccd.mChildId + 1
		}), false);
		career.mChildData[ccd.mChildId + 1].mIsLock = false;
		PlayerSettingsManager.Instance().Save();
	}

	/// <summary>
	/// Walks levels 1 to 5 and writes each career flag even when that career did not load. Loaded
	/// careers also clear every stage flag in memory and in settings. Listeners are notified after
	/// the save.
	/// </summary>
	public virtual void UnLockAllCareer()
	{
		for (int i = 0; i < 5; i++)
		{
			PlayerSettingsManager.Instance().SetBoolean(StringEx.ComposeString(CAREER_LOCK, new int[1] { i + 1 }), false);
			CareerData career = GetCareer(i + 1);
			if (career != null)
			{
				career.mIsLock = false;
				for (int j = 0; j < career.mChildCount; j++)
				{
					career.mChildData[j].mIsLock = false;
					PlayerSettingsManager.Instance().SetBoolean(StringEx.ComposeString(CAREER_LOCK_PATH, new int[2] { i + 1, j }), false);
				}
			}
		}
		PlayerSettingsManager.Instance().Save();
		NotifyUnlockAllCareer();
	}

	/// <summary>
	/// Returns the zero-based index of the first locked career, which equals the number of unlocked
	/// careers before it. For example, careers 1 and 2 open and 3 locked gives 2; no locked career
	/// gives 5.
	/// </summary>
	public virtual byte GetLastUnlockChapter()
	{
		for (int i = 0; i < 5; i++)
		{
			if (GetCareerIsLock(i + 1))
			{
				return Convert.ToByte(i);
			}
		}
		return Convert.ToByte(5);
	}

	public virtual CareerData GetNextCareerData(CareerData cd)
	{
		// Null input gives null; otherwise this looks up the career numbered one above cd.mLevel.
		return (cd == null) ? null : GetNextCareerData(cd.mLevel);
	}

	public virtual CareerData GetNextCareerData(int cdId)
	{
		return GetCareer(cdId + 1);
	}

	/// <summary>
	/// Unlocks the career numbered one higher in memory and in settings; there is no change when
	/// none is loaded above cd.
	/// </summary>
	public virtual void UnlockNextCareer(CareerData cd)
	{
		if (cd != null)
		{
			CareerData careerData = GetCareer(cd.mLevel + 1);
			if (careerData != null)
			{
				careerData.mIsLock = false;
				PlayerSettingsManager.Instance().SetBoolean(StringEx.ComposeString(CAREER_LOCK, new int[1] { careerData.mLevel }), false);
				PlayerSettingsManager.Instance().Save();
			}
		}
	}

	/// <summary>
	/// The stored best time is truncated to int, so the -1 fallback reads as no record and any time
	/// is stored. Otherwise the new time is stored only when smaller. For example, 40.1 replaces
	/// 42.7. Stars are written only when higher than stored, and settings are saved only when
	/// something changed.
	/// </summary>
	public virtual void SaveCareer(CareerChildData ccd, float time, int star)
	{
		if (ccd == null)
		{
			return;
		}
		bool changed = false;
		int bestTime = (int)GetBestTime(ccd.mCareerLevel, ccd.mChildId);
		if (bestTime <= 0)
		{
			PlayerSettingsManager.Instance().SetFloat(StringEx.ComposeString(CAREER_TIME_PATH, new int[2] { ccd.mCareerLevel, ccd.mChildId }), time);
			changed = true;
		}
		else if (time < GetBestTime(ccd.mCareerLevel, ccd.mChildId))
		{
			PlayerSettingsManager.Instance().SetFloat(StringEx.ComposeString(CAREER_TIME_PATH, new int[2] { ccd.mCareerLevel, ccd.mChildId }), time);
			changed = true;
		}
		if (star > GetStarCount(ccd.mCareerLevel, ccd.mChildId))
		{
			PlayerSettingsManager.Instance().SetInt(StringEx.ComposeString(CAREER_STAR_PATH, new int[2] { ccd.mCareerLevel, ccd.mChildId }), star);
			changed = true;
		}
		if (changed)
		{
			PlayerSettingsManager.Instance().Save();
		}
	}

	public virtual CareerChildData GetChildData(int careerId, int lvlId)
	{
		CareerData career = GetCareer(careerId);
		if (career != null)
		{
			// Returns the stage at the given index, the last stage included.
			return career.mChildData[lvlId];
		}
		return null;
	}

	/// <summary>
	/// Returns null for the last stage, for null input, or when its career is not loaded; otherwise
	/// returns the entry at mChildId + 1.
	/// </summary>
	public virtual CareerChildData GetNextChildData(CareerChildData curChildData)
	{
		if (curChildData == null)
		{
			return null;
		}
		CareerData career = GetCareer(curChildData.mCareerLevel);
		if (career != null)
		{
			return (career.mChildCount - 1 == curChildData.mChildId) ? null : career.mChildData[curChildData.mChildId + 1];
		}
		return null;
	}

	/// <summary>
	/// Only packages the arguments for a later CareerBegin, with mType fixed at 0.
	/// </summary>
	public virtual ChanllengeData CareerChanllengeForPage(int mathcType, CareerChildData ccd, LevelData levelData)
	{
		ChanllengeData chanllengeData = new ChanllengeData();
		chanllengeData.mType = 0;
		chanllengeData.mathcType = mathcType;
		chanllengeData.ccd = ccd;
		chanllengeData.levelData = levelData;
		return chanllengeData;
	}

	/// <summary>
	/// Starts the match at once and always returns null.
	/// </summary>
	public virtual ChanllengeData CareerChanllenge(int mathcType, CareerChildData ccd, LevelData levelData)
	{
		CareerBegin(CareerChanllengeForPage(mathcType, ccd, levelData));
		return null;
	}

	/// <summary>
	/// A running match is aborted before the new mode is set. The play counter rises even when the
	/// match type maps to NotPlaying and nothing launches; the stage is recorded as last-started in
	/// every case.
	/// </summary>
	public virtual void CareerBegin(ChanllengeData cd)
	{
		if (cd == null)
		{
			return;
		}
		if (Singleton<GameCtrlManager>.Instance().GetCurMode() != EGameCtrlMode.NotPlaying)
		{
			Singleton<GameCtrlManager>.Instance().AbortNowMatch();
		}
		EGameCtrlMode mode = GetGCModeByMatchType(cd.mathcType);
		Singleton<GameCtrlManager>.Instance().GetDataMainMenu().SetMode(mode);
		UpdateCareerPlay();
		switch (mode)
		{
			case EGameCtrlMode.Speed:
				DoNormalSpeed(cd.ccd, cd.levelData);
				break;
			case EGameCtrlMode.KnockOut:
				DoEliminate(cd.ccd, cd.levelData);
				break;
			case EGameCtrlMode.Survival:
				DoSurvival(cd.ccd, cd.levelData);
				break;
		}
		SetLastCareerChildData(cd.ccd);
	}

	/// <summary>
	/// Chooses which reminder text the dialog shows, based on IsTel.
	/// </summary>
	public virtual void PurchaseUnlockAllMap()
	{
		if (PlayerRankerManager.Instance().IsTel())
		{
			PurchaseUnlockAllMap(1232);
		}
		else
		{
			PurchaseUnlockAllMap(1026);
		}
	}

	/// <summary>
	/// Title and extra text also switch on IsTel. The dialog opens only when the buy page exists
	/// and is hidden; confirming calls PurchaseAllMap.
	/// </summary>
	public virtual void PurchaseUnlockAllMap(int remindMsgId)
	{
		CallSysDialog callSysDialog = new CallSysDialog();
		if (PlayerRankerManager.Instance().IsTel())
		{
			callSysDialog.mTitle = GameMessageManager.Instance().GetString(1231);
		}
		else
		{
			callSysDialog.mTitle = GameMessageManager.Instance().GetString(1025);
		}
		callSysDialog.mText = GameMessageManager.Instance().GetString(remindMsgId);
		callSysDialog.mExText = GameMessageManager.Instance().GetString(1124);
		callSysDialog.mExText = ((!PlayerRankerManager.Instance().IsTel()) ? GameMessageManager.Instance().GetString(1124) : GameMessageManager.Instance().GetString(1238));
		callSysDialog.mCancelText = GameMessageManager.Instance().GetString(1028);
		callSysDialog.mOKCallBack = PurchaseAllMap;
		UipBuyItems uipBuyItems = (UipBuyItems)Singleton<UiManager>.Instance().GetUiPage(typeof(UipBuyItems));
		if ((bool)uipBuyItems && !uipBuyItems.IsVisible())
		{
			uipBuyItems.CreateWindow(callSysDialog, false, 2);
		}
	}

	/// <summary>
	/// Clears the flag set by RemindUnlock; IsNeedRemind reports it.
	/// </summary>
	public virtual void Reminded()
	{
		mRemindUnlock = false;
	}

	public virtual bool IsNeedRemind()
	{
		return mRemindUnlock;
	}

	public virtual void RemindUnlock()
	{
		mRemindUnlock = true;
	}

	public virtual bool IsNeedRemindFinish()
	{
		return mRemindFirstFinish != 0;
	}

	/// <summary>
	/// Queues a level for RemindFirstFinish; passing 0 is the same as FinishReminded.
	/// </summary>
	public virtual void RemindFinish(int lvlId)
	{
		mRemindFirstFinish = lvlId;
	}

	public virtual void FinishReminded()
	{
		mRemindFirstFinish = 0;
	}

	/// <summary>
	/// Shows the talk page if it is available, then grants the reward only while the level still
	/// reads as first finish. The flag is cleared before money and fragments are added, so the
	/// reward is granted once. If fleet parameters are missing, the level is already marked but
	/// stays queued.
	/// </summary>
	public virtual void RemindFirstFinish()
	{
		if (mRemindFirstFinish == 0)
		{
			return;
		}
		UipTalking uipTalking = (UipTalking)Singleton<UiManager>.Instance().GetUiPage(typeof(UipTalking));
		if ((bool)uipTalking && !uipTalking.IsVisible())
		{
			uipTalking.RemindFinishLevel(mRemindFirstFinish);
		}
		if (!Instance().IsFirsitFinish(mRemindFirstFinish))
		{
			Debug.LogWarning("Not FinishReminded Found");
			FinishReminded();
			return;
		}
		Instance().SetFirsitFinish(mRemindFirstFinish);
		FleetDataParam fleetDataParam = StroyManager.Instance().GetFleetDataParam(mRemindFirstFinish);
		if (fleetDataParam == null)
		{
			Debug.LogWarning("Not DataParam Found");
			return;
		}
		CallSysDialog callSysDialog = new CallSysDialog();
		callSysDialog.mTitle = GameMessageManager.Instance().GetString(1019);
		callSysDialog.mText = StringEx.ComposeString(GameMessageManager.Instance().GetString(1018), fleetDataParam.mFleetName, fleetDataParam.mPassAward + fleetDataParam.mPassReward, fleetDataParam.mPassRewardFragment);
		callSysDialog.mOKText = GameMessageManager.Instance().GetString(1020);
		WalletManager.Instance().MoneyAddition(fleetDataParam.mPassReward);
		FragmentManager.Instance().AddFragmentCnt(fleetDataParam.mPassRewardFragment);
		FinishReminded();
		SystemCaller.Instance().CreateWarningDialog(callSysDialog);
	}

	/// <summary>
	/// Orders the fixed purchase item and returns true to the dialog callback.
	/// </summary>
	private bool PurchaseAllMap(object obj)
	{
		int id = 30001;
		PurchaseManager.Instance().OrderItem(id);
		return true;
	}

	/// <summary>
	/// Does nothing unless both arguments are non-null; the lap count comes from the stage, and the
	/// AI setup comes from its level data.
	/// </summary>
	public virtual void DoNormalSpeed(CareerChildData ccd, LevelData levelData)
	{
		if (ccd != null && levelData != null)
		{
			NormalSpeedGameData normalSpeedGameData = new NormalSpeedGameData();
			GameCtrlData gameCtrlData = new GameCtrlData();
			normalSpeedGameData.mTotalLap = ccd.mLap;
			normalSpeedGameData.mAiCount = ccd.mCareerLevelData.mAiCount;
			normalSpeedGameData.mAiCarList = ccd.mCareerLevelData.mAiCarList;
			normalSpeedGameData.mAiCharaList = ccd.mCareerLevelData.mAiCharaList;
			normalSpeedGameData.mAiParam = ccd.mCareerLevelData.mAiSpeed;
			normalSpeedGameData.mAiParam2 = ccd.mCareerLevelData.mAiBehindAdd;
			normalSpeedGameData.mIsStoryMode = true;
			normalSpeedGameData.mCCD = ccd;
			gameCtrlData.SetObject("NormalSpeed", normalSpeedGameData);
			if (!Singleton<GameCtrlManager>.Instance().BeginNewMatch(levelData, gameCtrlData))
			{
				Debug.Log(RuntimeServices.op_Addition("Cant start Match-", levelData.GetLevelID()));
			}
		}
	}

	/// <summary>
	/// Unlike the speed race, laps and both timers are fixed here rather than read from the stage.
	/// There is no null check, so ccd and its level data must be present.
	/// </summary>
	private void DoEliminate(CareerChildData ccd, LevelData levelData)
	{
		GameCtrlData gameCtrlData = new GameCtrlData();
		EliminateGameData eliminateGameData = new EliminateGameData();
		eliminateGameData.mTotalLap = 15;
		eliminateGameData.mAiCount = ccd.mCareerLevelData.mAiCount;
		eliminateGameData.mAiCarList = ccd.mCareerLevelData.mAiCarList;
		eliminateGameData.mAiCharaList = ccd.mCareerLevelData.mAiCharaList;
		eliminateGameData.mAiParam = ccd.mCareerLevelData.mAiSpeed;
		eliminateGameData.mAiParam2 = ccd.mCareerLevelData.mAiBehindAdd;
		eliminateGameData.mWarmUpTime = 20f;
		eliminateGameData.mCheckTime = 20f;
		eliminateGameData.mIsStoryMode = true;
		eliminateGameData.mCCD = ccd;
		gameCtrlData.SetObject("Eliminate", eliminateGameData);
		if (!Singleton<GameCtrlManager>.Instance().BeginNewMatch(levelData, gameCtrlData))
		{
			Debug.Log(RuntimeServices.op_Addition("Cant start Match-", levelData.GetLevelID()));
		}
	}

	/// <summary>
	/// The survival time limit is the third entry of the stage's mTime array, which must therefore
	/// hold at least three values.
	/// </summary>
	private void DoSurvival(CareerChildData ccd, LevelData levelData)
	{
		GameCtrlData gameCtrlData = new GameCtrlData();
		SurvivalGameData survivalGameData = new SurvivalGameData();
		survivalGameData.mTotalLap = ccd.mLap;
		survivalGameData.mIsStoryMode = true;
		survivalGameData.mTotalTime = ccd.mTime[2];
		survivalGameData.mCCD = ccd;
		gameCtrlData.SetObject("Survival", survivalGameData);
		if (!Singleton<GameCtrlManager>.Instance().BeginNewMatch(levelData, gameCtrlData))
		{
			Debug.Log(RuntimeServices.op_Addition("Cant start Match-", levelData.GetLevelID()));
		}
	}

	/// <summary>
	/// Loads careers 1 to 5 from CONFIG_PATH with the career number appended.
	/// </summary>
	private void LoadTable()
	{
		for (int i = 0; i < 5; i++)
		{
			LoadNewConfig(RuntimeServices.op_Addition(CONFIG_PATH, (object)(i + 1)), i + 1);
		}
	}

	/// <summary>
	/// Each stage takes five line groups: match type, direction, start point and director; map id,
	/// name, description and recommended score; lap and three times; the AI block; then the reward
	/// count and rewards. A stage with no level data or zero rewards is not added, so the array can
	/// hold fewer than childCount entries.
	/// </summary>
	private bool LoadCareerChildData(int careerId, CareerData cd, Csv csv, int childCount)
	{
		if (cd == null || csv == null)
		{
			return false;
		}
		List<CareerChildData> childList = new List<CareerChildData>();
		for (int i = 0; i < childCount; i++)
		{
			CareerChildData careerChildData = new CareerChildData();
			careerChildData.mCareerLevel = careerId;
			careerChildData.mChildId = i;
			careerChildData.mIsLock = ((i != 0) ? GetCareerChildIsLock(careerId, i) : false);
			careerChildData.mMatchType = csv.ReadInt();
			careerChildData.mIsForward = Convert.ToBoolean(csv.ReadInt());
			careerChildData.mStartAtPoint = csv.ReadInt();
			careerChildData.mDirectorId = csv.ReadInt();
			csv.NextLine();
			careerChildData.mMapId = csv.ReadInt();
			careerChildData.mMapName = csv.ReadString();
			careerChildData.mMapDesc = csv.ReadString();
			careerChildData.mRecommandScores = csv.ReadInt();
			csv.NextLine();
			careerChildData.mLap = csv.ReadInt();
			for (int j = 0; j < 3; j++)
			{
				careerChildData.mTime[j] = csv.ReadFloat();
			}
			csv.NextLine();
			careerChildData.mCareerLevelData = LoadCareerLevelData(csv);
			if (careerChildData.mCareerLevelData == null)
			{
				Debug.LogError("Missing Career LevelData");
				continue;
			}
			careerChildData.mRewardCount = csv.ReadInt();
			if (careerChildData.mRewardCount == 0)
			{
				Debug.LogError("Missing Career Reward");
				continue;
			}
			csv.NextLine();
			careerChildData.mReward = new int[careerChildData.mRewardCount];
			for (int k = 0; k < careerChildData.mRewardCount; k++)
			{
				careerChildData.mReward[k] = csv.ReadInt();
			}
			csv.NextLine();
			childList.Add(careerChildData);
		}
		cd.mChildData = childList.ToArray();
		return true;
	}

	/// <summary>
	/// One line gives the AI count, then each AI has a line of car, character, speed and behind-add
	/// (1 passed as its fallback). A count of 0 returns at once, leaving the AI arrays unallocated
	/// here.
	/// </summary>
	private CareerLevelData LoadCareerLevelData(Csv csv)
	{
		if (csv == null)
		{
			return null;
		}
		CareerLevelData careerLevelData = new CareerLevelData();
		careerLevelData.mAiCount = csv.ReadInt();
		csv.NextLine();
		if (careerLevelData.mAiCount == 0)
		{
			return careerLevelData;
		}
		careerLevelData.mAiSpeed = new float[careerLevelData.mAiCount];
		careerLevelData.mAiCarList = new int[careerLevelData.mAiCount];
		careerLevelData.mAiCharaList = new int[careerLevelData.mAiCount];
		careerLevelData.mAiBehindAdd = new float[careerLevelData.mAiCount];
		for (int i = 0; i < careerLevelData.mAiCount; i++)
		{
			careerLevelData.mAiCarList[i] = csv.ReadInt();
			careerLevelData.mAiCharaList[i] = csv.ReadInt();
			careerLevelData.mAiSpeed[i] = csv.ReadFloat();
			careerLevelData.mAiBehindAdd[i] = csv.ReadFloat(1f);
			csv.NextLine();
		}
		return careerLevelData;
	}

	/// <summary>
	/// The begin and end calls bracket the loop so listeners can unregister themselves from inside
	/// OnUnlockAllLevel.
	/// </summary>
	private void NotifyUnlockAllCareer()
	{
		BeginNotify();
		for (int i = 0; i < mNotifyList.Count; i++)
		{
			mNotifyList[i].OnUnlockAllLevel();
		}
		EndNotify();
	}

	private void BeginNotify()
	{
		mLockNotify = true;
	}

	/// <summary>
	/// Clears the flag first, then removes every queued listener that is still registered.
	/// </summary>
	private void EndNotify()
	{
		mLockNotify = false;
		if (mPendingDelList.Count > 0)
		{
			for (int i = 0; i < mPendingDelList.Count; i++)
			{
				if (mNotifyList.Contains(mPendingDelList[i]))
				{
					mNotifyList.Remove(mPendingDelList[i]);
				}
			}
			mPendingDelList.Clear();
		}
	}

	/// <summary>
	/// A config that fails to read is logged and its career is left out of mDictLevel.
	/// Dictionary.Add throws if two configs report the same mLevel.
	/// </summary>
	private void LoadNewConfig(string path, int index)
	{
		SystemCaller.Instance().Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("========== During HotBloodRacing Init 001_001_LoadNewConfig = ", path), index.ToString()));
		
		CareerData careerData = GameConfigHelper.ReadConfigForGameMatch(path, CAREER_LOCK_PATH, index);
		if (careerData == null)
		{
			DebugLog.Error(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Missing Data in ", path), "-"), (object)index));
			SystemCaller.Instance().Log("========== During HotBloodRacing Init 001_001_Missing Data in path index");
		}
		else
		{
			mDictLevel.Add(careerData.mLevel, careerData);
			SystemCaller.Instance().Log("========== During HotBloodRacing Init 001_001_LoadNewConfig End");
		}
	}
}
