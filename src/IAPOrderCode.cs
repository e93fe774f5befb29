using System;

/// <summary>
/// An order waiting for its bill: the order code, the action it was ordered for, and whether it
/// has been sent to the platform.
/// </summary>
[Serializable]
public class IAPOrderCode
{
	public string mTargetCode = string.Empty;
	public int mOrderType;
	public bool mOrdered;

	public IAPOrderCode()
	{
	}

	public IAPOrderCode(IAPOrderCode other)
	{
		mTargetCode = other.mTargetCode;
		mOrderType = other.mOrderType;
		mOrdered = other.mOrdered;
	}
}
