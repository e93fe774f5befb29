/*
 * Runs a monthly sign-in calendar: it keeps the current month's sign-in count, the last sign-in
 * date and a per-day flag string in player settings, and builds the month's reward table from an
 * XML config. Initialize must run first; it restores the saved state, reads every reward and
 * replacement entry, and then builds the current month's table. DoSignIn checks the date and
 * grants the reward for the next sign-in index. It then saves the count and date and notifies
 * registered listeners. A month change rebuilds the table, and a last sign-in from an earlier
 * month resets the count and day flags.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class MouthSignInManager
{
	/// <summary>
	/// Created lazily by Instance(), so all callers share one set of sign-in state.
	/// </summary>
	[System.NonSerialized] private static MouthSignInManager mInstance = null;
	private readonly string MouthSignInCfg = "config/MouthSignInCfg/MouthSignInCfg" ;

	private readonly string LAST_MOUTH_SIGIN_DAY = "MouthSignDay" ;
	private readonly string MOUTH_SIGIN_CNT = "MouthSignCnt" ;
	private readonly string MOUTH_SIGIN_DAY_LIST = "MouthSignDayList" ;
	private readonly int MOUTH_MAX_DAY = 31 ;
	private readonly int MOUTH_MAX_MOUTH = 12 ;
	/// <summary>
	/// Thirty-one '0' characters, one per calendar day; this is the stored day list's default and
	/// reset value.
	/// </summary>
	private readonly string STR_SIGN_IN_EMPTY = "0000000000000000000000000000000" ;
	private string mLastSignInDay = string.Empty;
	/// <summary>
	/// Number of sign-ins this month; DoSignIn uses it as the day index into the reward table, so
	/// the nth sign-in gets entry n-1 whatever the calendar date.
	/// </summary>
	private int mMouthSignCnt = 0;
	/// <summary>
	/// Month number for which mCurMouthSignInCfg was last built.
	/// </summary>
	private int mCurMouthCache = 0 ;
	/// <summary>
	/// Day flags: index day-1 holds '1' once that calendar day was signed in.
	/// </summary>
	private char[] mSignInList;

	// 领取奖励通知
	protected List<ISignIn> mNotifyList = new List<ISignIn>();

	/// <summary>
	/// Reward arrays keyed by the config's TotalMouth value; GetCfgByCurMouth reads key 1 for
	/// 31-day months and key 2 for all others.
	/// </summary>
	private Dictionary<int, MouthSignInCfg[]> mAllSignInCfg = new Dictionary<int, MouthSignInCfg[]>();
	private Dictionary<int, MouthSignInCfg> mCurMouthSignInCfg = new Dictionary<int, MouthSignInCfg>();
	/// <summary>
	/// Replacement rules keyed by source item ID; a later REPLACE with the same source overwrites
	/// an earlier one.
	/// </summary>
	private Dictionary<int, MouthReplaceItem> mMouthReplaceItem = new Dictionary<int, MouthReplaceItem>();

	// Singleton
	public static MouthSignInManager Instance( )
	{
		if( mInstance == null )
			mInstance = new MouthSignInManager( );

		return mInstance;
	}

	// 构造&析构
	public MouthSignInManager()
	{
		mSignInList = new char[MOUTH_MAX_DAY];
	}

	// 初始化
	public virtual void Initialize() 
    {
		mLastSignInDay = PlayerSettingsManager.Instance().GetString( LAST_MOUTH_SIGIN_DAY, string.Empty ) ;
		mMouthSignCnt = PlayerSettingsManager.Instance().GetInt( MOUTH_SIGIN_CNT, 0 ) ;

		string SigInList = string.Empty;
		// The stored string must hold at least 31 characters, because the loop below copies
		// exactly that many.
		SigInList = PlayerSettingsManager.Instance().GetString( MOUTH_SIGIN_DAY_LIST, STR_SIGN_IN_EMPTY);
		for (int i = 0; i < MOUTH_MAX_DAY; ++i)
			mSignInList[i] = SigInList[i];

		// The config must load before ReFreshSignInCfg, which picks from mAllSignInCfg and applies
		// mMouthReplaceItem.
		LoadCfg();

		// 初始化当月配置
		ReFreshSignInCfg();
	}

	public virtual void RegisterNotify( ISignIn notify )
	{
		// A listener registered twice is kept only once, so it gets each notification once.
		if( !mNotifyList.Contains( notify ) )
			mNotifyList.Add( notify ) ;
	}
	
	public virtual void UnRegisterNotify( ISignIn notify )
	{
		if( mNotifyList.Contains( notify ) )
			mNotifyList.Remove( notify ) ;
	}


	public virtual bool GetIsCanDoubleAward(ItemInfo itemInfo)
	{
		// Returns false for item ID 2 and for item types 3 and 4, and true for everything else.
		bool cannot = true;
		if( 2 == itemInfo.mItemID ) //不翻倍火箭
			cannot = false;
		else if( 3 == itemInfo.mItemType )	// 消耗品不享受翻倍
			cannot = false;
		else if( 4 == itemInfo.mItemType )	// 特殊道具不享受翻倍
			cannot = false;

		return cannot;
	}

	// 刷新签到数据
	public virtual void ReFreshSignInData()
	{
		// The reward table is rebuilt when the month differs from the cached month.
		if( DateTime.Now.Month != mCurMouthCache )
			ReFreshSignInCfg();

		// An empty last date parses to DateTime(0), which is never in the current month, so a
		// first run also resets the data.
		if( !GetIfInSameMouth( GetDateTimeByString( GetLastSignInDay() ) ) )
		{
			ReSetSignInData();
		}			
	}

	// 执行签到
	public virtual void DoSignIn()
	{
		// This check can itself call ReFreshSignInData, so a new month's reset happens before
		// GetMouthSignCnt is used as the index.
		if( !GetIfCanSignInToday() )
			return ;

		MouthSignInCfg mouthSignInCfg = Instance().GetCurMouthSignInCfgByIndex( GetMouthSignCnt() );
		int nAwardItemCnt = mouthSignInCfg.mAwardItemCnt ;
		// Example: a configured count of 5 for item 1 grants 50000.
		if( 1 == mouthSignInCfg.mAwardItemID )						// 判定为世界币
			nAwardItemCnt *= 10000;									// 世界币要*1W倍才是真正到账金额

		// 非会员，新手礼包购买的玩家，签到奖励翻倍
		float fAwardFactor = 1.0f;
		ItemInfo itemInfo = ItemManger.Instance().GetItemInfoByID(mouthSignInCfg.mAwardItemID);
		bool bCanDouble = GetIsCanDoubleAward(itemInfo);
		bool bPayMember = false;
		// Doubling applies only when CanFristPurchase returns false. With a count of 5 on item 1,
		// the player then gets 100000.
		if(!WalletManager.Instance().CanFristPurchase())
			bPayMember = true;

		if(bCanDouble)
		{
			if(bPayMember)
				fAwardFactor *= 2f;
		}

		int realAwardAmount = ItemManger.Instance().GivePlayerItemByID( mouthSignInCfg.mAwardItemID, (int)(nAwardItemCnt*fAwardFactor) ) ;

		UipSignInReward rewardpage =  (UipSignInReward)Singleton< UiManager >.Instance().GetUiPage( typeof( UipSignInReward ) );
		// The page gets the configured count times the factor, without the 10000 multiplier, so
		// the example above shows 10.
		if( rewardpage ) rewardpage.ShowGetReward( realAwardAmount, (int)(mouthSignInCfg.mAwardItemCnt*fAwardFactor) ) ;

		// Count and date are saved before listeners run, so a listener that reads the state sees
		// today already signed in.
		SetMouthSignCnt(GetMouthSignCnt() + 1);
		SaveLastSignInDay();

		for( int i = 0 ; i < mNotifyList.Count; i ++ )
		{
			mNotifyList[i].OnSignInGetAward();
		}
		
		// The cumulative-login activity is refreshed after each successful sign-in.
		ActivityManager.Instance().RefreshStateByType(EActivityType.SumLogin);
	}

	public virtual void OnSignInFinished()
	{
		for (int i = 0; i < mNotifyList.Count; ++i)
		{
			mNotifyList[i].OnSignInFinished();
		}
	}

	public virtual int GetCurMouth()
	{
		return DateTime.Now.Month ;
	}

	// 获取当月签到计数
	public virtual int GetMouthSignCnt() { return mMouthSignCnt ; }

	// 设置当月签到计数
	public virtual void SetMouthSignCnt( int Cnt )
	{
		mMouthSignCnt = Cnt ;

		PlayerSettingsManager.Instance().SetInt( MOUTH_SIGIN_CNT, mMouthSignCnt ) ;
	}

	// 获取当月签到配置数据
	public virtual Dictionary<int, MouthSignInCfg> GetCurMouthSignInCfgAry() { return mCurMouthSignInCfg ; }
	public virtual MouthSignInCfg GetCurMouthSignInCfgByIndex( int index )
	{
		// Valid indices are 0 to 30 and must exist in the current table; otherwise it logs an
		// error and returns null.
		if( 0 <= index && MOUTH_MAX_DAY > index && mCurMouthSignInCfg.ContainsKey( index ) )
		{
			return mCurMouthSignInCfg[index] ;
		}
		else
		{
			Debug.LogError("GetCurMouthSignInCfgByIndex fail!~") ;
			return null;
		}
	}

	// 是否可以签到
	public virtual bool GetIfCanSignInToday( ) 
	{ 
		DateTime lastDate = GetDateTimeByString( GetLastSignInDay() ) ;

		// Signing in is allowed once per calendar day. Comparing both day-of-year and year keeps
		// the same day in another year from counting as today.
		if( DateTime.Now.DayOfYear != lastDate.DayOfYear || DateTime.Now.Year != lastDate.Year )
		{
			ReFreshSignInData();
			return true;
		}

		return false;
	}

	// 获取当月总天数
	public virtual int GetDaysInMonthNow() 
	{
		DateTime dt = DateTime.Now;
		return DateTime.DaysInMonth( dt.Year, dt.Month );
	}

	// 获取上次签到时间
	public virtual string GetLastSignInDay( )  { return mLastSignInDay ; }

	// 保存本次签到日期
	public virtual void SaveLastSignInDay( ) 
	{
		// The short-date "d" format depends on the current culture; GetDateTimeByString parses it
		// back with DateTime.Parse.
		mLastSignInDay = DateTime.Now.ToString("d") ;
		PlayerSettingsManager.Instance().SetString( LAST_MOUTH_SIGIN_DAY, mLastSignInDay ) ;

		// 修改签到天数统计
		int day = DateTime.Now.Day;
		// Day 1 maps to index 0 and day 31 to index 30.
		mSignInList[day-1] = '1';

		string str = new string(mSignInList);
		PlayerSettingsManager.Instance().SetString(MOUTH_SIGIN_DAY_LIST, str);

	}

	// 字符串转换为日期
	public virtual System.DateTime GetDateTimeByString(string str)
	{
		System.DateTime time = new System.DateTime();

		// Null or empty input becomes DateTime(0), year 1, which differs from any current date.
		if( !string.IsNullOrEmpty(str) )
			time = System.DateTime.Parse( str );
		else
			time = new System.DateTime(0);

		return time ;
	}

	// 判断是否当月
	public virtual bool GetIfInSameMouth( System.DateTime time ) 
	{
		DateTime dt = DateTime.Now;

		return ( dt.Year == time.Year && dt.Month == time.Month ) ? true : false ;
	}

	// Cfg Load
	private void LoadCfg()
	{
		// All three tables are cleared first, so a missing or invalid file leaves them empty.
		mAllSignInCfg.Clear() ;
		mCurMouthSignInCfg.Clear() ;
		mMouthReplaceItem.Clear();

		ConfigXml cfgXml = new ConfigXml( MouthSignInCfg );
		if( !cfgXml.IsValid() )
		{
			return ;
		}

		// SignIn
		if( !cfgXml.FindNode("SignIn") )
		{
			return ; 
		}

		if( !cfgXml.IntoNode() )
		{
			return; 
		}

		while( cfgXml.FindNode("ELEM") )
		{
			uint nTotalMouth		= cfgXml.GetAttrib_UInt("TotalMouth", 0) ;
			string szAwardItemID	= cfgXml.GetAttrib_String("ItemID");
			string szAwardItemCnt	= cfgXml.GetAttrib_String("ItemCnt");
			
			// An incomplete ELEM stops reading any further ELEM entries; entries read before it
			// are kept.
			if(0 == nTotalMouth || string.IsNullOrEmpty(szAwardItemID) || string.IsNullOrEmpty(szAwardItemCnt))
			{
				Debug.LogError("MouthSignInManager LoadCfg fail!~") ;
				break ;
			}

			string[] szIDAry  = szAwardItemID.Split(',') ;
			string[] szCntAry = szAwardItemCnt.Split(',') ;

			// Entry j of the comma-separated ID and count lists becomes day index j. Slots past
			// the end of the lists stay null.
			MouthSignInCfg[] SignInCfgAry = new MouthSignInCfg[MOUTH_MAX_DAY] ;
			for( int j = 0 ;j < szIDAry.Length || j < szCntAry.Length; j ++ )
			{
				// Create
				MouthSignInCfg tmpCfg = new MouthSignInCfg() ;

				// Set Data
				tmpCfg.mTotalMouth    = (int)nTotalMouth ;
				tmpCfg.mTotalDay      = j ;
				tmpCfg.mAwardItemID   = Convert.ToInt32( szIDAry[j] ) ;
				tmpCfg.mAwardItemCnt  = (int)Convert.ToUInt32( szCntAry[j] ) ;

				// Add To Cfg
				SignInCfgAry[j] = tmpCfg;
			}

			// Add To Mouth
			mAllSignInCfg[(int)nTotalMouth] = SignInCfgAry ;
		}

		// Replacement rules come from REPLACE elements read after the ELEM entries; one with a
		// zero value stops the scan.
		while( cfgXml.FindNode("REPLACE") )
		{
			uint nSrcItemID		= cfgXml.GetAttrib_UInt("SrcItemID", 0) ;
			uint nDstItemID		= cfgXml.GetAttrib_UInt("DstItemID", 0);
			uint nDstItemCnt	= cfgXml.GetAttrib_UInt("DstItemCnt", 0);

			if (0 == nSrcItemID || 0 == nDstItemID || 0 == nDstItemCnt)
			{
				Debug.LogError("MouthSignInManager LoadCfg fail!~");
				break;
			}

			// Create
			MouthReplaceItem tmpCfg = new MouthReplaceItem();
			tmpCfg.mSrcItemID = (int)nSrcItemID;
			tmpCfg.mDstItemID = (int)nDstItemID;
			tmpCfg.mDstItemCnt = (int)nDstItemCnt;
			
			// Add To Cfg
			mMouthReplaceItem[(int)nSrcItemID] = tmpCfg;
		}
	}

	private MouthSignInCfg[] GetCfgByCurMouth()
	{
		MouthSignInCfg[] AwardCfgAry = null ;

		int nDayCntByMouth = GetDaysInMonthNow() ;

		if( MOUTH_MAX_DAY == nDayCntByMouth )
			AwardCfgAry = mAllSignInCfg[1] ;
		else 
			AwardCfgAry = mAllSignInCfg[2] ;

		return AwardCfgAry ;
	}

	private void ReFreshSignInCfg()
	{
		mCurMouthSignInCfg.Clear();

		mCurMouthCache = DateTime.Now.Month;

		// The returned array is the one stored in mAllSignInCfg, so the replacements below change
		// those shared entries until LoadCfg reloads them.
		MouthSignInCfg[] AwardCfgAry = GetCfgByCurMouth();
		// Array slots left null by a short config list are skipped.
		for(uint i = 0; i < AwardCfgAry.Length; ++i)
		{
			if( null == AwardCfgAry[i] )
				continue;
			// A reward is swapped only when a replacement rule exists for its item and the player
			// already owns that item permanently.
			if( mMouthReplaceItem.ContainsKey(AwardCfgAry[i].mAwardItemID) 
				&& ItemManger.Instance().GetIfOwnForeverItemById(AwardCfgAry[i].mAwardItemID) )
			{
				// 掉落项和永久道具相同则，替换掉落项。
				int nItemID = AwardCfgAry[i].mAwardItemID;
				AwardCfgAry[i].mAwardItemID = mMouthReplaceItem[nItemID].mDstItemID;
				AwardCfgAry[i].mAwardItemCnt = mMouthReplaceItem[nItemID].mDstItemCnt;
			}

			mCurMouthSignInCfg[(int)i] = AwardCfgAry[i] ;
		}
	}

	// 数据重置
	private void ReSetSignInData( ) 
	{
		// reset
		SetMouthSignCnt(0);

		// reset sign in list
		mSignInList = STR_SIGN_IN_EMPTY.ToCharArray();
		// The reset list is written back so the cleared day flags survive a restart.
		string str = new string(mSignInList);
		PlayerSettingsManager.Instance().SetString(MOUTH_SIGIN_DAY_LIST, str);
	}

	//外部接口直接判断日期是否同月
	public virtual bool GetIfInSameMouth(string str)
	{
		DateTime dt = DateTime.Now;
		DateTime last = System.DateTime.Parse(str);
		return (dt.Year == last.Year && dt.Month == last.Month) ? true : false;
	}

	//获得签到天数
	public virtual int GetSignDaysBetween(int beginDay, int endDay)
	{
		// Both days must lie in 1 to 31 with beginDay before endDay; otherwise the result is 0.
		if (beginDay < 1 || beginDay > mSignInList.Length || endDay < 1 
			|| endDay > mSignInList.Length || beginDay >= endDay)
			return 0;

		int nSignedDays = 0;
		char szSigned = '0';
		// The range excludes endDay. For begin 1 and end 5 it checks indices 0 to 3, which are
		// days 1 to 4.
		for (int i = beginDay - 1; i < endDay - 1; ++i)
		{
			if(mSignInList[i] != szSigned)
				nSignedDays += 1;
		}

		return nSignedDays;
	}
}

[System.Serializable]
public class MouthSignInCfg
{
	/// <summary>
	/// Month-length key copied from the ELEM element's TotalMouth attribute.
	/// </summary>
	public int mTotalMouth = 0;	
	/// <summary>
	/// Zero-based day index within that element's list.
	/// </summary>
	public int mTotalDay = 0;
	public int mAwardItemID = 0;
	public int mAwardItemCnt = 0 ;
}

[System.Serializable]
public class MouthReplaceItem
{
	/// <summary>
	/// Item that triggers the replacement when the player permanently owns it.
	/// </summary>
	public int mSrcItemID = 0;
	public int mDstItemID = 0;
	public int mDstItemCnt = 0;
}
