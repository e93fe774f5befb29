/*
 * Lazily created singleton that loads per-car, per-level upgrade costs from config/carupgrade.csv
 * on the first Instance() call and answers lookups by linear scan. Each CSV row gives the car id,
 * the attribute level, then the max-speed, turbo and acceleration costs, in that column order.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


[System.Serializable]
public class CarAttributeManager
{

	public CarAttributeManager()
	{
		mDataList = new List<CarAttributeLvInfo>();
	}

	[NonSerialized]
	private const string CONFIG_FILE = @"config/carupgrade.csv";
	[NonSerialized]
	private static CarAttributeManager mInstance = null;
	
	private List<CarAttributeLvInfo> mDataList;

	#region Static Method
	/// <summary>
	/// Instance this instance.
	/// </summary>
	public static CarAttributeManager Instance()
	{
		// Loading happens once. If the file cannot be read, the list stays empty and every lookup
		// returns null, with no retry.
		if (mInstance == null)
		{
			mInstance   = new CarAttributeManager();
			mInstance.LoadCarData();
		}
		return mInstance;
	}
	#endregion

	#region Public Method
	/// <summary>
	/// 获取最大速度的属性等级的花费.
	/// </summary>
	/// <param name="attributeLevel">属性等级.</param>
	public virtual CarAttributeLvInfo GetCarAttributeLvInfo(int carId ,int attributeLevel)
	{
		if (this.mDataList == null || this.mDataList.Count <= 0)
		{
			Debug.Log("missing Data-" + carId);
			return null;
		}

		int dataCount = this.mDataList.Count;
		// Linear scan over all rows; if a car id and level pair appears twice, the first row wins.
		for (int i = 0; i < dataCount; i++)
		{
			CarAttributeLvInfo carAttrLvInfo = mDataList[i];
			if (carAttrLvInfo.mCarId == carId && carAttrLvInfo.mAttributeLv == attributeLevel)
			{
				return carAttrLvInfo;
			}
		}

		return null;
	}

	public virtual string GetAttributeName(int attrId)
	{
		string attrName = string.Empty;
		// Attribute ids 1 to 3 map to message ids 1141 to 1143; for example attrId 2 gives
		// GetString(1142). Any other id gives an empty string.
		switch (attrId)
		{
		case 1:
			attrName = GameMessageManager.Instance().GetString(1141);
			break;
		case 2:
			attrName = GameMessageManager.Instance().GetString(1142);
			break;
		case 3:
			attrName = GameMessageManager.Instance().GetString(1143);
			break;
		default:
			attrName = string.Empty;;
			break;
		}

		return attrName;
	}

	private bool LoadCarData()
	{

		Csv dataReader = new Csv(CONFIG_FILE);
		// Returns false with the list still empty; Instance() ignores this result.
		if (!dataReader.CanRead()) return false;

		while (dataReader.CanRead())
		{
			CarAttributeLvInfo attrLvInfo = new CarAttributeLvInfo();
			attrLvInfo.mCarId = dataReader.ReadInt();
			attrLvInfo.mAttributeLv = dataReader.ReadInt();
            attrLvInfo.mMaxSpeedSpend = dataReader.ReadInt();
            attrLvInfo.mTurboSpend = dataReader.ReadInt();
            attrLvInfo.mAccSpend = dataReader.ReadInt();
			this.mDataList.Add(attrLvInfo);

			// Advances only after all five integer columns of the current row are read.
			dataReader.NextLine();
		}
		dataReader.Close();
		dataReader = null;

		return true;
	}
	#endregion
}
[Serializable]
public class CarAttributeLvInfo
{
	public int mCarId;
	public int mAttributeLv;
	public int mMaxSpeedSpend;
    public int mTurboSpend;
    public int mAccSpend;
}
