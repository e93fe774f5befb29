using System;

/// <summary>
/// Elimination race clock: counts the warm-up and then each check period down, tells the race
/// when a period ends, and shows which place was knocked out.
/// </summary>
[Serializable]
public class UipEliminate : UiPage
{
	public UiBox mTimeBg;
	public UiTimeCount mTime;
	public UiBox mWarmupTip;
	public UiBox mEliminateTip;
	public UiNumber mEliminateRank;
	public float mEliminateShowTime = 2f;

	private ICountDown mNotify;
	private float mTotalTime;
	private float mLeftTime;
	private bool mCounting;
	private float mEliminateLeft;

	protected override void CreateChild()
	{
		AddControl(mTimeBg);
		AddControl(mTime);
		AddControl(mWarmupTip);
		AddControl(mEliminateTip);
		AddControl(mEliminateRank);
		mWarmupTip.Hide();
		mEliminateTip.Hide();
		mEliminateRank.Hide();
	}

	public virtual void Register(ICountDown notify)
	{
		mNotify = notify;
	}

	public virtual void SetTotalTime(float time)
	{
		mTotalTime = time;
		mLeftTime = time;
		mTime.SetTime(time);
	}

	public virtual void StartCountDown()
	{
		mLeftTime = mTotalTime;
		mTime.SetTime(mLeftTime);
		mCounting = true;
		if (!IsVisible())
			Show();
	}

	public virtual void StopCountDown()
	{
		mCounting = false;
	}

	public virtual void StarWarmup()
	{
		mWarmupTip.Show();
	}

	public virtual void EndWarmup()
	{
		mWarmupTip.Hide();
	}

	public virtual void ShowEliminate(int rank)
	{
		mEliminateRank.SetCurValue(rank);
		mEliminateRank.Show();
		mEliminateTip.Show();
		mEliminateLeft = mEliminateShowTime;
	}

	protected override void Tick(float deltaTime)
	{
		if (mEliminateLeft > 0f)
		{
			mEliminateLeft -= deltaTime;
			if (mEliminateLeft <= 0f)
			{
				mEliminateTip.Hide();
				mEliminateRank.Hide();
			}
		}
		if (!mCounting)
			return;
		mLeftTime -= deltaTime;
		if (mLeftTime > 0f)
		{
			mTime.SetTime(mLeftTime);
			return;
		}
		// Stopped before the notice, because the race may start the next period from it.
		mLeftTime = 0f;
		mTime.SetTime(0f);
		mCounting = false;
		if (mNotify != null)
			mNotify.CountEnd();
	}
}
