/*
 * Keeps the player's gold and gem balances, stores them through PlayerSettingsManager, and runs
 * the purchase, gem-to-gold exchange, first-purchase and double-reward flows. WalletManager is a
 * lazily created singleton whose constructor loads the exchange table from XML, then the saved
 * balances. Balance changes go through MoneyAddition or GemAddition into ChangeMoney or ChangeGem,
 * which save and then notify registered IWallet listeners between BeginNotify and EndNotify, so
 * listeners unregistered during a callback are removed afterwards. A gem shortfall goes to
 * DoPurchase, which picks an order code for the missing gems and either orders at once or shows a
 * confirmation dialog.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class PurchaseMoneyItem
{
	public string mText;
	public int mAction;
}

/// <summary>
/// One exchange offer: pay mExchangeGem gems to receive mDeltaGold gold.
/// </summary>
[Serializable]
public class ExchangeDataUnit
{
	public int mDeltaGold;
	public int mExchangeGem;
}

[Serializable]
public class PurchaseMoneyArray
{
	public PurchaseMoneyItem[] arrItem;
	public string[] mItemStr;

	/// <summary>
	/// Built once from the non-null items and cached in mItemStr, so later changes to arrItem are
	/// not reflected. A null entry also shifts every later text down one index relative to
	/// GetAction.
	/// </summary>
	public virtual string[] GetItemList()
	{
		if (arrItem == null)
			return null; 


		if (mItemStr == null)
		{
			List<string> strList = new List<string>();
			for (int idx = 0; idx < arrItem.Length; ++idx)
			{
				if (arrItem[idx] != null)
				{
					strList.Add(arrItem[idx].mText); 
				}
			}

			mItemStr = strList.ToArray();
		}
		return mItemStr;
	}

	/// <summary>
	/// Returns -1 when there is no array or the index falls outside it, for example index 3 with
	/// three items.
	/// </summary>
	public virtual int GetAction(int index)
	{
		if (arrItem == null)
			return -1;
		if (index < 0 || index > arrItem.Length - 1)
			return -1; 
		return arrItem[index].mAction;
	}

}


[Serializable]
public class WalletManager
{
		[NonSerialized]
		const string WALLET_DATA_KEY = "Wallet_Count";
		[NonSerialized]
		const string GEM_DATA_KEY = "Gem_Count";
		[NonSerialized]
		const string FRIST_PURCHASE = "Frist_Purchase_T";
	[NonSerialized]
	const string DOUBLE_REWARD = "DOUBLE_REWARD";
		[NonSerialized]
		const string CONFIG_PATH = "config/Wallet/PurchaseList.csv";
	[NonSerialized]
	const string EXCHANGE_CONFIG_PATH  = "config/Purchase/ExchangeData";

		[NonSerialized]
		const float EXCHANGE_RATE_A = 0.0001f;
		[NonSerialized]
		static readonly float EXCHANGE_RATE_B = -5.625e-08f;
		[NonSerialized]
		static readonly float EXCHANGE_RATE_C = 0.03375f;
		[NonSerialized]
		const float EXCHANGE_RATE_D = 1F;
		[NonSerialized]
		const float EXCHANGE_RATE_E = 0.805F;
		[NonSerialized]
		const float EXCHANGE_LINE_A = 600000;
		[NonSerialized]
		const float EXCHANGE_LINE_B = 4200000;

		[NonSerialized]
		public const float PURCHASE_DISCOUNT = 0.8F;
		[NonSerialized]
		public const bool	DEFAULT_TWICE_CONFIRM = true;

		[NonSerialized]
		static WalletManager mInstance;

		bool mIsTwiceConfirm;
	
		List<IWallet>	mNotifyList;
		/// <summary>
		/// Listeners unregistered while mLockNotify is set wait here until EndNotify removes them,
		/// so the notify loops never see mNotifyList shrink mid-iteration.
		/// </summary>
		List<IWallet>	mPendingDelList;
		bool			mLockNotify;
		UInt32 mCurMoney;			//< such as Gold
		UInt32 mCurGem;				//< such as diamond
		/// <summary>
		/// First purchase stays open while this equals 0x321FB3, the default for the stored value;
		/// SetCanFirstPurchase(0) closes it.
		/// </summary>
		int mFristPurchase;
	    int  mDoubleReward;
		PurchaseMoneyArray mPurchaseArray;
		ExchangeDataUnit mCurrentExchangeDataUnit;
		Dictionary<int, ExchangeDataUnit> mExchangeDataDict;
		
		///	Constructors
		///    
		public WalletManager()
		{
			mIsTwiceConfirm = DEFAULT_TWICE_CONFIRM;
			mNotifyList		= new List< IWallet >();
			mPendingDelList = new List< IWallet >();

			mFristPurchase = 0x321FB3;
		    mDoubleReward = 0x21801C;
			mExchangeDataDict = new Dictionary<int, ExchangeDataUnit>();
			LoadExchangeData();
			LoadSaveData();
			// The stored values replace the ones set above, falling back to the same numbers when
			// nothing is stored.
			mFristPurchase = PlayerSettingsManager.Instance().GetInt(FRIST_PURCHASE, 0x321FB3);
		    mDoubleReward = PlayerSettingsManager.Instance().GetInt(DOUBLE_REWARD, 0x21801C);
		}

		public static WalletManager Instance()
		{
			if(mInstance == null)
				mInstance = new WalletManager();
			return mInstance;
		}
		public virtual bool GetIsTwiceConfirm()
		{
			return mIsTwiceConfirm;
		}
		public virtual void DisableTwiceConfirm()
		{
			mIsTwiceConfirm = false;
		}


		public virtual bool CanFristPurchase()
		{
			return  mFristPurchase == 0x321FB3;
		}

	/// <summary>
	/// True whenever the stored value differs from 0x21801C; DoubleReward writes and saves 0.
	/// </summary>
	public virtual bool CanDoubleReward()
	{
		return mDoubleReward != 0x21801C;
	}

	public virtual void OrderDoubleReward()
	{
		PurchaseManager.Instance().OrderItem(30002);
	}
	public virtual void DoubleReward()
	{
		mDoubleReward = 0;
		PlayerSettingsManager.Instance().SetInt(DOUBLE_REWARD, mDoubleReward);
		PlayerSettingsManager.Instance().Save();
		SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(10003));
		PrivilegeManager.Instance().NotifyPurchaseDoubleReward(true);
		SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1206));
	}
		public virtual void RegisterNotify(IWallet notify)
		{
			if(!mNotifyList.Contains(notify))
				mNotifyList.Add(notify);
		}

		/// <summary>
		/// While a notify loop runs, removal is deferred to mPendingDelList instead of changing
		/// mNotifyList.
		/// </summary>
		public virtual void UnRegisterNotify(IWallet notify)
		{
			if(!mLockNotify)
			{
				if(mNotifyList.Contains(notify))
					mNotifyList.Remove(notify);
				return;
			}
			
			if(!mPendingDelList.Contains(notify))
				mPendingDelList.Add(notify);
		}

		//< More
		public virtual UInt32 GetCurrMoney()
		{
			return mCurMoney;
		}

	/// <summary>
	/// On the first purchase, shows a dialog, closes the first-purchase state, stores it and
	/// credits twice the amount, so 1000 becomes 2000; otherwise it shows only a toast. The task
	/// collector then records the credited amount.
	/// </summary>
	public virtual void PurchaseMoneyAddition(int addition)
		{
			if(CanFristPurchase())
			{
				//< Create SYSTEM dialog
				CallSysDialog SysDialog = new CallSysDialog();
				SysDialog.mOKText			= GameMessageManager.Instance().GetString(0x3FC);
				SysDialog.mTitle	 		= GameMessageManager.Instance().GetString(0x2725); 
				SysDialog.mText				= StringEx.ComposeString(GameMessageManager.Instance().GetString(0x2726),addition );
				SystemCaller.Instance().CreateWarningDialog(SysDialog);
				
				SetCanFirstPurchase(0);
				PlayerSettingsManager.Instance().SetInt(FRIST_PURCHASE, mFristPurchase);
				addition += addition;
				ActivityManager.Instance().RefreshStateByType(EActivityType.FirstPay);
			}
			else
			{
				SystemCaller.Instance().CreateToast(StringEx.ComposeString(GameMessageManager.Instance().GetString(0x41E),addition));
			}
		    MoneyAddition(addition);
			TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Currency_Buy, 1, (UInt32)addition);
		}

		/// <summary>
		/// Adds a signed amount through int arithmetic. A negative amount is recorded as spending
		/// by its magnitude, so 500 plus -200 leaves 300 and reports 200 spent.
		/// </summary>
		public virtual void MoneyAddition(int addition)
		{
			mCurMoney = (UInt32)((int)mCurMoney + addition);
			ChangeMoney(mCurMoney);
			if(addition < 0)
			{
				AchievementCollector.Instance().IncAndSyncAchieveData(EAchvDataType.DT_CoinPay,(UInt32)(-addition));
				TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Currency_Use, 1, (UInt32)(-addition));
			}
		}

		/// <summary>
		/// Saves both balances before notifying, so listeners see the stored state; the lock defers
		/// any unregistering they do.
		/// </summary>
		public virtual void ChangeMoney(UInt32 curCount)
		{
			mCurMoney = curCount;
			SaveMoney();
			BeginNotify();
			for(int idx = 0; idx < mNotifyList.Count; ++idx)
			{
				mNotifyList[idx].OnChangeWallet((int)mCurMoney);
			}
			EndNotify();
		}

		//< Order money.
		public virtual void PurchaseMoney()
		{
			UipRecharge dialog = (UipRecharge)Singleton<UiManager>.Instance().GetUiPage(typeof(UipRecharge));
			if(dialog && !dialog.IsVisible())
				dialog.ShowModal();
		}

		/// <summary>
		/// for ExchangeGoldNotEnough， to go to purchase.
		/// </summary>
		public virtual bool GoToPurchaseMoney(object obj)
		{
			int money = System.Convert.ToInt32(obj);
			PurchaseOrderMoney(CoinCfgManager.Instance().GetTheFitableMeal(money));

			return false;
		}

		public virtual void PurchaseOrderMoney(int orderCode)
		{
			PurchaseManager.Instance().OrderItem(orderCode);
		}


		//< Order Gem
		public virtual void PurchaseGem()
		{
			UipBuyGems dialog = (UipBuyGems)Singleton<UiManager>.Instance().GetUiPage(typeof(UipBuyGems));
			if(dialog && !dialog.IsVisible())
				dialog.ShowModal();
		}

		public virtual UInt32 GetCurrentGem()
		{
			return mCurGem;
		}


		/// <summary>
		/// Returns false without doing anything when the balance already exceeds the target; an
		/// equal balance continues. Example: 300 gold and a target of 1000 give a shortfall of 700,
		/// which is ordered at once when twice confirmation is off and otherwise stored in the
		/// dialog's mObject. Returns false if no IAP unit matches.
		/// </summary>
		public virtual bool TryExchangeGold(int targetGoldValue)
		{
			if(GetCurrMoney() > targetGoldValue)
				return false;

			if(!Instance().GetIsTwiceConfirm())
			{
				GoToPurchaseMoney(targetGoldValue - GetCurrMoney());
				return false;
			}

			string strAddition = String.Empty;

			if(CanFristPurchase())
			{
				strAddition = GameMessageManager.Instance().GetString(0x430);
			}

			CallSysDialog	SysDialog = new CallSysDialog();
			SysDialog.mObject						= targetGoldValue - GetCurrMoney();
			SysDialog.mTitle						= GameMessageManager.Instance().GetString(0x444);
			SysDialog.mText							= StringEx.ComposeString(GameMessageManager.Instance().GetString(0x2724),targetGoldValue, strAddition);

			IAPCodeUnit	IAPunit		= PurchaseManager.Instance().GetIAPUnit(GarageManager.Instance().GetDeltaMoney(targetGoldValue));
			if(IAPunit == null)
				return false;

			SysDialog.mExText						= StringEx.ComposeString(GameMessageManager.Instance().GetString(0x460), IAPunit.mValue, IAPunit.mDesc);
			SysDialog.mOKCallBack					= GoToPurchaseMoney;
						
			UipBuyItems dialog = (UipBuyItems)Singleton<UiManager>.Instance().GetUiPage(typeof(UipBuyItems));
			if(dialog && !dialog.IsVisible())
				dialog.CreateWindow(SysDialog, false, UipBuyItems.InteractType.ExChangeCoinNotEnough);

			return true;
		}

		/// <summary>
		/// An unknown meal id does nothing.
		/// </summary>
		public virtual void ExChangeGoldMeal(int meal)
		{
			if(!mExchangeDataDict.ContainsKey(meal))
				return;

			ExchangeToGold( mExchangeDataDict[meal] );
		}

		//< Purchase Helper
		void SetCanFirstPurchase(int canFirst)
		{
			if(canFirst != mFristPurchase && ( canFirst == 0 ))
			{
				mFristPurchase = canFirst;
				ActivityManager.Instance().RefreshStateByType(EActivityType.FirstPay);
			}
			
			mFristPurchase = canFirst;
		}

		bool NochangeGem(object obj)
		{
			NotifyExchangeGoldFailed();
			return true;
		}

		/// <summary>
		/// Dialog callback: null or false means the player declined, and any other object must be
		/// an ExchangeDataUnit.
		/// </summary>
		bool ExchangeGem(object obj)
		{
			if(obj == null || (obj is bool && !(bool)obj))
				return false;

			ExchangeDataUnit data = obj as ExchangeDataUnit;
			if(data == null)
			{
				DebugLog.Error("Missing ExchangeData!!!!!!!");
				return false;
			}
			
			ExchangeToGold( data );
			
			return true;
		}

		/// <summary>
		/// Computes the shortfall between targetGem and the current balance, so 50 wanted with 20
		/// held gives 30, then maps it to the fitting gem meal.
		/// </summary>
		int GetDeltaOrderCode(int targetGem)
		{
			int deltaMoney	= (int)(targetGem - GetCurrentGem());
			return GemCfgManager.Instance().GetTheFitableMeal(deltaMoney);
		}

		/// <summary>
		/// With enough gems, deducts the gems and then adds the gold, so listeners get both
		/// changes, and signals success with a sound. Otherwise signals failure and starts a
		/// purchase for the missing gems, which is the full price minus the balance.
		/// </summary>
		void ExchangeToGold(ExchangeDataUnit data)
		{
			if(GetCurrentGem() >= data.mExchangeGem)
			{
				GemAddition(-data.mExchangeGem);
				MoneyAddition(data.mDeltaGold);
				NotifyExchangeGoldSuccess();
				
				Singleton<SoundManager>.Instance().PlayGuiSound(ESndUiSound.Purchase);
			}
			else
			{
				NotifyExchangeGoldFailed();
				DoPurchase(data.mExchangeGem);
			}
		}


		//<	Order Gem
		public virtual void PurchaseGemAddition(int addition)
		{
			if(CanFristPurchase())
			{
				//< Create SYSTEM dialog
				CallSysDialog SysDialog = new CallSysDialog();
				SysDialog.mOKText			= GameMessageManager.Instance().GetString(0x3FC);
				SysDialog.mTitle	 		= GameMessageManager.Instance().GetString(0x41C); 
				SysDialog.mText				= StringEx.ComposeString(GameMessageManager.Instance().GetString(0x41D), addition);
				SystemCaller.Instance().CreateWarningDialog(SysDialog);
				
				SetCanFirstPurchase(0);
				PlayerSettingsManager.Instance().SetInt(FRIST_PURCHASE, mFristPurchase);
				addition += addition;
			}
			else
			{
				SystemCaller.Instance().CreateToast(StringEx.ComposeString(GameMessageManager.Instance().GetString(0x2710),addition));
			}
			GemAddition(addition);
		}

		/// <summary>
		/// Adds a second toast, with the undoubled amount and extraMsg, after PurchaseGemAddition's
		/// own dialog or toast.
		/// </summary>
		public virtual void PurchaseGemAddition(int addition, string extraMsg)
		{
			PurchaseGemAddition(addition);
			SystemCaller.Instance().CreateToast(StringEx.ComposeString(GameMessageManager.Instance().GetString(0x2710), addition) + "\n" + extraMsg + "");
		}

		/// <summary>
		/// Nothing here checks the balance for a negative amount; ExchangeToGold and
		/// PurchaseOrderByGem compare the balance before calling.
		/// </summary>
		public virtual void GemAddition(int addition)
		{
			mCurGem = (UInt32)((int)mCurGem + addition);
			ChangeGem(mCurGem);
			if(addition < 0)
			{
				AchievementCollector.Instance().IncAndSyncAchieveData(EAchvDataType.DT_DiamondPay,(UInt32)(-addition));
				TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Currency_Use, 2, (UInt32)(-addition));
			}
		}

		public virtual void ChangeGem(UInt32 gemCount)
		{
			mCurGem = gemCount;
			SaveMoney();
			BeginNotify();
			for(int idx = 0; idx < mNotifyList.Count; ++idx)
			{
				mNotifyList[idx].OnChangeGem((int)mCurGem);
			}
			EndNotify();
		}

		public virtual void PurchaseOrderGem(int orderCode)
		{
			PurchaseManager.Instance().OrderItem( orderCode );
		}

		public virtual void PurchaseOrderByGem(int gemPay)
		{
			PurchaseOrderByGem(gemPay, null, null);
		}

		//< Order according to paying
		public virtual void PurchaseOrderByGem(int gemPay, DCallSysDialogButtonDelegate OKCallBack, DCallSysDialogButtonDelegate CancelCallBack)
		{
			if(GetCurrentGem() >= gemPay)
			{
				GemAddition(-gemPay);
			}
			else
			{
				DoPurchase(gemPay, OKCallBack, CancelCallBack);
			}
		}

		void DoPurchase(int deltaGem)
		{
			DoPurchase(deltaGem, null, null);
		}

		/// <summary>
		/// Logs and returns when no IAP unit matches the order code. On the two platform types
		/// tested, the order is placed at once and the callbacks go unused; otherwise the dialog
		/// carries the order code in mObject.
		/// </summary>
		void DoPurchase(int deltaGem, DCallSysDialogButtonDelegate OKCallBack, DCallSysDialogButtonDelegate CancelCallBack)
		{
			int OrderCode = GetDeltaOrderCode(deltaGem);
			IAPCodeUnit IAPunit = PurchaseManager.Instance().GetIAPUnit(OrderCode);
			if(IAPunit == null)
			{
				DebugLog.Error("Missing IAP Code-" + OrderCode);
				return;
			}

			CallSysDialog	SysDialog = null;

			if( HotBloodRacing.EPLATFORM_TYPE.SelfTest == HotBloodRacing.Instance().mPlatformType || HotBloodRacing.EPLATFORM_TYPE.FeiFan == HotBloodRacing.Instance().mPlatformType)
			{
				PurchaseOrderGem(OrderCode);
			}
			else
			{
				SysDialog = new CallSysDialog();
				SysDialog.mText							= GameMessageManager.Instance().GetString(0x47A);
				SysDialog.mOKText						= StringEx.ComposeString(GameMessageManager.Instance().GetString(0x47B), IAPunit.mValue, IAPunit.mDesc);
				SysDialog.mObject						= OrderCode;
				SysDialog.mOKCallBack					= OKCallBack;
				SysDialog.mCancelCallBack				= CancelCallBack;
				
				UipPurchaseConfirm dialog = (UipPurchaseConfirm)Singleton<UiManager>.Instance().GetUiPage(typeof(UipPurchaseConfirm));
				if(dialog)
				{
					dialog.SetupDialog(SysDialog);
				}
			}
		}

		void NotifyExchangeGoldSuccess()
		{
			BeginNotify();
			for(int idx = 0; idx < mNotifyList.Count; ++idx)
			{
				mNotifyList[idx].OnExchangeGoldSuccess((int)mCurMoney);
			}
			EndNotify();
		}

		void NotifyExchangeGoldFailed()
		{
			BeginNotify();
			for(int idx = 0; idx < mNotifyList.Count; ++idx)
			{
				mNotifyList[idx].OnExchangeGoldFail();
			}
			EndNotify();
		}
		void NotifyGiveUPExchange()
		{
		}
			
		/// <summary>
		/// Converts a gold amount to gems piecewise, rounding up. 100000 gives 10; 1000000 gives
		/// (1.03375 - 0.05625) × 100 = 97.75, so 98; 5000000 gives 500 × 0.805 = 402.5, so 403.
		/// Negative or NaN input gives 0.
		/// </summary>
		float Exchange(float deltaGold)
		{
			if(!(deltaGold >= 0))
				return 0;
			
			float GemCount = 0;
			if(deltaGold <= EXCHANGE_LINE_A)
			{
				GemCount = EXCHANGE_RATE_A * deltaGold;
			}
			else if(deltaGold > EXCHANGE_LINE_A && deltaGold < EXCHANGE_LINE_B)
			{
				GemCount = ((EXCHANGE_RATE_B*deltaGold + EXCHANGE_RATE_C + 1) * deltaGold) * EXCHANGE_RATE_A;
			}
			else
			{
				GemCount = EXCHANGE_RATE_A * deltaGold * EXCHANGE_RATE_E;
			}
			
			// Rounds up only when there is a fractional part, so whole results stay unchanged.
			int fint = (int)GemCount;
			if(GemCount > fint)
				GemCount = fint + 1;
			
			return GemCount;
		}

	void SaveMoney()
	{
		PlayerSettingsManager.Instance().SetUInt(WALLET_DATA_KEY, mCurMoney);
		PlayerSettingsManager.Instance().SetUInt(GEM_DATA_KEY, mCurGem);
	}

	void LoadSaveData()
	{
		mCurMoney = PlayerSettingsManager.Instance().GetUInt(WALLET_DATA_KEY);
		mCurGem	  = PlayerSettingsManager.Instance().GetUInt(GEM_DATA_KEY);
	}

	void BeginNotify()
	{
		mLockNotify = true;
	}

	/// <summary>
	/// Clears the lock before removing the pending listeners, then empties the pending list.
	/// </summary>
	void EndNotify()
	{
		mLockNotify = false;
		if(mPendingDelList.Count > 0)
		{
			for(int idx = 0; idx < mPendingDelList.Count; ++idx)
			{
				if(mNotifyList.Contains(mPendingDelList[idx]))
					mNotifyList.Remove(mPendingDelList[idx]);
			}
			mPendingDelList.Clear();
		}
	}

	/// <summary>
	/// Reads each Exchange node, keyed by actionId; Dictionary.Add throws ArgumentException on a
	/// repeated actionId.
	/// </summary>
	void LoadExchangeData()
	{
		ConfigXml xml  = new ConfigXml(EXCHANGE_CONFIG_PATH);
		while(xml.FindChildNode("Exchange"))
		{
			int exChangeActionId = xml.GetChildAttrib_Int("actionId");
			ExchangeDataUnit unit = new ExchangeDataUnit();
			unit.mExchangeGem = xml.GetChildAttrib_Int("gemCount");
			unit.mDeltaGold = xml.GetChildAttrib_Int("goldCount");
			mExchangeDataDict.Add(exChangeActionId, unit);
		}

	}
}
