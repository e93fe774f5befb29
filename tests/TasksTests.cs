// owner: tasks
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// Daily tasks and achievements: counted from a race, popped up on the way back to the menu,
/// claimed once from their pages, kept for the next run; the rules of chains and of a new day.
/// </summary>
public class TasksTests
{
	/// <summary>Drives a career race to the line with the race job's own helpers.</summary>
	static GameHost RaceToTheLine(string prefs)
	{
		GameHost host;
		using (RaceTests race = new RaceTests())
		{
			host = race.StartRace(prefs);
			host.Run(4f);
			RaceTests.Drive(host, 120f);
		}
		host.Run(4f);
		return host;
	}

	static Task T(uint id) { return TaskManager.Instance().GetTaskFromBag(id); }
	static Achievement A(uint id) { return AchievementManager.Instance().GetAchivFromBag(id); }
	static uint Money() { return WalletManager.Instance().GetCurrMoney(); }

	static UiTask Row(UiScrollList list, uint id)
	{
		return (UiTask)list.GetChildList().Find(c => c.GetUserData() == (int)id);
	}

	[Fact]
	public void ARaceMovesATaskAndAnAchievementWhichAreClaimedOnceAndKeptForTheNextRun()
	{
		string prefs = TestGame.NewPrefsFile();
		GameHost host = RaceToTheLine(prefs);
		Assert.InRange(PlayerRankManager.Instance().GetHostPlayerRank(), 1, 3);

		// Today's bag: the daily goal and the pool tasks; the race counted as joined and won.
		Assert.Equal(3u, TaskManager.Instance().GetTotalTaskCnt());
		Assert.Equal(ETaskState.State_Unlock, T(2).mState);
		Assert.Equal(1u, T(2).mFinishCnt);
		Assert.Equal(ETaskState.State_Finish, T(3).mState);
		Assert.Equal(1u, T(1).mFinishCnt);
		Assert.Equal(EAchvState.State_Finish, A(1).mState);
		Assert.Equal(EAchvState.State_Lock, A(2).mState);

		// Back to the menu: the achievement page pops up first, with its banner.
		UipRaceResult result = TestGame.Page<UipRaceResult>();
		result.OnButtonClick(result.mBtnMainMenu, 0);
		host.Run(1f);
		UipAchievement achPage = TestGame.Page<UipAchievement>();
		Assert.True(achPage.IsVisible());
		Assert.True(TestGame.Page<UipMissionFinished>().IsVisible());
		host.Run(3f);
		Assert.False(TestGame.Page<UipMissionFinished>().IsVisible());

		// Claimed from its row: paid once, the next of the chain is unlocked.
		uint money = Money();
		UiTask achRow = Row(achPage.mAchvList, 1);
		Assert.Equal(AchievementManager.Instance().GetAchivCfg(1).mName, achRow.mName.GetText());
		achPage.OnButtonClick(achRow.mAcceptBtn, 0);
		achPage.OnButtonClick(achRow.mAcceptBtn, 0);
		uint achGold = AchievementManager.Instance().GetAchivCfg(1).mGoldReward;
		Assert.Equal(money + achGold, Money());
		Assert.Equal(EAchvState.State_Accepted, A(1).mState);
		Assert.Equal(EAchvState.State_Unlock, A(2).mState);
		Assert.Equal(1u, A(2).mFinishCnt);
		achPage.OnButtonClick(Row(achPage.mAchvList, 2).mAcceptBtn, 0);
		Assert.Equal(money + achGold, Money());

		// Closed: the task page pops up next, its banner shown again and closing itself.
		achPage.OnButtonClick(achPage.mCloseBtn, 0);
		host.Run(1f);
		UipTask taskPage = TestGame.Page<UipTask>();
		Assert.True(taskPage.IsVisible());
		Assert.True(TestGame.Page<UipMissionFinished>().IsVisible());
		host.Run(6f);
		Assert.False(TestGame.Page<UipMissionFinished>().IsVisible());

		// The won task pays once; the unfinished one pays nothing.
		money = Money();
		UiTask won = Row(taskPage.mTaskList, 3);
		taskPage.OnButtonClick(won.mAcceptBtn, 0);
		taskPage.OnButtonClick(won.mAcceptBtn, 0);
		Assert.Equal(TaskManager.Instance().GetTaskCfg((uint)won.GetUserData()).mName, won.mName.GetText());
		taskPage.OnButtonClick(Row(taskPage.mTaskList, 2).mAcceptBtn, 0);
		uint taskGold = TaskManager.Instance().GetTaskCfg(3).mGoldReward * (WalletManager.Instance().CanFristPurchase() ? 1u : 2u);
		Assert.Equal(money + taskGold, Money());
		Assert.Equal(ETaskState.State_Accepted, T(3).mState);
		Assert.Equal(ETaskState.State_Unlock, T(2).mState);
		money = Money();
		TestGame.Quit(host);

		// A second run keeps the bag, the counts and what was claimed.
		TestGame.Start(prefs);
		Assert.Equal(ETaskState.State_Accepted, T(3).mState);
		Assert.Equal(1u, T(2).mFinishCnt);
		Assert.Equal(1u, T(1).mFinishCnt);
		Assert.Equal(EAchvState.State_Accepted, A(1).mState);
		Assert.Equal(EAchvState.State_Unlock, A(2).mState);
		Assert.Equal(1u, AchievementCollector.Instance().GetAchieveDataByType(EAchvDataType.DT_Victor));
		Assert.Equal(money, Money());
	}

	[Fact]
	public void FinishedTasksFillTheDailyGoalWhichPopsUpAtHomeAndANewDayRollsAFreshBag()
	{
		string prefs = TestGame.NewPrefsFile();
		GameHost host = TestGame.StartAtHome(prefs);
		TaskDataCollector tdc = TaskDataCollector.Instance();

		// Two joins of three: counted, not finished.
		tdc.IncAndSynTaskData(ETaskDataType.DT_Match_Join, 15, 2);
		tdc.IncAndSynTaskData(ETaskDataType.DT_Match_Join, 9, 5);
		Assert.Equal(2u, T(2).mFinishCnt);
		Assert.Equal(ETaskState.State_Unlock, T(2).mState);
		Assert.Equal(0u, TaskManager.Instance().GetCanAcceptCnt());

		// Each finished task counts toward the daily goal; both finish it, and the home page
		// pops the task page up.
		tdc.IncAndSynTaskData(ETaskDataType.DT_Match_Join, 15, 1);
		tdc.IncAndSynTaskData(ETaskDataType.DT_Match_Victor, 15, 1);
		Assert.Equal(ETaskState.State_Finish, T(2).mState);
		Assert.Equal(ETaskState.State_Finish, T(1).mState);
		Assert.Equal(3u, TaskManager.Instance().GetCanAcceptCnt());
		host.Run(1f);
		Assert.True(TestGame.Page<UipTask>().IsVisible());

		// The bag was rolled yesterday: the next run rolls a fresh one and forgets the counts.
		PlayerSettingsManager.Instance().SetByteArray("TaskRandomTime", Encoding.Default.GetBytes(DateTime.Now.AddDays(-1).ToString("yyyy|M|d")));
		TestGame.Quit(host);
		TestGame.Start(prefs);
		Assert.Equal(3u, TaskManager.Instance().GetTotalTaskCnt());
		foreach (Task t in TaskManager.Instance().GetTaskDic().Values)
		{
			Assert.Equal(ETaskState.State_Unlock, t.mState);
			Assert.Equal(0u, t.mFinishCnt);
		}
		Assert.Equal(0u, TaskDataCollector.Instance().GetTaskDataByType(ETaskDataType.DT_Match_Join, 15));
	}

	[Fact]
	public void ALockedAchievementWaitsForThePreviousClaimThenFinishesFromItsCount()
	{
		GameHost host = TestGame.StartAtHome(TestGame.NewPrefsFile());
		uint money = Money();
		long gems = WalletManager.Instance().GetCurrentGem();
		AchievementCollector.Instance().IncAndSyncAchieveData(EAchvDataType.DT_Victor, 10);
		Assert.Equal(EAchvState.State_Finish, A(1).mState);
		Assert.Equal(EAchvState.State_Lock, A(2).mState);
		Assert.Equal(10u, A(2).mFinishCnt);
		Assert.Equal(1u, AchievementManager.Instance().GetCanAcceptCnt());

		AchievementManager.Instance().OnAchieveAccepted(1);
		Assert.Equal(EAchvState.State_Finish, A(2).mState);
		AchievementManager.Instance().OnAchieveAccepted(2);
		AchievementCfg cfg = AchievementManager.Instance().GetAchivCfg(2);
		Assert.Equal(money + AchievementManager.Instance().GetAchivCfg(1).mGoldReward + cfg.mGoldReward, Money());
		Assert.Equal(gems + cfg.mDiamondReward, WalletManager.Instance().GetCurrentGem());
		Assert.Equal(2u, AchievementManager.Instance().GetFinishAchieveCnt());
	}
}
