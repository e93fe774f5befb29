/*
 * Wraps Unity PlayerPrefs with static getters and setters for the user name, the auto-save and
 * full-screen switches, the sound and music switches and volumes, and a resolution index. Booleans
 * are stored as int 1 or 0. They read back as true for any nonzero value. Each key is a public
 * static string field. Changing a key moves where that setting is read and written, and values
 * saved under the old key are then no longer found.
 */
using System;
using UnityEngine;

/// <summary>
/// 游戏数据
/// </summary>
[Serializable]
public class PlayerPrefManager
{

	// keys
	[NonSerialized]
	public static String USER_ID = "Name";
	[NonSerialized]
	public static String AUTO_SAVE = "Save";
	[NonSerialized]
	public static String FULL_SCREEN = "Full";
	[NonSerialized]
	public static String SOUND_ON = "Sound";
	[NonSerialized]
	public static String SOUND_MAX = "Sound_Max";
	[NonSerialized]
	public static String MUSIC_ON = "Music";
	[NonSerialized]
	public static String MUSIC_MAX = "Music_Max";
	[NonSerialized]
	public static String RESOLUTION_TYPE = "Resolution_Type";
	
	public static String GetUsername()
	{
		return PlayerPrefs.GetString (USER_ID);
	}
	
	public static void SaveUserName (String str)
	{
		PlayerPrefs.SetString (USER_ID,str);
	}	
	
	public static bool GetAuto_Save()
	{
		// Returns false when the key is absent. Any stored nonzero int, not only 1, reads as true.
		return PlayerPrefs.GetInt(AUTO_SAVE,0) == 0 ? false:true;
	}

	public static void SetAuto_Save(bool b)
	{
		PlayerPrefs.SetInt(AUTO_SAVE,b==false?0:1);
	}
	
	public static bool GetFuulScreen()
	{
		return PlayerPrefs.GetInt(FULL_SCREEN,0) == 0 ? false:true;
	}
	
	public static void SetFullScreen(bool b)
	{
		PlayerPrefs.SetInt(FULL_SCREEN,b==false?0:1);
	}
	
	public static bool GetSoundOn()
	{
		// Unlike auto-save and full screen, sound defaults to on (1) when it has never been saved.
		return PlayerPrefs.GetInt(SOUND_ON,1) == 0 ? false:true;
	}
	
	public static void SetSoundOn(bool b)
	{
		PlayerPrefs.SetInt(SOUND_ON,b==false?0:1);
	}
	
	public static float GetSoundMax()
	{
		// Volume defaults to 1 when absent. SetSoundMax stores any float without clamping it.
		return PlayerPrefs.GetFloat(SOUND_MAX,1);
	}
	
	public static void SetSoundMax(float f)
	{
		PlayerPrefs.SetFloat(SOUND_MAX,f);
	}

	public static bool GetMusicOn()
	{
		return PlayerPrefs.GetInt(MUSIC_ON,1) == 0 ? false:true;
	}
	
	public static void SetMusicOn(bool b)
	{
		PlayerPrefs.SetInt(MUSIC_ON,b==false?0:1);
	}
	
	public static float GetMusicMax()
	{
		return PlayerPrefs.GetFloat(MUSIC_MAX,1);
	}
	
	public static void SetMusicMax(float f)
	{
		PlayerPrefs.SetFloat(MUSIC_MAX,f);
	}
	
	public static int GetResolution()
	{
		// Defaults to 0 when unset. The meaning of the index is left to callers.
		return PlayerPrefs.GetInt(RESOLUTION_TYPE,0);
	}
	
	public static void SetResolution(int val)
	{
		PlayerPrefs.SetInt(RESOLUTION_TYPE,val);
	}
	
	// Removes the given key and its value from the preferences.
    public static void DeleteKey( String key)
    {
        PlayerPrefs.DeleteKey(key);
    }

    // Removes all keys and values from the preferences. Use with caution.
    public static void ClearUp ()
    {
        PlayerPrefs.DeleteAll ();
    }
    
}
