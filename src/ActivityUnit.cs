using System;

/// <summary>
/// One activity of the server's list: id, kind, what its button does (action type and value:
/// a page for JumpTo), its target value (days, car, character or gift id), the time it runs
/// (seconds since 1970, as TimeHelper counts), up to MAX_ACTIVITY_AWARD_ITEM_LEN rewards (type
/// and value; type 0 ends the list), and title and content text. The state is this player's and
/// is not sent.
/// </summary>
[Serializable]
public class ActivityUnit : NetData
{
	public uint mId;
	public uint unActivityType;
	public uint unActionType;
	public int nActionValue;
	public int nActivityValue;
	public uint unBeginTime;
	public uint unEndTime;
	public int[] naRewardType;
	public int[] naRewardValue;
	public byte[] caTitle;
	public byte[] caContent;

	[NonSerialized]
	public static readonly int naRewardType_SIZE = WebMsgParam.MAX_ACTIVITY_AWARD_ITEM_LEN;
	[NonSerialized]
	public static readonly int naRewardValue_SIZE = WebMsgParam.MAX_ACTIVITY_AWARD_ITEM_LEN;
	[NonSerialized]
	public static readonly int caTitle_SIZE = WebMsgParam.MAX_ACTIVITY_TITLE_FONT;
	[NonSerialized]
	public static readonly int caContent_SIZE = WebMsgParam.MAX_ACTIVITY_CONTENT_FONT;

	EActivityState mState = EActivityState.AS_None;

	public ActivityUnit()
	{
		naRewardType = new int[naRewardType_SIZE];
		naRewardValue = new int[naRewardValue_SIZE];
		caTitle = new byte[caTitle_SIZE];
		caContent = new byte[caContent_SIZE];
	}

	public virtual uint GetID() { return mId; }

	public virtual EActivityType GetActivityType() { return (EActivityType)unActivityType; }

	public virtual EActvActionType GetActionType() { return (EActvActionType)unActionType; }

	public virtual int GetActionValue() { return nActionValue; }

	public virtual int GetActivityValue() { return nActivityValue; }

	public virtual int[] GetRewardType() { return naRewardType; }

	public virtual int[] GetRewardValue() { return naRewardValue; }

	public virtual string GetTitle() { return StringEx.FromUnicodeByte(caTitle); }

	public virtual string GetContent() { return StringEx.FromUnicodeByte(caContent); }

	public virtual EActivityState GetState() { return mState; }

	public virtual void SetState(EActivityState state) { mState = state; }

	/// <summary>
	/// Day of the month the activity starts (the sign-in days count from it).
	/// </summary>
	public virtual int GetBeginDay() { return TimeHelper.SecondToDate((int)unBeginTime).Day; }

	public virtual int GetEndDay() { return TimeHelper.SecondToDate((int)unEndTime).Day; }

	/// <summary>
	/// Days until the end, in fractions; zero or less once it has ended.
	/// </summary>
	public virtual float GetDaysLeft()
	{
		return TimeHelper.SecondToDays((float)((long)unEndTime - TimeHelper.GetTotalSecondsFromOrg()));
	}

	public virtual bool IsOverTime() { return GetDaysLeft() <= 0; }
}
