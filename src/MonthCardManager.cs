using System;

/// <summary>
/// The month card (item 10006): valid for 30 days from the day it is bought, with one award a day
/// to take from the activity page. The first day and the last day the award was taken are saved
/// as day numbers (days since 0001-01-01, local time).
/// </summary>
[Serializable]
public class MonthCardManager
{
	[NonSerialized]
	const string MC_START_DAY = "MonthCard_StartDay";
	[NonSerialized]
	const string MC_AWARD_DAY = "MonthCard_AwardDay";
	[NonSerialized]
	public const int MC_DAYS = 30;

	int mStartDay;
	int mAwardDay;

	MonthCardManager()
	{
		mStartDay = PlayerSettingsManager.Instance().GetInt(MC_START_DAY, -MC_DAYS);
		mAwardDay = PlayerSettingsManager.Instance().GetInt(MC_AWARD_DAY, -1);
	}

	static int Today()
	{
		return (int)(DateTime.Now.Date.Ticks / TimeSpan.TicksPerDay);
	}

	/// <summary>
	/// Starts a card; false (nothing changes) while a card is still valid.
	/// </summary>
	public virtual bool buyMounthCard()
	{
		if (getMCValid())
			return false;
		mStartDay = Today();
		PlayerSettingsManager.Instance().SetInt(MC_START_DAY, mStartDay);
		PlayerSettingsManager.Instance().Save();
		ActivityManager.Instance().RefreshStateByType(EActivityType.MonthCard);
		return true;
	}

	public virtual bool getMCValid()
	{
		return getMCRemainDays() > 0;
	}

	/// <summary>
	/// Days the card still runs, today included.
	/// </summary>
	public virtual int getMCRemainDays()
	{
		int left = mStartDay + MC_DAYS - Today();
		return left < 0 ? 0 : left;
	}

	/// <summary>
	/// True while the card is valid and today's award has not been taken.
	/// </summary>
	public virtual bool getMCAwardValid()
	{
		return getMCValid() && mAwardDay != Today();
	}

	public virtual void OnGetMCAward()
	{
		mAwardDay = Today();
		PlayerSettingsManager.Instance().SetInt(MC_AWARD_DAY, mAwardDay);
		PlayerSettingsManager.Instance().Save();
	}
}
