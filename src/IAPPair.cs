using System;

/// <summary>
/// A bill from the platform: "orderCode@state". Only the paid state makes the bill valid; any
/// other state (or a missing one) is an unpaid bill and grants nothing.
/// </summary>
[Serializable]
public class IAPPair
{
	[NonSerialized]
	public const string PAID_STATE = "00000000000000100000";

	public string mOrderId = string.Empty;
	public string mState = string.Empty;

	public IAPPair(string bill)
	{
		int at = bill.IndexOf('@');
		if (at < 0)
		{
			mOrderId = bill;
			return;
		}
		mOrderId = bill.Substring(0, at);
		mState = bill.Substring(at + 1);
	}

	public virtual bool IsVaild()
	{
		return !string.IsNullOrEmpty(mOrderId) && mState == PAID_STATE;
	}
}
