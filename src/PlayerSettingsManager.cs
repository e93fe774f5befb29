/*
 * Wraps Unity PlayerPrefs in a lazily created singleton that stores typed values by key, and sends
 * a one-time pair of user-data messages to the game server. Ints and floats go straight to
 * PlayerPrefs. Uints, byte arrays and dictionaries become strings, and booleans and bytes become
 * ints, so each Get must match the Set type used for that key. Dictionaries are flattened into one
 * string key per entry, prefixed with a section name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using UnityEngine;

public class PlayerSettingsManager
{
	static PlayerSettingsManager mInstance = null;
	/// <summary>
	/// Set only after both messages are sent, so SendUserData sends at most once per instance. It
	/// stays false while the game client is null, so a later call retries.
	/// </summary>
	bool mSendData = false;

	#region Singleton
	public static PlayerSettingsManager Instance()
	{
		if( mInstance == null )
			mInstance = new PlayerSettingsManager();
		return mInstance;
	}
	#endregion

	/// <summary>
	/// Sends the upload message with id 5006, then the gather message with id 5023, through the
	/// game server client.
	/// </summary>
	public virtual void SendUserData()
	{
		if( !mSendData )
		{
			if( G.GameClient_GS != null )
			{
				C2G_UploadUserInfo kInfo = new C2G_UploadUserInfo();

				byte[] buffer = kInfo.kaDeviceMode;
				uint uResultSize = (uint)buffer.Length;

				((GameClient)G.GameClient_GS).SendData( 5006, kInfo );

				C2G_GatherUserData kData = new C2G_GatherUserData();
				((GameClient)G.GameClient_GS).SendData( 5023, kData );

				mSendData = true;
			}
		}
	}

	public virtual void SetUInt( string key, uint value )
	{
		string sValue = value.ToString();
		SetString( key, sValue );
	}

	/// <summary>
	/// Reads back the decimal string, and a missing key yields "0". Convert.ToUInt32 throws if the
	/// stored text is not a valid unsigned number.
	/// </summary>
	public virtual uint GetUInt( string key )
	{
		return Convert.ToUInt32( GetString(key, "0") );
	}

	public virtual uint GetUInt( string key, uint defaultVal )
	{
		return Convert.ToUInt32( GetString(key, defaultVal.ToString()) );
	}
	
	public virtual void SetBoolean( string key, bool data )
	{
		int data2 = Convert.ToInt32(data);
		SetInt( key, data2 );
	}
	
	/// <summary>
	/// A missing key defaults to 1, so an unset flag reads as true. Any stored int other than 1,
	/// such as 0 or 2, reads as false.
	/// </summary>
	public virtual bool GetBoolean( string key )
	{
		int data2 = GetInt( key, 1 );
		bool b = (data2 == 1) ? true : false;

		return b;
	}
	
	public virtual bool GetBoolean( string key, bool defaultValue )
	{
		int defaultValue2 = defaultValue == true ? 1 : 0;
		int data2 = GetInt( key, defaultValue2 );
		bool b = (data2 == 1) ? true : false;
		
		return b;
	}
	
	public virtual void SetByte( string key, byte data )
	{
		int data2 = Convert.ToInt32(data);
		SetInt( key, data2 );
	}

	public virtual byte GetByte( string key )
	{
		return GetByte( key, 0 );
	}

	public virtual byte GetByte( string key, byte defaultValue )
	{
		// Convert.ToByte throws OverflowException for a stored int outside 0 to 255, which SetInt
		// on the same key could write.
		int value = PlayerPrefs.GetInt( key, defaultValue );
		return Convert.ToByte( value );
	}
	
	public virtual void SetByteArray( string key, byte[]data )
	{
		if( data == null )
			return;
		
		// Bytes are written as dash-separated hex pairs, e.g. {0x0A, 0x1B} becomes "0A-1B". A null
		// array writes nothing and leaves any old value.
		string sData = BitConverter.ToString( data );
		SetString( key, sData );
	}
	
	public virtual byte[] GetByteArray( string key )
	{
		byte[] data = null;
		// A missing key returns null, not an empty array.
		if( false == HasKey(key) ) 
		{
			data = null;
		}
		else 
		{
			string sData = GetString( key );

			// Strips the dashes that SetByteArray stored, turning "0A-1B" into "0A1B" before
			// decoding.
			sData = sData.Replace( "-", string.Empty );
			data = StringEx.HexNumberToByte( sData );
		}
		
		return data;
	}

	public virtual void SetInt( string key, int data )
	{
		PlayerPrefs.SetInt( key, data );
	}
	
	public virtual int GetInt( string key )
	{
		return GetInt( key, 0 );
	}
	
	public virtual int GetInt( string key, int defaultValue )
	{
		return PlayerPrefs.GetInt( key, defaultValue );
	}
	
	public virtual void SetFloat( string key, float data )
	{
		PlayerPrefs.SetFloat( key, data );
	}
	
	public virtual float GetFloat( string key )
	{
		return GetFloat( key, 0 );
	}
	
	public virtual float GetFloat( string key, float defaultValue )
	{
		return PlayerPrefs.GetFloat( key, defaultValue );
	}

	public virtual void SetString( string key, string data )
	{
		PlayerPrefs.SetString( key, data );
	}
	
	public virtual string GetString( string key )
	{
		return GetString( key, string.Empty );
	}

	public virtual string GetString( string key, string defaultValue )
	{
		return PlayerPrefs.GetString(key, defaultValue);
	}

	public virtual void SetDictionary( string depart, Dictionary<string, string> dict )
	{
		if( string.IsNullOrEmpty(depart) || dict == null )
			return;
		
		foreach( string str in dict.Keys )
		{
			// Section "Audio" with key "Vol" is stored as "Audio_Vol".
			string key = depart + "_" + str;
			SetString( key, dict[str] );
		}
	}

	/// <summary>
	/// Only the keys of templateDict are read. Returns null for an empty section or a null
	/// template.
	/// </summary>
	public virtual Dictionary<string, string> GetDictionary( 
		string depart, 
		Dictionary<string, string> templateDict, 
		bool keepDefault )
	{
		if( string.IsNullOrEmpty(depart) || templateDict == null )
			return null;
		
		Dictionary<string, string> dict = new Dictionary<string, string>();
		foreach( string str in templateDict.Keys )
		{
			if( keepDefault )
			{
				// With keepDefault, a stored empty string counts as missing, and the template
				// value is used.
				if( string.Empty != GetString( depart + "_" + str ) )
				{
					dict.Add( str, GetString(depart + "_" + str) );
				}
				else
				{
					dict.Add( str, templateDict[str] );
				}
			}
			else
			{
				// Without keepDefault, missing keys come back as empty strings.
				dict.Add( str, GetString(depart + "_" + str) );
			}
		}
		
		return dict;
	}
	
	public virtual bool HasKey( string key )
	{
		return PlayerPrefs.HasKey( key );
	}

	public virtual void DeleteKey( string key )
	{
		if( HasKey(key) )
			PlayerPrefs.DeleteKey( key );
	}

	public virtual void DeleteAll()
	{
		PlayerPrefs.DeleteAll();
	}

	public virtual void Save()
	{
		PlayerPrefs.Save();
	}
}
