/*
 * Tracks a daily sign-in streak in player settings by storing a consecutive-day count and the last
 * sign-in date. It measures whole days between that date and today, resets the streak when a day
 * is missed, and grants coins plus a random prop scaled by a multiplier.
 */
using UnityEngine;
using System;

[System.Serializable]
public class SignInManager
{
	[System.NonSerialized] private static SignInManager mInstance = null;

	private readonly string SERIES_SIGNIN = "SIGIN";
	private readonly string LAST_SIGIN_DAY = "Days";
	private readonly int SIGN_IN_CAR_ID = 12007;

	public SignInManager()
	{
	}

	// Singleton
	public static SignInManager Instance( )
	{
		if( mInstance == null )
			mInstance = new SignInManager( );
		return mInstance;
	}

	// Methodd
	public virtual int GetSignInCarID(){ return SIGN_IN_CAR_ID; }

	public virtual void SetSeries( int val )
	{
		PlayerSettingsManager.Instance().SetInt( SERIES_SIGNIN, val );
	}

	public virtual int GetSeries( )
	{
		return PlayerSettingsManager.Instance().GetInt( SERIES_SIGNIN, 0 );
	}

	/// <summary>
	/// Saves today's date and increments the streak, without checking whether today was already
	/// counted.
	/// </summary>
	public virtual void SetSiginDay( )
	{
		PlayerSettingsManager.Instance().SetString( LAST_SIGIN_DAY, System.DateTime.Now.ToString("d") );
		SetSeries( GetSeries() + 1 );
	}

	public virtual string GetLastSiginDay( ) { return PlayerSettingsManager.Instance().GetString( LAST_SIGIN_DAY, "" ); }

	/// <summary>
	/// Returns -1 when no date has been stored, and also resets the streak to 0 in that case.
	/// </summary>
	public virtual int GetSignInDayInterval( )
	{
		string strLastDay = GetLastSiginDay();
		if( string.IsNullOrEmpty( strLastDay )  )
		{
			SetSeries( 0 );
			return -1;
		}

		System.DateTime lastDay = System.DateTime.Parse(strLastDay);
		// 一定要这样写，否则时间转换会误差
		System.DateTime dayNow = System.DateTime.Parse( DateTime.Now.ToString("d") );

		TimeSpan ts = dayNow - lastDay;
		return ts.Days;
	}

	public virtual bool IsTodaySignin() { return GetSignInDayInterval() == 0; }

	public virtual bool IsSeries()
	{
		int temp = GetSignInDayInterval();
		// A gap of 0 or 1 day keeps the streak; any other value, including -1, resets it to 0.
		if( 1 == temp || 0 == temp )
		{
			return true;
		}

		SetSeries( 0 );
		return false;
	}
	
	public virtual void Reward( int mul ) 
	{
		// Example: mul 3 gives 8000 + 3000*2 = 14000 coins and 6 props, before PrivilegeManager
		// adjusts both amounts.
		int coin = 8000 + 3000 * (mul-1);
		int numeProp = 2 * mul;

		// The prop ID is chosen by passing PropFactory a random value between 0 and 1.
		int temp = PropFactory.GetPropID( UnityEngine.Random.Range(0.0f , 1 ) );

		coin = PrivilegeManager.Instance().CalculateSignReward( EAdditionReward.AR_GoldCoin, coin );
		numeProp = PrivilegeManager.Instance().CalculateSignReward( EAdditionReward.AR_Prop, numeProp );

        WalletManager.Instance().MoneyAddition(coin);
		PlayerInfoManager.Instance().PropAddition( temp, numeProp );

        // Message 1051 is filled with the coin amount, the prop name and the prop count.
        SystemCaller.Instance().CreateToast(StringEx.ComposeString(GameMessageManager.Instance().GetString(1051),
            coin, PlayerInfoManager.Instance().GetPropName(temp), numeProp));
	}
}
