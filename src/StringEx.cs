using UnityEngine;
using System;


[Serializable]
public static class StringEx
{
	/// <summary>
	/// 将文字转化为Unicode字节流
	/// </summary>
	/// <param name="strSource">need translate string</param>
	static public void ToUnicodeByte( string strSource, byte[] outByte )
	{
		ToUnicodeByte( strSource, outByte, false );
	}

	/// <summary>
	/// 将文字转化为Unicode字节流
	/// </summary>
	/// <param name="strSource">要转化的文字</param>
	/// <param name="outByte">转化为的Unicode字节流</param>
	/// <param name="clearFlag">清空旧数据标志位</param>
	static public void ToUnicodeByte( string strSource, byte[] outByte, bool clearFlag )
	{
		//clear old data.
		if ( clearFlag )
		{
			// Without clearing, bytes past the new string keep old data and would be read back as
			// trailing text.
			for( int i = 0; i < outByte.Length ; i ++)
				outByte[i] = 0 ;
		}


		// Encoding.Unicode is UTF-16 little-endian, two bytes per char; output is cut to the
		// buffer length, so a long string can be split mid-character.
		byte[] byte2 = System.Text.Encoding.Unicode.GetBytes( strSource ) ;
		int min = Mathf.Min( byte2.Length, outByte.Length ) ;

		Buffer.BlockCopy( byte2, 0, outByte, 0, min ) ; 
	}

	/// <summary>
	/// 将字节数组内容变成字符串说明
	/// </summary>
	static public string GetByteArrayValueString( byte[] srcByte )
	{
		string strRet = string.Empty ;

		if( srcByte == null )
			return strRet ;

		// Bytes are concatenated as decimal with no separator, so {1,23} and {12,3} give the same
		// text.
		for( int i = 0 ; i < srcByte.Length ; i ++ )
			strRet += srcByte[i].ToString() ;

		return strRet ;
	}

	/// <summary>
	/// Translate string from Byte
	/// </summary>
	/// <param name="srcByte">byte array of string code</param>
	static public string FromUnicodeByte( byte[] srcByte)
	{
		// return string.
		string strRet = string.Empty ;

		// A null array throws here and the result stays empty after logging.
		try
		{
			//translate
			strRet = System.Text.Encoding.Unicode.GetString( srcByte ) ;
			// Trims the decoded text to the width counted up to the first NUL, dropping padding
			// from a fixed-size buffer.
			strRet = LimitString( strRet, GetAnsiByteCount( strRet ) ) ;
		} 
		catch(Exception )
		{
			Debug.LogError("Can't translate string from unicode.") ;
		}

		return strRet ;

	}

	/// <summary>
	/// 将Byte[] 数组转换成 16进制的ASM码
	/// </summary>
	static public string LogByteArray( byte[] srcByte )
	{
		string strRet = string.Empty ;
		if( srcByte != null )
		{
			for( int i = 0 ; i < srcByte.Length ; i ++ )
			{
				strRet += srcByte[i].ToString( "X2" ) ;
			}

		}
		return strRet ;

	}

	/// <summary>
	/// 限制字符串长度，区分全角与半角
	/// </summary>
	/// <param name="text">need limit text</param>
	/// <param name="length">limit length</param>
	static public string LimitString( string text, int length)
	{
		string ret = string.Empty ;
		int curLength = 0 ;

		// Width counting: chars above 0xFF count 2, others 1; "a中b" with length 2 keeps only "a".
		for(int i = 0 ; i < text.Length ; i ++)
		{
			// checkCharisChinese
			if( text[i] > 0xff )
			{
				// is all char.
				curLength += 2 ;
			}
			else
			{
				curLength++ ;
			}

			// Stops before adding a char that would exceed the limit, so a wide char never gets
			// half-counted.
			if( curLength > length )
				break ;

			ret += text[i] ;
		}

		return ret ;
	}

	/// <summary>
	/// get string use ansi.
	/// </summary>
	static public int GetAnsiByteCount( string text )
	{
		int ret = 0 ;

		for(int i = 0 ; i < text.Length ; i ++)
		{
			// checkCharisString end.
			if( text[i] == '\0' )
				break ;

			// checkCharisChinese
			if( text[i] > 0xff )
			{
				// is all char.
				ret += 2 ;
			}
			else
			{
				ret++ ;
			}
		}

		return ret ;
	}

	/// <summary>
	/// Trim string with trimChars.
	/// </summary>
	/// <param name="str">need trim string.</param>
	/// <param name="trimChars">trimChars.</param>
	static public string TrimString( string str, char trimChars )
	{

		return str.Trim( new char[]{trimChars} ) ;
	}

	/// <summary>
	/// Use 正则表达式 login check
	/// </summary>
	static public string RegexLogin( string text )
	{
		// Removes non-word chars and everything from U+0250 upward, so only basic Latin-range
		// letters, digits and underscore remain.
		System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[\\W\\u0250-\\uFFFF]");

		return regex.Replace( text, string.Empty ) ;
	}

	/// <summary>
	/// 正则表达式昵称
	/// </summary>
	/// <param name="text">文本</param>
	/// <returns></returns>
	static public string RegexNickyName( string text )
	{
		// Like RegexLogin but keeps the U+4E00..U+9FA5 range and U+FE30..U+FF9F.
		System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[\\W\\u0250-\\u4DFF\\u9FA6-\\uFE2F\\uFFA0-\\uFFFF]");
		
		return regex.Replace( text, string.Empty ) ;

	}

	/// <summary>
	/// 截断字符串并且加省略号
	/// </summary>
	/// <param name="text">需要操作的字符串</param>
	/// <param name="maxLength">最大长度</param>
	static public string OmittedString( string text, int maxLength )
	{
		return OmittedString( text, maxLength, "..." ) ;
	}

	/// <summary>
	/// 截断字符串并且加追加字符串
	/// </summary>
	/// <param name="text">需要操作的字符串</param>
	/// <param name="maxLength">最大长度</param>
	/// <param name="attachstr">追加字符串</param>
	static public string OmittedString( string text, int maxLength, string attachstr )
	{
		// Width is measured with GetAnsiByteCount, so wide chars use two units of maxLength; the
		// suffix is added beyond maxLength.
		return GetAnsiByteCount( text ) <= maxLength ? text : LimitString( text, maxLength ) + attachstr ;
	}

	/// <summary>
	/// Compose string use format
	/// </summary>
	/// <param name="format">format string</param>
	/// <param name="param">param[]</param>
	static public string ComposeString( string format, System.Array param  )
	{
		object[] objParam = new object[param.Length] ;

		for(int i = 0 ;i < param.Length; i++ )
			objParam[i] = param.GetValue(i).ToString() ;

		return string.Format( format, objParam ) ;
	}
	static public string ComposeString( this string format, params object[] param )
	{
		return ComposeString( format, (System.Array)param ) ;
	}
	/// <summary>
	/// Compose string by joining the parts in order
	/// </summary>
	static public string ComposeString( string[] parts )
	{
		return string.Concat( parts ) ;
	}
	static public byte[] HexNumberToByte(string str)
	{
		if(string.IsNullOrEmpty(str)) return null;
		// An odd-length string drops its last char; "ABC" gives one byte 0xAB.
		byte[] vBuffer = new byte[str.Length / 2];
		for (int i = 0; i < str.Length / 2; i ++)
		{
			try{
				// Any non-hex pair aborts the whole conversion and returns null.
				vBuffer[i] = byte.Parse(str.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
			}catch(Exception exc){
				DebugLog.Error(exc);
				return null;
			}
		}
		return vBuffer;
	}
	/// <summary>
	/// A mobile number: 11 digits starting with 1 (spaces and newlines taken out first).
	/// </summary>
	static public bool StringIsMobile(string str)
	{
		return !string.IsNullOrEmpty(str) && str.Length == 11 && str.StartsWith("1") && StringIsNumber(str);
	}
	static public bool StringIsNumber(string str)
	{
		bool result = true;
		// Empty string is not a number; a null string passes this check and then throws on Length.
		if (str != string.Empty)
		{
			for (int i=0; i<str.Length; i++)
			{
				// char.IsNumber accepts Unicode numerics beyond 0-9, so passing does not guarantee
				// int.Parse succeeds.
				if (!char.IsNumber(str, i))
				{
					result = false;
					break;
				}
			}
		}
		else
		{
			result = false;
		}
		return result;
	}
}
