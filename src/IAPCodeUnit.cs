using System;

/// <summary>
/// One purchasable item of config/Purchase/IAP_CODE: its order code, the platform's code, the
/// action id, the price text (RMB), the description, the price value and what it gives.
/// </summary>
[Serializable]
public class IAPCodeUnit
{
	public string mCode = string.Empty;
	public string mPlatformCode = string.Empty;
	public int mAction;
	public string mValue = string.Empty;
	public string mDesc = string.Empty;
	public int mVal;
	public int mGiveCoin;
	public int mGiveGem;
}
