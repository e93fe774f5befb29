using System;

/// <summary>
/// What the player has paid, as the user data uploads report it: the paid total, the gems bought
/// and the package signature, all kept by PurchaseManager.
/// </summary>
[Serializable]
public class ConsumeManager
{
	[NonSerialized]
	static ConsumeManager mInstance;

	public static ConsumeManager Instance()
	{
		if (mInstance == null)
			mInstance = new ConsumeManager();
		return mInstance;
	}

	public virtual uint GetPurchaseCount()
	{
		return PurchaseManager.Instance().GetPurchaseCount();
	}

	public virtual uint GetTotalReChargeGem()
	{
		return PurchaseManager.Instance().GetTotalReChargeGem();
	}

	public virtual string GetSignature()
	{
		return PurchaseManager.Instance().GetSignature();
	}
}
