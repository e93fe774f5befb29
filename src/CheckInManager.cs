/*
 * Grants a random prop reward when at least an hour passes between check-ins, and shows a quit
 * dialog saying how long until the next one. The last check-in time, in seconds from TimeHelper's
 * origin, is kept in mLastCheckInTime and mirrored to player settings under one key. A value of 0
 * means none is recorded, so UpdateEnterTime must set it before CheckEnterReward can pay out.
 */
using System;

[Serializable]
public class CheckInManager : Singleton<CheckInManager>
{
	readonly string FINAL_ENTER_GAME_TIME = "CheckIn_LastEnterGameTime";
	readonly int RECHECK_TIME_INTERVAL = 3600;

	private uint mLastCheckInTime = 0;

	/// <summary>
	/// A stored time later than now, as after the clock is set back, is clamped to now so elapsed
	/// time never starts negative.
	/// </summary>
	public CheckInManager() : base()
	{
		mLastCheckInTime = PlayerSettingsManager.Instance().GetUInt(FINAL_ENTER_GAME_TIME);
		if (mLastCheckInTime > TimeHelper.GetTotalSecondsFromOrg())
		{
			mLastCheckInTime = (uint)TimeHelper.GetTotalSecondsFromOrg();
			PlayerSettingsManager.Instance().SetUInt(FINAL_ENTER_GAME_TIME, mLastCheckInTime);
		}
	}

	public virtual void UpdateEnterTime()
	{
		if (mLastCheckInTime == 0)
		{
			mLastCheckInTime = (uint)TimeHelper.GetTotalSecondsFromOrg();
			PlayerSettingsManager.Instance().SetUInt(FINAL_ENTER_GAME_TIME, mLastCheckInTime);	
		}
	}

	public virtual void CheckEnterReward()
	{
		if (mLastCheckInTime == 0)
			return;
		if (TimeHelper.GetTotalSecondsFromOrg() - mLastCheckInTime >= RECHECK_TIME_INTERVAL)
		{
			Reward();
			mLastCheckInTime = (uint)TimeHelper.GetTotalSecondsFromOrg();
			PlayerSettingsManager.Instance().SetUInt(FINAL_ENTER_GAME_TIME, mLastCheckInTime);
		}
	}

	public virtual void CheckLeaveGame()
	{
        Int32 leftTime = 0;
		uint curTime = (uint)TimeHelper.GetTotalSecondsFromOrg();
        if (curTime > mLastCheckInTime)
			leftTime = (Int32)((RECHECK_TIME_INTERVAL - (curTime - mLastCheckInTime))/60);

		CallSysDialog caSysDialog = new CallSysDialog();
		caSysDialog.mTitle = GameMessageManager.Instance().GetString(1039);
		if (leftTime <= 0)
            caSysDialog.mText = GameMessageManager.Instance().GetString(10015);
		else
			caSysDialog.mText = GameMessageManager.Instance().GetString(10016).ComposeString(leftTime);
		caSysDialog.mOKCallBack = QuitGame;
		SystemCaller.Instance().CreateWarningDialog(caSysDialog);
		UiCommunicator.mWantExit = true;
	}

	private void Reward()
	{
		int propId = PropFactory.GetPropID(UnityEngine.Random.Range(0f, 1f));
		// Random.Range with ints excludes the upper bound, so the count is 2 to 4.
		int propCount = 2 + UnityEngine.Random.Range(0, 3);
		PlayerInfoManager.Instance().PropAddition(propId, propCount);

		CallSysDialog caSysDialog = new CallSysDialog();
		caSysDialog.mTitle = GameMessageManager.Instance().GetString(10018);
		caSysDialog.mText = GameMessageManager.Instance().GetString(10017).ComposeString(PlayerInfoManager.Instance().GetPropName(propId), propCount);
		SystemCaller.Instance().CreateWarningDialog(caSysDialog);
	}

	private bool QuitGame(object obj)
	{
		UiCommunicator.Instance().LastQuit();
		return true;
	}
}
