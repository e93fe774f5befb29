/*
 * Keeps the client's list of activities, works out each one's state, grants rewards and tells
 * registered listeners about changes. Requests go through LoginManager.ConnectServer, and on
 * success RequestSucc sends the versioned list request. OnReceiveList replaces the list, closes
 * the connection and runs OnReceiveEnd, which refreshes every state and opens the activity page if
 * a caller asked for it. IDs of claimed activities are kept in mFinishedList and saved to player
 * settings as a '|'-joined string. Listener callbacks run under a lock flag, so unregistering
 * during a callback waits until the loop ends.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using System;
using System.Collections.Generic;

[Serializable]
public class ActivityManager : IActivityTimer {
	private readonly string ACTIVITY_FINISH_DATA_KEY;
	/// <summary>
	/// Passed to EventFreezer as the length of the freeze that suppresses repeat list requests.
	/// </summary>
	private readonly float ACTIVITY_UPDATE_INTERVAL;
	/// <summary>
	/// Period of mAutoRequestTimer, which refetches only while the list is empty.
	/// </summary>
	private readonly float AUTO_REQUEST_INTERVAL;
	[NonSerialized]
	private static ActivityManager mInstance;
	/// <summary>
	/// Set by RequestAndShowActivity. The page opens only if the request completes while this is
	/// set, and the flag is cleared on success or failure.
	/// </summary>
	private bool mWaittingShow;
	private List<ActivityUnit> mActivityList;
	private List<UInt32> mFinishedList;
	private List<IActivity> mNotifyList;
	/// <summary>
	/// Listeners unregistered during a notification loop; EndNotify removes them.
	/// </summary>
	private List<IActivity> mPendingDelList;
	private bool mLockNotify;
	/// <summary>
	/// Kept for the next ShowActivity, which hands it to the activity page.
	/// </summary>
	private IPageHideCallback mTempPageHideCallBack;
	private ActivityTimer mAutoRequestTimer;
	public ActivityManager()
	{
		ACTIVITY_FINISH_DATA_KEY = "ActivityFinishedData";
		ACTIVITY_UPDATE_INTERVAL = 300f;
		AUTO_REQUEST_INTERVAL = 30f;
		mActivityList = new List<ActivityUnit>();
		mFinishedList = new List<UInt32>();
		mNotifyList = new List<IActivity>();
		mPendingDelList = new List<IActivity>();
		mAutoRequestTimer = new ActivityTimer(this, AUTO_REQUEST_INTERVAL);
	}
	public static ActivityManager Instance()
	{
		if (mInstance == null)
		{
			mInstance = new ActivityManager();
		}
		return mInstance;
	}
	/// <summary>
	/// Clears both lists before loading, so a repeat call does not duplicate finished IDs.
	/// </summary>
	public virtual void Initialize()
	{
		mActivityList.Clear();
		mFinishedList.Clear();
		LoadActivity();
	}
	public virtual List<ActivityUnit> GetActivityList()
	{
		return mActivityList;
	}
	public virtual void RegisterNotify(IActivity notify)
	{
		if (!mNotifyList.Contains(notify))
		{
			mNotifyList.Add(notify);
		}
	}
	/// <summary>
	/// While a notification loop runs, removal is queued so the loop's index over mNotifyList stays
	/// valid.
	/// </summary>
	public virtual void UnRegisterNotify(IActivity notify)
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
	/// A null list is ignored entirely. Otherwise the old list is replaced, dropping null units and
	/// units with ID 0.
	/// </summary>
	public virtual void OnReceiveList(ActivityUnit[] list)
	{
		if (list == null)
		{
			return;
		}
		mActivityList.Clear();
		foreach (ActivityUnit unit in list)
		{
			if (unit != null && unit.mId != 0)
			{
				mActivityList.Add(unit);
			}
		}
		SystemCaller.Instance().CancelLoadingDialog();
		Singleton<NetworkManager>.Instance().EndClient();
		OnReceiveEnd();
	}
	public virtual void ShowActivity()
	{
		UipActivity activity = (Singleton<UiManager>.Instance().GetUiPage(typeof(UipActivity)) as UipActivity);
		if (activity)
		{
			activity.SetPageHideCallBack(mTempPageHideCallBack);
			activity.ShowModal();
		}
	}
	public virtual void SetPageHideCallBack(IPageHideCallback callback)
	{
		mTempPageHideCallBack = callback;
	}
	/// <summary>
	/// Returns true only when JumpToPage reports a navigation; reward handling and toasts return
	/// false.
	/// </summary>
	public virtual bool ProcessActivityAction(ActivityUnit unit)
	{
		if (unit == null)
		{
			return false;
		}
		EActivityState curState = GetActivityState(unit);
		EActvActionType actionType = unit.GetActionType();
		switch (actionType)
		{
		case EActvActionType.JumpTo:
			return JumpToPage(unit);
		case EActvActionType.AcptReward:
		case EActvActionType.JumpOrAcptReward:
			// For both reward action types, an already claimed activity gives a toast and a
			// claimable one grants the reward. Otherwise AcptReward shows a toast and
			// JumpOrAcptReward falls back to the jump.
			if (curState == EActivityState.AS_Finished)
			{
				SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(0x272D));
				break;
			}
			if (curState == EActivityState.AS_WaitForReward)
			{
				AcceptReward(unit);
				break;
			}
			if (actionType == EActvActionType.AcptReward)
			{
				SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(0x272B));
				break;
			}
			return JumpToPage(unit);
		}
		return false;
	}
	public virtual void RequestAndShowActivity(IPageHideCallback callBack)
	{
		SetPageHideCallBack(callBack);
		RequestAndShowActivity();
	}
	public virtual void RequestAndShowActivity()
	{
		mWaittingShow = true;
		RequestActivityList(true);
	}
	/// <summary>
	/// If activities are cached and the freeze is still active, the cached list is refreshed and
	/// shown without a network call. Otherwise the request starts and the freeze is set at once,
	/// before the connection's outcome is known.
	/// </summary>
	public virtual void RequestActivityList(bool showBlock)
	{
		if ((GetActivityCount() != 0) && EventFreezer.Instance().ContainsEvent(EFreezeEventType.FreezeRequestActivity))
		{
			OnReceiveEnd();
		}
		else
		{
			ConnectToDo action = new ConnectToDo();
			action.mToDo = RequestSucc;
			action.mFailToDo = RequestFail;
			LoginManager.Instance().ConnectServer(action, showBlock);
			EventFreezer.Instance().AddFreezeEvent(EFreezeEventType.FreezeRequestActivity, ACTIVITY_UPDATE_INTERVAL);
		}
	}
	public virtual EActivityState GetActivityState(ActivityUnit unit)
	{
		return ((unit == null) ? EActivityState.AS_None : unit.GetState());
	}
	/// <summary>
	/// SumLogin returns the signed days in the activity's range. The first-pay and unlock types
	/// return 1 once complete and 0 before; other types return 0.
	/// </summary>
	public virtual Int32 GetFinishedValue(ActivityUnit unit)
	{
		if (unit == null)
		{
			return 0;
		}
		switch (unit.GetActivityType())
		{
		case EActivityType.SumLogin:
			return MouthSignInManager.Instance().GetSignDaysBetween(unit.GetBeginDay(), unit.GetEndDay());

		case EActivityType.FirstPay:
		case EActivityType.UnlockCharacter:
		case EActivityType.UnlockCar:
		case EActivityType.UnlockGift:
			return ((CheckActivityFinished(unit) == false) ? 0 : 1);
		}
		return 0;
	}
	public virtual UInt32 GetActivityCount()
	{
		return (UInt32)mActivityList.Count;
	}
	/// <summary>
	/// Counts units whose stored state is AS_WaitForReward. It reads the last RefreshState result
	/// and does not re-evaluate.
	/// </summary>
	public virtual UInt32 GetWaitAcceptCount()
	{
		UInt32 tempCnt = 0;
		foreach (ActivityUnit unit in mActivityList)
		{
			if (unit.GetState() == EActivityState.AS_WaitForReward)
			{
				tempCnt += 1;
			}
		}
		return tempCnt;
	}
	public virtual void RefreshAll()
	{
		foreach (ActivityUnit unit in mActivityList)
		{
			RefreshState(unit);
		}
		NotifyActivityRefreshed();
	}
	public virtual void RefreshStateByType(EActivityType type)
	{
		foreach (ActivityUnit unit in mActivityList)
		{
			if (unit.GetActivityType() == type)
			{
				RefreshState(unit);
			}
		}
		NotifyActivityRefreshed();
	}
	public virtual void Tick(Single deltaTime)
	{
		mAutoRequestTimer.Tick(deltaTime);
	}
	/// <summary>
	/// Only the auto-request timer triggers a fetch, and only when no activities are held; the
	/// timer is reset on every expiry.
	/// </summary>
	public virtual void OnTickTimeEnd(ActivityTimer timer)
	{
		if (RuntimeServices.EqualityOperator(timer, mAutoRequestTimer) && (GetActivityCount() == 0))
		{
			RequestActivityList(false);
		}
		timer.ResetTimer();
	}
	private void RequestSucc()
	{
		if (G.GameClient_GS != null)
		{
			byte[] version = VersionManager.Instance().GetVersion();
			// Sends the four version bytes as the request payload; nothing is sent when the
			// game-server client is null.
			G.GameClient_GS.SendData(0x13ee, new C2G_GetActivityList(version[0], version[1], version[2], version[3]));
		}
	}
	private void RequestFail()
	{
		// On failure, a warning dialog appears only for a request meant to open the page. The code
		// then clears that intent and closes the loading dialog and the connection.
		if (mWaittingShow)
		{
			CallSysDialog title = new CallSysDialog {
				mTitle = GameMessageManager.Instance().GetString(0x46C),
				mText = GameMessageManager.Instance().GetString(0x272C)
			};
			SystemCaller.Instance().CreateWarningDialog(title);
		}
		mWaittingShow = false;
		SystemCaller.Instance().CancelLoadingDialog();
		Singleton<NetworkManager>.Instance().EndClient();
	}
	private void OnReceiveEnd()
	{
		RefreshAll();
		if (mWaittingShow)
		{
			ShowActivity();
			mWaittingShow = false;
		}
	}
	private bool JumpToPage(ActivityUnit unit)
	{
		if (unit == null)
		{
			return false;
		}
		// The unit's action value selects the page. Cases that navigate through PageNavigator or
		// open the chest page return true; purchase and popup cases return false. The car shop and
		// character cases set the static recommended ID before navigating so the page can read it.
		EActvJumpTo jumpPage = (EActvJumpTo)unit.GetActionValue();
		switch (jumpPage)
		{
		case EActvJumpTo.Page_Chest:
			ChestManager.Instance().ShowChestPage();
			return true;

		case EActvJumpTo.Page_Rank:
			PageNavigator.Instance().GoToPage(typeof(UipHome), typeof(UipStations));
			return true;

		case EActvJumpTo.Page_BuyGem:
			WalletManager.Instance().PurchaseGem();
			return false;

		case EActvJumpTo.Page_CarShop:
			UipCarShop.mRecommendCarId = unit.GetActivityValue();
			PageNavigator.Instance().GoToPage(typeof(UipHome), typeof(UipCarShop));
			return true;

		case EActvJumpTo.Page_Character:
			UipCharacter.mRecommendCharacterId = unit.GetActivityValue();
			PageNavigator.Instance().GoToPage(typeof(UipHome), typeof(UipCharacter));
			return true;

		case EActvJumpTo.Page_GiftLucky:
			PlayerInfoManager.Instance().ShowGiftLuckyBagPage();
			return false;

		case EActvJumpTo.Page_GiftHighCar:
			PlayerInfoManager.Instance().ShowHighCarPage();
			return false;

		case EActvJumpTo.Page_NewYearGiftBag:
			PlayerInfoManager.Instance().ShowSB();
			return false;

		case EActvJumpTo.Page_BuyNewCar:
			PlayerInfoManager.Instance().ShowCarPage();
			return false;

		case EActvJumpTo.Page_ItemBag:
			PlayerInfoManager.Instance().ShowItemBagPage();
			return false;

		case EActvJumpTo.Page_GiftRole:
			PlayerInfoManager.Instance().ShowGiftRoleBagPage();
			return false;

		case EActvJumpTo.Page_Pet:
			PageNavigator.Instance().GoToPage(typeof(UipHome), typeof(UipPetMain));
			return true;

		case EActvJumpTo.Page_SuperGift:
			PlayerInfoManager.Instance().ShowSuperGiftPage();
			return false;

		case EActvJumpTo.Page_RoleQiangGift:
			PlayerInfoManager.Instance().ShowRoleQiangGiftPage();
			return false;

		case EActvJumpTo.Page_RoleLittleBearGift:
			PlayerInfoManager.Instance().ShowRoleLittleBearGiftPage();
			return false;
		}
		return false;
	}
	private void AcceptReward(ActivityUnit unit)
	{
		if (unit == null)
		{
			return;
		}
		// Reward types and values are parallel arrays read by the same index, and a type of 0 ends
		// the list. Each granted reward appends a line to the toast text; for example, types {1,
		// 2, 0} with values {500, 10, 0} grant money and gems and build two lines.
		Int32[] rewardTypes = unit.GetRewardType();
		Int32[] rewardValues = unit.GetRewardValue();
		Int32 rewardType = 0;
		Int32 rewardValue = 0;
		string rewardDescribe = string.Empty;
		for (Int32 i = 0; i < rewardTypes.Length; i++)
		{
			rewardType = rewardTypes[i];
			rewardValue = rewardValues[i];
			if (rewardType == 0)
			{
				break;
			}
			if (!string.IsNullOrEmpty(rewardDescribe))
			{
				rewardDescribe = RuntimeServices.op_Addition(rewardDescribe, "\n");
			}
			switch (rewardType)
			{
			case 1:
				WalletManager.Instance().MoneyAddition(rewardValue);
				rewardDescribe = RuntimeServices.op_Addition(rewardDescribe, StringEx.ComposeString(GameMessageManager.Instance().GetString(0x2717), new Int32[] { rewardValue }));
				break;

			case 2:
				WalletManager.Instance().GemAddition(rewardValue);
				rewardDescribe = RuntimeServices.op_Addition(rewardDescribe, StringEx.ComposeString(GameMessageManager.Instance().GetString(0x2718), new Int32[] { rewardValue }));
				break;

			case 3:
				GarageManager.Instance().AddBuyCar(rewardValue);
				rewardDescribe = RuntimeServices.op_Addition(rewardDescribe, StringEx.ComposeString(GameMessageManager.Instance().GetString(0x2730), new string[] { Singleton<CraftDataManager>.Instance().GetCraftName(rewardValue) }));
				break;

			case 4:
				CharacterManager.Instance().UnlockCharacter(rewardValue);
				rewardDescribe = RuntimeServices.op_Addition(rewardDescribe, StringEx.ComposeString(GameMessageManager.Instance().GetString(0x2730), new string[] { CharacterManager.Instance().GetCharacterName(rewardValue) }));
				break;

			// Types 5 to 8 each add a prop, each with its own prop ID and name string.
			case 5:
				PlayerInfoManager.Instance().PropAddition(2, rewardValue);
				rewardDescribe = RuntimeServices.op_Addition(rewardDescribe, StringEx.ComposeString(GameMessageManager.Instance().GetString(0x2731), new object[] { GameMessageManager.Instance().GetString(0x3f4), rewardValue }));
				break;

			case 7:
				PlayerInfoManager.Instance().PropAddition(4, rewardValue);
				rewardDescribe = RuntimeServices.op_Addition(rewardDescribe, StringEx.ComposeString(GameMessageManager.Instance().GetString(0x2731), new object[] { GameMessageManager.Instance().GetString(0x3f6), rewardValue }));
				break;

			case 6:
				PlayerInfoManager.Instance().PropAddition(3, rewardValue);
				rewardDescribe = RuntimeServices.op_Addition(rewardDescribe, StringEx.ComposeString(GameMessageManager.Instance().GetString(0x2731), new object[] { GameMessageManager.Instance().GetString(0x3f5), rewardValue }));
				break;

			case 8:
				PlayerInfoManager.Instance().PropAddition(1, rewardValue);
				rewardDescribe = RuntimeServices.op_Addition(rewardDescribe, StringEx.ComposeString(GameMessageManager.Instance().GetString(0x2731), new object[] { GameMessageManager.Instance().GetString(0x3f3), rewardValue }));
				break;

			case 10:
				PlayerInfoManager.Instance().ChestAddition(rewardValue);
				rewardDescribe = RuntimeServices.op_Addition(rewardDescribe, StringEx.ComposeString(GameMessageManager.Instance().GetString(0x2731), new object[] { GameMessageManager.Instance().GetString(0x2732), rewardValue }));
				break;

			case 11:
				PetManager.Instance().UnlockPet((uint)rewardValue);
				rewardDescribe = RuntimeServices.op_Addition(rewardDescribe, StringEx.ComposeString(GameMessageManager.Instance().GetString(0x2730), new string[] { PetManager.Instance().GetPetInfo((uint)rewardValue).GetPetName() }));
				break;
			case 12:
				FragmentManager.Instance().AddFragmentCnt(rewardValue);
				// Fragment counts are saved right after being added.
				FragmentManager.Instance().SaveFragmentCnt();
				rewardDescribe = RuntimeServices.op_Addition(rewardDescribe, StringEx.ComposeString(GameMessageManager.Instance().GetString(0x2731), new object[] { GameMessageManager.Instance().GetString(0x4ef), rewardValue }));
				break;
			}
		}
		if (unit.GetActivityType() == EActivityType.MonthCard)
		{
			Singleton<MonthCardManager>.Instance().OnGetMCAward();
		}
		// Marking the unit finished before refreshing makes the refresh report AS_Finished for it.
		// The exception is a month card whose award is still valid, because CheckAndGetState
		// checks that first.
		OnActivityFinished(unit);
		RefreshStateByType(unit.GetActivityType());
		SystemCaller.Instance().CreateToast(rewardDescribe);
		NotifyActivityAccepted(unit);
	}
	private void NotifyActivityAccepted(ActivityUnit unit)
	{
		BeginNotify();
		for (Int32 i = 0; i < mNotifyList.Count; i += 1)
		{
			mNotifyList[i].OnActivityAccepted(unit);
		}
		EndNotify();
	}
	private void NotifyActivityRefreshed()
	{
		// Computed once before the loop, so every listener gets the same count.
		UInt32 waitAcceptCnt = GetWaitAcceptCount();
		BeginNotify();
		for (Int32 i = 0; i < mNotifyList.Count; i += 1)
		{
			mNotifyList[i].OnActivityRefreshed(waitAcceptCnt);
		}
		EndNotify();
	}
	/// <summary>
	/// Checks whether the activity's goal is met, whether or not the reward was claimed. SumLogin
	/// compares signed days with the target, FirstPay is met once the first purchase is no longer
	/// available, and the unlock types check ownership of the ID in the activity value.
	/// </summary>
	private bool CheckActivityFinished(ActivityUnit unit)
	{
		if (unit == null)
		{
			return false;
		}
		switch (unit.GetActivityType())
		{
		case EActivityType.SumLogin:
			return (MouthSignInManager.Instance().GetSignDaysBetween(unit.GetBeginDay(), unit.GetEndDay()) >= unit.GetActivityValue());

		case EActivityType.FirstPay:
			return (WalletManager.Instance().CanFristPurchase() == false);

		case EActivityType.UnlockCharacter:
			return CharacterManager.Instance().IsOwnedCharacter(unit.GetActivityValue());

		case EActivityType.UnlockCar:
			return GarageManager.Instance().IsBuyCar(unit.GetActivityValue());

		case EActivityType.UnlockGift:
			return PlayerInfoManager.Instance().IsBuyGift((EGiftID)unit.GetActivityValue());
		case EActivityType.MonthCard:
			return Singleton<MonthCardManager>.Instance().getMCAwardValid();
		}
		return false;
	}
	/// <summary>
	/// Saves only when the ID is new, so a repeated claim does not rewrite settings.
	/// </summary>
	private void OnActivityFinished(ActivityUnit unit)
	{
		if (unit == null)
		{
			return;
		}
		if (!mFinishedList.Contains(unit.GetID()))
		{
			mFinishedList.Add(unit.GetID());
			SaveActivity();
		}
	}
	private void RefreshState(ActivityUnit unit)
	{
		if (unit == null)
		{
			return;
		}
		unit.SetState(CheckAndGetState(unit));
	}
    /// <summary>
    /// The order decides the result. Month-card award checks come first, then a claimed ID gives
    /// AS_Finished even after expiry, then expiry gives AS_Overdue, and only then is the goal
    /// checked. A month card whose card is valid but whose award isn't falls through to the normal
    /// checks.
    /// </summary>
    private EActivityState CheckAndGetState(ActivityUnit unit)
    {
        if (unit == null)
        {
            return EActivityState.AS_None;
        }
        if (unit.GetActivityType() == EActivityType.MonthCard)
        {
            if (Singleton<MonthCardManager>.Instance().getMCAwardValid())
            {
                return EActivityState.AS_WaitForReward;
            }
            else if (Singleton<MonthCardManager>.Instance().getMCValid() == false)
            {
                return EActivityState.AS_Active;
            }
        }
        if (mFinishedList.Contains(unit.GetID()))
        {
            return EActivityState.AS_Finished;
        }
        if (unit.IsOverTime())
        {
            return EActivityState.AS_Overdue;
        }
        return (CheckActivityFinished(unit) ? EActivityState.AS_WaitForReward : EActivityState.AS_Active);
    }
    private void SaveActivity()
    {
        string tempStr = string.Empty;
        foreach (UInt32 id in mFinishedList)
        {
            // Joins IDs with '|' and drops the trailing separator, so IDs 12 and 40 become
            // "12|40".
            tempStr = RuntimeServices.op_Addition(tempStr, RuntimeServices.op_Addition(id, "|"));
        }
        if (tempStr.Length > 0)
        {
            tempStr = tempStr.Remove(tempStr.Length - 1);
        }
        // Encoding.Default is used for both saving and loading, so the two must stay the same.
        PlayerSettingsManager.Instance().SetByteArray(ACTIVITY_FINISH_DATA_KEY, System.Text.Encoding.Default.GetBytes(tempStr));
    }
    private void LoadActivity()
    {
        byte[] byteData = PlayerSettingsManager.Instance().GetByteArray(ACTIVITY_FINISH_DATA_KEY);
        if (byteData == null)
        {
            return;
        }
        string tempStr = System.Text.Encoding.Default.GetString(byteData);
        string[] tempArray = tempStr.Split(new char[] { '|' });
        UInt32 tempVal = 0;
        foreach (string str in tempArray)
        {
            // Entries that convert to 0 are skipped.
            tempVal = FendaVexConvert.StringToUInt(str, 0);
            if (tempVal != 0)
            {
                mFinishedList.Add(tempVal);
            }
        }
    }
    /// <summary>
    /// The lock is a single flag rather than a count.
    /// </summary>
    private void BeginNotify()
    {
        mLockNotify = true;
    }
    private void EndNotify()
    {
        // Unlocks first, then applies the removals UnRegisterNotify queued during the loop.
        mLockNotify = false;
        if (mPendingDelList.Count > 0)
        {
            for (Int32 i = 0; i < mPendingDelList.Count; i += 1)
            {
                if (mNotifyList.Contains(mPendingDelList[i]))
                {
                    mNotifyList.Remove(mPendingDelList[i]);
                }
            }
            mPendingDelList.Clear();
        }
    }
}
