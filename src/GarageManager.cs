/*
 * Keeps the player's garage state (bought cars, selected car, owned-car count and per-car
 * attribute levels) in memory, and writes each change to PlayerSettingsManager followed by Save.
 * Initialize must run after the craft data is loaded, because it seeds defaults for every craft
 * and then reads the stored values. Purchases notify IOwnCar listeners and upgrades notify
 * IUpgradeCar listeners. An unregister call made during a notification is deferred to a pending
 * list and applied when the loop ends. The money and gem helpers read WalletManager to pick a
 * configured offer.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GarageManager
{
		private const string SELECTED_CAR_ID = "GarageManager_Selected_Car_ID";
		private const string OWN_CAR_COUNT = "GarageManager_Own_Car_Count";
		private const string CAR_CURR_LEVEL = "GarageManager_Car_Curr_Level";
		private const string BUY_CAR_LIST = "GarageManager_Buy_Car_List";
		private const string CAR_ATTR_LEVEL = "GarageManager_Car_Attr_Level";

		private static GarageManager mInstance;

		/// <summary>
		/// Listeners told after a successful attribute upgrade; removal requests made while
		/// mLockUpCarNotify is set wait in mPendingDelUpCarList.
		/// </summary>
		private List<IUpgradeCar> mUpCarNotifyList;
		private List<IUpgradeCar> mPendingDelUpCarList;
		private bool mLockUpCarNotify;
		private List<IOwnCar> mNotifyList;
		private List<IOwnCar> mPendingDelList;
		/// <summary>
		/// Both dictionaries are keyed by the car ID as a decimal string; attribute values are
		/// strings parsed by CarAttrLevelInfo, with "1_1_1" as the default.
		/// </summary>
		private Dictionary<string, string> mCarLevelDict;
		private Dictionary<string, string> mCarAttrDict;
		private bool mLockNotify;

		public const int Default_Car_ID = 12001;
		public const int Default_Car_Level = 1;
		public const string Default_Car_Attr = "1_1_1";

		/// <summary>
		/// Bought car IDs as strings, kept in settings as one comma-joined string such as
		/// "12001,12003".
		/// </summary>
		private string[] mBuyCarList;
		private int mSelectedCarId;
		private int mOwnCarCount;
		private int mUpgradeAttr;
		private int mUpgradeCarId;

		/// <summary>
		/// Replaced by the craft count in Initialize; the 6 holds only until then.
		/// </summary>
		public static int TOTAL_CAR_COUNT = 6;

		public GarageManager()
		{
				this.mUpCarNotifyList = new List<IUpgradeCar>();
				this.mPendingDelUpCarList = new List<IUpgradeCar>();
				this.mNotifyList = new List<IOwnCar>();
				this.mPendingDelList = new List<IOwnCar>();
				this.mCarLevelDict = new Dictionary<string, string>();
				this.mCarAttrDict = new Dictionary<string, string>();
		}

		/// <summary>
		/// Created on the first call and shared by every later caller.
		/// </summary>
		public static GarageManager Instance()
		{
				if (mInstance == null)
				{
						mInstance = new GarageManager();
				}

				return mInstance;
		}

		public virtual void Initialize()
		{
				string buyCarList = PlayerSettingsManager.Instance().GetString(BUY_CAR_LIST, string.Empty);

				if (string.IsNullOrEmpty(buyCarList))
				{
						mBuyCarList = new string[0];
				}
				else
				{
						// RemoveEmptyEntries drops blanks, so a stored value like "12001,,12003"
						// still yields two IDs.
						mBuyCarList = buyCarList.Split(new string[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);
				}

				mSelectedCarId = PlayerSettingsManager.Instance().GetInt(SELECTED_CAR_ID, Default_Car_ID);
				mOwnCarCount = PlayerSettingsManager.Instance().GetInt(OWN_CAR_COUNT, 0);
				// Sends the saved owned count to achievements at startup so the two agree.
				AchievementCollector.Instance().SyncAchieveData(EAchvDataType.DT_UnlockCarCnt, (uint)mOwnCarCount);

				CraftData[] crafts = Singleton<CraftDataManager>.Instance().GetAllData();
				Dictionary<string, string> defaultAttrDict = new Dictionary<string, string>();

				// Dictionary.Add throws on a repeated key, so craft IDs must be distinct and
				// mCarLevelDict must be empty when this loop runs.
				for (int i = 0; i < crafts.Length; i++)
				{
						mCarLevelDict.Add(crafts[i].GetID().ToString(), Default_Car_Level.ToString());
						defaultAttrDict.Add(crafts[i].GetID().ToString(), Default_Car_Attr);
				}

				// Each dictionary is replaced by what GetDictionary returns for its key, given the
				// per-craft defaults built above.
				mCarLevelDict = PlayerSettingsManager.Instance().GetDictionary(CAR_CURR_LEVEL, mCarLevelDict, true);
				mCarAttrDict = PlayerSettingsManager.Instance().GetDictionary(CAR_ATTR_LEVEL, defaultAttrDict, true);
				TOTAL_CAR_COUNT = (int)Singleton<CraftDataManager>.Instance().GetCraftCount();
		}

		/// <summary>
		/// Returns one flag per craft, in GetAllData order, set to 1 when that craft's ID is in
		/// mBuyCarList. For example, crafts [12001, 12002, 12003] with the list ["12003"] give [0,
		/// 0, 1]. Slots at or past carNum are not written.
		/// </summary>
		public virtual byte[] GetBuyCarList(int carNum)
		{
				byte[] result = new byte[carNum];
				CraftData[] crafts = Singleton<CraftDataManager>.Instance().GetAllData();

				for (int i = 0; i < mBuyCarList.Length; i++)
				{
						for (int j = 0; j < crafts.Length && i < mBuyCarList.Length && j < result.Length; j++)
						{
								// Convert.ToInt32 throws on an entry that is not a number, so
								// every stored ID must be numeric.
								if (crafts[j].GetID() == System.Convert.ToInt32(mBuyCarList[i]))
								{
										result[j] = 1;
										break;
								}
						}
				}

				return result;
		}

		/// <summary>
		/// For each craft, sums how far each of the three attributes is above level 1: levels 3, 2
		/// and 1 give 2 + 1 + 0 = 3, and the default "1_1_1" gives 0.
		/// </summary>
		public virtual byte[] GetCarLvl(int carNum)
		{
				byte[] result = new byte[carNum];
				CraftData[] crafts = Singleton<CraftDataManager>.Instance().GetAllData();

				for (int i = 0; i < crafts.Length; i++)
				{
						int level = 0;
						int carId = crafts[i].GetID();
						level += GetAttrLevel(carId, 1) - 1;
						level += GetAttrLevel(carId, 2) - 1;
						level += GetAttrLevel(carId, 3) - 1;
						result[i] = (byte)level;
				}

				return result;
		}

		public virtual void RegisterNotify(IOwnCar notify)
		{
				if (!mNotifyList.Contains(notify))
				{
						mNotifyList.Add(notify);
				}
		}

		/// <summary>
		/// While a notification loop runs, removal is queued instead, so mNotifyList is not changed
		/// under the loop's index; EndNotify applies the queue.
		/// </summary>
		public virtual void UnRegisterNotify(IOwnCar notify)
		{
				if (!mLockNotify)
				{
						if (mNotifyList.Contains(notify))
						{
								mNotifyList.Remove(notify);
						}
				}
				else if (!mPendingDelList.Contains(notify))
				{
						mPendingDelList.Add(notify);
				}
		}

		public virtual void RegisterUpCarNotify(IUpgradeCar notify)
		{
				if (!mUpCarNotifyList.Contains(notify))
				{
						mUpCarNotifyList.Add(notify);
				}
		}

		public virtual void UnRegisterUpCarNotify(IUpgradeCar notify)
		{
				if (!mLockUpCarNotify)
				{
						if (mUpCarNotifyList.Contains(notify))
						{
								mUpCarNotifyList.Remove(notify);
						}
				}
				else if (!mPendingDelUpCarList.Contains(notify))
				{
						mPendingDelUpCarList.Add(notify);
				}
		}

		public virtual bool IsBuyCar(int carId)
		{
				if (mBuyCarList != null && mBuyCarList.Length > 0)
				{
						// IDs are compared as strings, so only the exact decimal text that was
						// stored matches.
						int index = System.Array.IndexOf<string>(mBuyCarList, carId.ToString());
						return index != -1;
				}

				return false;
		}

		/// <summary>
		/// Returns false for a car already bought. Otherwise it appends the car, stores the
		/// comma-joined list, saves, and raises the owned count by one, which also notifies
		/// listeners.
		/// </summary>
		public virtual bool AddBuyCar(int carId)
		{
				if (mBuyCarList != null && mBuyCarList.Length > 0)
				{
						int index = System.Array.IndexOf<string>(mBuyCarList, carId.ToString());

						if (index == -1)
						{
								// Re-splitting the joined string keeps the array and the stored
								// text identical.
								string buyCarList = string.Join(",", mBuyCarList);
								buyCarList = buyCarList + ("," + carId.ToString());
								mBuyCarList = buyCarList.Split(new string[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);
								PlayerSettingsManager.Instance().SetString(BUY_CAR_LIST, buyCarList);
								Save();
								OwnCarCountAddition(1);
								return true;
						}

						return false;
				}

				// With no cars bought yet, the list starts with just this ID.
				mBuyCarList = new string[] { carId.ToString() };
				PlayerSettingsManager.Instance().SetString(BUY_CAR_LIST, string.Join(",", mBuyCarList));
				Save();
				OwnCarCountAddition(1);
				return true;
		}

		/// <summary>
		/// Must be called before ConfirmUpgradeCarAttrLevel, which reads both stored values.
		/// </summary>
		public virtual void SetNowUpgradeAttr(int carId, int attrId)
		{
				mUpgradeCarId = carId;
				mUpgradeAttr = attrId;
		}

		public virtual int GetNowUpgradeAttr()
		{
				return mUpgradeAttr;
		}

		public virtual int GetUpgradeCarId()
		{
				return mUpgradeCarId;
		}

		public virtual void SetSelectedCarId(int carId)
		{
				mSelectedCarId = carId;
				PlayerSettingsManager.Instance().SetInt(SELECTED_CAR_ID, carId);
				Save();
		}

		/// <summary>
		/// Changes only the in-memory choice and writes nothing to settings, so a restart restores
		/// the last saved ID.
		/// </summary>
		public virtual void SetSelectedCarIdWithoutSaving(int carId)
		{
				mSelectedCarId = carId;
		}

		public virtual int GetSelectedCarId()
		{
				return mSelectedCarId;
		}

		public virtual bool IsSelectedCarBuy()
		{
				return IsBuyCar(mSelectedCarId);
		}

		public virtual int GetTutorialCarId()
		{
				return 12003;
		}

		public virtual int GetOwnCarCount()
		{
				return mOwnCarCount;
		}

		public virtual void OwnCarCountAddition(int addition)
		{
				mOwnCarCount += addition;
				ChangeCarCount(mOwnCarCount);
		}

		/// <summary>
		/// Stores the count first, then calls every IOwnCar listener with the new value inside
		/// BeginNotify/EndNotify, then syncs achievements and refreshes unlock-car activities.
		/// </summary>
		public virtual void ChangeCarCount(int newOwnCarCount)
		{
				mOwnCarCount = newOwnCarCount;
				PlayerSettingsManager.Instance().SetInt(OWN_CAR_COUNT, mOwnCarCount);
				Save();

				BeginNotify();

				for (int i = 0; i < mNotifyList.Count; i++)
				{
						mNotifyList[i].OnChangeCarCount(mOwnCarCount);
				}

				EndNotify();

				AchievementCollector.Instance().SyncAchieveData(EAchvDataType.DT_UnlockCarCnt, (uint)newOwnCarCount);
				ActivityManager.Instance().RefreshStateByType(EActivityType.UnlockCar);
		}

		/// <summary>
		/// Returns 0 for an empty stored level; otherwise Convert.ToInt32 parses the stored string.
		/// </summary>
		public virtual int GetCurrCarLevel(int carId)
		{
				if (mCarLevelDict == null || string.IsNullOrEmpty(mCarLevelDict[carId.ToString()]))
				{
						return 0;
				}

				return System.Convert.ToInt32(mCarLevelDict[carId.ToString()]);
		}

		/// <summary>
		/// attrId 1 reads max speed, 2 turbo and 3 acceleration; any other attrId, or a car with no
		/// parsable entry, yields 0.
		/// </summary>
		public virtual int GetAttrLevel(int carId, int attrId)
		{
				CarAttrLevelInfo info = GetCarAttrInfo(carId);

				if (info == null)
				{
						return 0;
				}

				switch (attrId)
				{
						case 1:
								return info.mMaxSpeedLv;
						case 2:
								return info.mTurboLv;
						case 3:
								return info.mAccLv;
						default:
								return 0;
				}
		}

		/// <summary>
		/// Builds a fresh CarAttrLevelInfo on each call, so changes to the returned object are not
		/// kept until written back into mCarAttrDict.
		/// </summary>
		public virtual CarAttrLevelInfo GetCarAttrInfo(int carId)
		{
				if (mCarAttrDict == null || string.IsNullOrEmpty(mCarAttrDict[carId.ToString()]))
				{
						return null;
				}

				CarAttrLevelInfo info = new CarAttrLevelInfo();

				if (!info.parseToProperty(mCarAttrDict[carId.ToString()]))
				{
						return null;
				}

				return info;
		}

		/// <summary>
		/// Weights the display values read at each attribute's own level, then scales by 3: max
		/// speed 100, speed-up delta 50 and max speed-up 20 give (70 + 5 + 4) × 3 = 237.
		/// </summary>
		public virtual int GetCarCurrPerformance(int carId)
		{
				CarAttrLevelInfo info = Instance().GetCarAttrInfo(carId);

				if (info == null)
				{
						return 0;
				}

				CarDisplayBarParam speedParam = CarDataManager.Instance().GetCarDisplayData(carId, info.mMaxSpeedLv);
				CarDisplayBarParam turboParam = CarDataManager.Instance().GetCarDisplayData(carId, info.mTurboLv);
				CarDisplayBarParam accParam = CarDataManager.Instance().GetCarDisplayData(carId, info.mAccLv);

				return Mathf.RoundToInt((speedParam.mMaxSpeed * 0.7f + accParam.mSpeedUpDelta * 0.1f + turboParam.mMaxSpeedUp * 0.2f) * 3);
		}

		/// <summary>
		/// Without the double-confirm flag it starts a gold exchange and returns 0; otherwise it
		/// maps the distance between current money and the target to an offer ID.
		/// </summary>
		public virtual int GetDeltaMoney(int target)
		{
				if (!WalletManager.Instance().GetIsTwiceConfirm())
				{
						WalletManager.Instance().TryExchangeGold(target);
						return 0;
				}

				int currMoney = (int)WalletManager.Instance().GetCurrMoney();
				// Abs makes the direction irrelevant: money 1,000,000 with target 2,000,000 gives
				// a delta of 1,000,000, which falls in the second band and returns 40002.
				int delta = Mathf.Abs(currMoney - target);

				if (delta <= 650000)
				{
						return 40001;
				}

				if (delta > 650000 && delta <= 1400000)
				{
						return 40002;
				}

				if (delta > 1400000 && delta <= 2400000)
				{
						return 40003;
				}

				return 40003;
		}

		/// <summary>
		/// The delta is negative when the player already holds more gems than the target, and it is
		/// passed on as is.
		/// </summary>
		public virtual int GetDeltaGem(int target)
		{
				int delta = target - (int)WalletManager.Instance().GetCurrentGem();
				return GemCfgManager.Instance().GetTheFitableMeal(delta);
		}

		/// <summary>
		/// Raises one attribute of a bought car by one level and stores the result. It refuses cars
		/// not bought, cars whose max level is not positive, and any unknown attrId.
		/// </summary>
		private bool UpgradeCarAttrLevel(int carId, int attrId)
		{
				int maxLevel = CarDataManager.Instance().GetCarMaxLevel(carId);
				CarAttrLevelInfo info = GetCarAttrInfo(carId);

				if (maxLevel <= 0 || !IsBuyCar(carId))
				{
						return false;
				}

				if (info == null)
				{
						info = new CarAttrLevelInfo();
				}

				int newLevel;

				switch (attrId)
				{
						case 1:
								// At or above maxLevel the ternary yields -1, which the newLevel
								// check below rejects, so a maxed attribute is not saved. With
								// maxLevel 5, level 4 becomes 5 and level 5 becomes -1.
								info.mMaxSpeedLv = info.mMaxSpeedLv >= maxLevel ? -1 : info.mMaxSpeedLv + 1;
								newLevel = info.mMaxSpeedLv;
								break;
						case 2:
								info.mTurboLv = info.mTurboLv >= maxLevel ? -1 : info.mTurboLv + 1;
								newLevel = info.mTurboLv;
								break;
						case 3:
								info.mAccLv = info.mAccLv >= maxLevel ? -1 : info.mAccLv + 1;
								newLevel = info.mAccLv;
								break;
						default:
								return false;
				}

				if (newLevel <= 0)
				{
						return false;
				}

				if (mCarAttrDict.ContainsKey(carId.ToString()))
				{
						mCarAttrDict[carId.ToString()] = info.ToString();
				}
				else
				{
						mCarAttrDict.Add(carId.ToString(), info.ToString());
				}

				PlayerSettingsManager.Instance().SetDictionary(CAR_ATTR_LEVEL, mCarAttrDict);
				Save();
				return true;
		}

		/// <summary>
		/// obj is the cost, read with Convert.ToInt32. Money is taken only when the upgrade is
		/// saved, and listeners receive the car's stored level from mCarLevelDict plus the upgraded
		/// attrId.
		/// </summary>
		public virtual void ConfirmUpgradeCarAttrLevel(object obj)
		{
				int cost = System.Convert.ToInt32(obj);
				int attrId = GetNowUpgradeAttr();

				if (UpgradeCarAttrLevel(mUpgradeCarId, attrId))
				{
						WalletManager.Instance().MoneyAddition(-cost);

						BeginUpCarNotify();

						for (int i = 0; i < mUpCarNotifyList.Count; i++)
						{
								mUpCarNotifyList[i].OnUpgradeCarLevel(GetCurrCarLevel(mUpgradeCarId), attrId);
						}

						EndUpCarNotify();
				}
		}

		public virtual void Save()
		{
				PlayerSettingsManager.Instance().Save();
		}

		private void BeginNotify()
		{
				mLockNotify = true;
		}

		/// <summary>
		/// Clearing the lock before draining the queue lets later UnRegisterNotify calls remove
		/// listeners directly again.
		/// </summary>
		private void EndNotify()
		{
				mLockNotify = false;

				if (mPendingDelList.Count > 0)
				{
						for (int i = 0; i < mPendingDelList.Count; i++)
						{
								if (mNotifyList.Contains(mPendingDelList[i]))
								{
										mNotifyList.Remove(mPendingDelList[i]);
								}
						}

						mPendingDelList.Clear();
				}
		}

		private void BeginUpCarNotify()
		{
				mLockUpCarNotify = true;
		}

		private void EndUpCarNotify()
		{
				mLockUpCarNotify = false;

				if (mPendingDelUpCarList.Count > 0)
				{
						for (int i = 0; i < mPendingDelUpCarList.Count; i++)
						{
								if (mUpCarNotifyList.Contains(mPendingDelUpCarList[i]))
								{
										mUpCarNotifyList.Remove(mPendingDelUpCarList[i]);
								}
						}

						mPendingDelUpCarList.Clear();
				}
		}
}
