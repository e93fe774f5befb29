/*
 * Holds four sound configurations (background music, game, UI and character sounds) as serialized
 * fields on the component, and hands each one out through a virtual getter so other code reads
 * them from this one place.
 */
using UnityEngine;
using System;

/// <summary>
/// 游戏声音配置
/// </summary>
[Serializable]
public class SoundSetup : MonoBehaviour
{
	/// <summary>
	/// 背景音乐资源
	/// </summary>
	public SndBgMusic _soundBgMusic;
	/// <summary>
	/// 一般游戏中的音效资源
	/// </summary>
	public SndGameSound _soundGameSound;
    public SndUiSound _soundUiSound;
    public SndCharacterSound _soundCharacterSound;
	public virtual SndBgMusic GetBgMusicSetup()
	{
		return _soundBgMusic;
	}
	
	public virtual SndGameSound GetGameSoundSetup()
	{
		return _soundGameSound;
	}

    public virtual SndUiSound GetUiSoundSetup()
    {
        return _soundUiSound;
    }
    public virtual SndCharacterSound GetCharacterSoundSetup()
    {
        return _soundCharacterSound;
    }
};//public class SoundSetup : MonoBehaviour
