/*
 * Static time helpers. They format a duration as minutes:seconds:hundredths or as minutes and
 * seconds, convert between seconds since 1970 and dates, and convert seconds to days. Both
 * formatters write the same static TimeSpan field on every call.
 */
using UnityEngine;
using System;

/// <summary>
/// 时间处理
/// </summary>
[Serializable]
public class TimeHelper
{
    [NonSerialized]
    static public readonly float SECONDS_PER_DAY = 86400.0F;
	[NonSerialized]
	static TimeSpan mTimeSpan ;
	
	static public string GetMatchTimeString( float seconds )
	{
		// Negative input shows a fixed maximum rather than a negative time.
		if( seconds < 0 )
			return "59:59:99" ;
		
		mTimeSpan = TimeSpan.FromSeconds( seconds ) ;
		// Hours are dropped, so 3725.5 seconds formats as 02:05:50.
		return string.Format("{0:00}:{1:00}:{2:00}", mTimeSpan.Minutes, mTimeSpan.Seconds, mTimeSpan.Milliseconds/10 );
	}
	static public string GetMatchTimeStringEx( float seconds )
    {
        if (seconds < 0)
            return "59:59:99";

        mTimeSpan = TimeSpan.FromSeconds(seconds);
        return string.Format("{0}分{1:00}秒", mTimeSpan.Minutes, mTimeSpan.Seconds );
    }
	
	[NonSerialized]
	static DateTime mOrginTime = new DateTime(1970, 1, 1);
	static public int GetTotalSecondsFromOrg()
	{
		// DateTime.Now is local and subtraction ignores DateTime kind, so this counts seconds
		// since 1970 on the local clock.
		return (int)DateTime.Now.Subtract( mOrginTime ).TotalSeconds ;
	}

    static public bool CompareNowToTime( int year, int month, int day)
    {
        // True only when now is strictly later than the start of the given date.
        return DateTime.Now > new DateTime( year, month, day);
    }

    static public DateTime SecondToDate(int second)
    {
        DateTime dt = new DateTime(1970, 1, 1);
        // ToLocalTime treats the unspecified-kind 1970 date as UTC, so the result is the local
        // time for that second count.
        dt = dt.AddSeconds(second).ToLocalTime();
        return dt;
    }
    static public float SecondToDays(float second)
    {
        return second / TimeHelper.SECONDS_PER_DAY;
    }
}
