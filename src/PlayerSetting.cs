/*
 * Caches the sound, vibrate and music switches in static fields loaded through
 * PlayerSettingsManager. ReadConfig must run first; until then the getters return false. Each
 * setter updates its cache and persists the value. Only SetVibrate also pushes the change to
 * VibrateManager at once. ReadConfig is the only place here that sets G.SoundMax and G.MusicMax.
 */
using System;
using CarPhy;


/// <summary>
/// 玩家的游戏信息
/// </summary>
[Serializable]
public class PlayerSetting
{
	[NonSerialized]
	public static bool mSoundOn;
	[NonSerialized]
	public static bool mVibrate;
	[NonSerialized]
	public static bool mMusicOn;
	[NonSerialized]
	public static bool mShowMMLogo;
	
	public static void ReadConfig(){
		mSoundOn = PlayerSettingsManager.Instance().GetBoolean("Sound", true);
		mVibrate = PlayerSettingsManager.Instance().GetBoolean("Vibrate", true);
		mMusicOn = PlayerSettingsManager.Instance().GetBoolean( "Music", true);
		
		// Maps each switch to a master level: off gives 0 and on gives the full level 1.
		G.SoundMax = !mSoundOn ? 0:1;
		G.MusicMax = !mMusicOn ? 0:1;
		
		VibrateManager.Instance().UseVibrate = mVibrate;
	}

	public static bool GetVibrate()
	{
		return mVibrate;
	}
	public static void SetVibrate(bool b)
	{
		mVibrate = b;
		VibrateManager.Instance().UseVibrate = mVibrate;
		PlayerSettingsManager.Instance().SetBoolean("Vibrate", b);
	}
	
	public static bool GetSoundOn()
	{
		return mSoundOn;
	}
	public static void SetSoundOn(bool b)
	{
		mSoundOn = b;
		PlayerSettingsManager.Instance().SetBoolean("Sound", b);
	}
	
	public static bool GetMusicOn()
	{
		return mMusicOn;
	}
	public static void SetMusicOn(bool b)
	{
		mMusicOn = b;
		PlayerSettingsManager.Instance().SetBoolean("Music", b);
	}
	
	public static void SetShowMMLogo(bool b)
	{
		mShowMMLogo = b;
	}
}
