using System;

/// <summary>
/// Map unlock state that is reported to the server.
/// </summary>
[Serializable]
public class MapInfoManager
{
	private static MapInfoManager mInstance;

	public static MapInfoManager Instance()
	{
		if (mInstance == null)
			mInstance = new MapInfoManager();
		return mInstance;
	}

	// 1 when every career chapter and all its stages are unlocked, else 0.
	public virtual byte GetUnlockAllMap()
	{
		for (int i = 1; i <= 5; i++)
		{
			CareerData career = CareerManager.Instance().GetCareer(i);
			if (career == null || career.mIsLock)
				return 0;
			for (int j = 0; j < career.mChildCount; j++)
				if (career.mChildData[j] != null && career.mChildData[j].mIsLock)
					return 0;
		}
		return 1;
	}
}
