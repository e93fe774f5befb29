using System;

/// <summary>
/// Result of a ranking race: this run's score against the best, the coins won, the finish time,
/// place and fragments picked up. Again restarts the race; Back leaves for the ranking station.
/// </summary>
[Serializable]
public class UipRankResult : UiPage
{
	public UiBox mBg;
	public UiNumber mBestScore;
	public UiNumber mCurScore;
	public UiBox mNewRecord;
	public UiNumber mMoney;
	public UiTimeCount mFinishTime;
	public UiNumber mRank;
	public UiNumber mFragment;
	public UiButton mRestartBtn;
	public UiButton mBackBtn;

	protected override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mBestScore);
		AddControl(mCurScore);
		AddControl(mNewRecord);
		AddControl(mMoney);
		AddControl(mFinishTime);
		AddControl(mRank);
		AddControl(mFragment);
		AddControl(mRestartBtn);
		AddControl(mBackBtn);
	}

	public virtual void ShowRankResult(uint bestScore, uint curScore, uint money, float finishTime, uint rank, int fragment)
	{
		mBestScore.SetCurValue((int)bestScore);
		mCurScore.SetCurValue((int)curScore);
		mNewRecord.SetVisible(curScore > bestScore);
		mMoney.SetCurValue((int)money);
		mFinishTime.SetTime(finishTime);
		mRank.SetCurValue((int)rank);
		mFragment.SetCurValue(fragment);
		Show();
		// The race's score goes to the rank list (the manager keeps the recorder for its check).
		PlayerRankerManager.Instance().UploadScore();
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type != 0)
			return;
		if (button == mRestartBtn)
		{
			Hide();
			GameCtrlManager.Instance().RestartMatch();
		}
		else if (button == mBackBtn)
		{
			Hide();
			GameCtrlManager.Instance().GetDataMainMenu().SetOpenPage(typeof(UipStations));
			GameCtrlManager.Instance().AbortMatch();
		}
	}
}
