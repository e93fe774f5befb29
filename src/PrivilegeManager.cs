using System;
using System.Collections.Generic;

/// <summary>
/// The bought privileges and what they add: the double reward (item 30002) doubles the race gold,
/// a valid month card doubles the sign-in reward, and a player who has paid once buys props in
/// the race at the purchase discount. Pages that show the double reward listen here.
/// </summary>
[Serializable]
public class PrivilegeManager
{
	[NonSerialized]
	static PrivilegeManager mInstance;

	bool mDoubleReward;
	List<IDoubleReward> mNotifyList = new List<IDoubleReward>();
	List<IDoubleReward> mPendingDelList = new List<IDoubleReward>();
	bool mLockNotify;

	public static PrivilegeManager Instance()
	{
		if (mInstance == null)
			mInstance = new PrivilegeManager();
		return mInstance;
	}

	public virtual void Initialize()
	{
		mDoubleReward = WalletManager.Instance().CanDoubleReward();
	}

	public virtual void RegisterNotify(IDoubleReward notify)
	{
		if (!mNotifyList.Contains(notify))
			mNotifyList.Add(notify);
	}

	public virtual void UnRegisterNotify(IDoubleReward notify)
	{
		if (!mLockNotify)
			mNotifyList.Remove(notify);
		else if (!mPendingDelList.Contains(notify))
			mPendingDelList.Add(notify);
	}

	public virtual void NotifyPurchaseDoubleReward(bool isFinished)
	{
		mDoubleReward = WalletManager.Instance().CanDoubleReward();
		mLockNotify = true;
		for (int i = 0; i < mNotifyList.Count; i++)
			mNotifyList[i].OnPurchaseDoubleReward(isFinished);
		mLockNotify = false;
		for (int i = 0; i < mPendingDelList.Count; i++)
			mNotifyList.Remove(mPendingDelList[i]);
		mPendingDelList.Clear();
	}

	/// <summary>
	/// The race reward with the privileges: gold is doubled once the double reward is bought.
	/// </summary>
	public virtual int CalculateRaceReward(EAdditionReward type, int value)
	{
		if (type == EAdditionReward.AR_GoldCoin && mDoubleReward)
			return value * 2;
		return value;
	}

	/// <summary>
	/// The sign-in reward with the privileges: doubled while the month card is valid.
	/// </summary>
	public virtual int CalculateSignReward(EAdditionReward type, int value)
	{
		return Singleton<MonthCardManager>.Instance().getMCValid() ? value * 2 : value;
	}

	/// <summary>
	/// The gold paid for count props at unitPrice, as a negative amount to add to the wallet; a
	/// player who has paid before gets the purchase discount.
	/// </summary>
	public virtual int CalculatePropPayment(int propType, int unitPrice, int count)
	{
		float price = unitPrice * count;
		if (PurchaseManager.Instance().GetPurchaseCount() > 0)
			price *= WalletManager.PURCHASE_DISCOUNT;
		return -(int)price;
	}
}
