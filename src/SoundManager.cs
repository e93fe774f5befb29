/*
 * Loads every sound clip once into static arrays indexed by the ESnd enums and hands out Sound
 * objects that play them. Game sounds get their own child objects under a persistent SoundParent.
 * GUI and character sounds share the persistent GuiSoundParent, whose GUISoundBehaviour clears
 * finished GUI sounds. Both parents hang on the main camera's AudioListener: OnChangeSceneListener
 * attaches them after a load, OnBeforeSceneDestroy detaches them beforehand, and no Sound can be
 * created until a listener is found. Volume and block settings act on the global listener volume;
 * pause and resume act on the sources under the parents.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class SoundManager : Singleton<SoundManager>
{
private readonly string SOUND_SETUP_PATH;
private readonly string SOUND_OBJ_NAME;
/// <summary>
/// Static, so once a load succeeds, later SoundManager instances skip it.
/// </summary>
[NonSerialized]
private static  bool mIsLoaded = false;
/** 背景音乐资源 */
[NonSerialized]
private static  AudioClip[] mSndBgMusic = null;
/** 一般游戏中的音效资源 */
[NonSerialized]
private static  AudioClip[] mSndGame;
/** UI音效资源 */
[NonSerialized]
private static  AudioClip[] mSndUi;
/** 角色音效资源 */
[NonSerialized]
private static  AudioClip[] mSndCharacter;
/// <summary>
/// Global switch read by Sound before each Play; turning it off also stops every active AudioSource
/// in the scene.
/// </summary>
[NonSerialized]
private static  bool mEnable = true;
/// <summary>
/// Set by OnChangeSceneListener; CreateSound and the Play methods return null while it is missing
/// or destroyed.
/// </summary>
private AudioListener mAudioListener = null;
/** 音量 */
private float mVolume = 1.0f;
/** 是否屏蔽声音 */
private bool mBlock = false;
/** 挂节点 */
private GameObject mSoundParent = null;
private GameObject mGuiSoundParent = null;
GUISoundBehaviour mGUISoundBehaviour = null;
[NonSerialized]
private static Dictionary<string, ESndBgMusic> mSndBgMusicName = new Dictionary<string, ESndBgMusic>();
[NonSerialized]
private static Dictionary<string, ESndGameSound> mSndGameName = new Dictionary<string, ESndGameSound>();
[NonSerialized]
private static Dictionary<string, ESndUiSound> mSndUiName = new Dictionary<string, ESndUiSound>();
[NonSerialized]
private static Dictionary<string, ESndCharacterSound> mSndCharacterName = new Dictionary<string, ESndCharacterSound>();
bool mPauseSound = false;
bool mPauseGuiSound = false;
/// <summary>
/// Loads the clips before creating the parents; both parents use DontDestroyOnLoad so their sounds
/// carry over scene changes.
/// </summary>
public SoundManager() : base()
{
        SOUND_SETUP_PATH = "Sound/SoundSetup";
        SOUND_OBJ_NAME = "GameSoundObject";
        mVolume = 1.0f;
        Initialize();
        mBlock = false;
        mSoundParent = new GameObject("SoundParent");
        UnityEngine.Object.DontDestroyOnLoad(mSoundParent);
        mGuiSoundParent = new GameObject("GuiSoundParent");
        mGUISoundBehaviour = mGuiSoundParent.AddComponent<GUISoundBehaviour>();
        UnityEngine.Object.DontDestroyOnLoad(mGuiSoundParent);
        mPauseGuiSound = false;
}
/** 当加载新场景的时候会调用 */
public virtual void  OnChangeSceneListener ()
    {
        Camera camera = Camera.main;
        if (camera != null)
        {
            // The main camera must carry an AudioListener, since the listener's transform is used
            // directly as the new parent.
            mAudioListener = camera.GetComponent<AudioListener>();
            Transform t = mSoundParent.transform;
            t.parent = mAudioListener.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
			t = mGuiSoundParent.transform;
            t.parent = mAudioListener.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
        }

        // Reapplies the stored volume and block state, because AudioListener.volume is a single
        // global setting.
        UpdateListenerVolume();
}

/** 场景切换完后，在加载还没有开始前 */
public virtual void OnBeforeSceneDestroy()
{
	// DontDestroyOnLoad protects only root objects, so the parents are unhooked before the camera
	// they hang on is destroyed with its scene.
	if (mSoundParent)
	{
		// 解除父关系
		mSoundParent.transform.parent = null;
	}
	if (mGuiSoundParent)
	{
		// 解除父关系
		mGuiSoundParent.transform.parent = null;
	}
}

/** 启用或关闭声音播放 */
public static void Enable(bool enable)
{
    mEnable = enable;
    if (!mEnable)
    {
        // FindObjectsOfType finds only active objects, so sources on inactive objects keep their
        // state.
        AudioSource []sources = UnityEngine.Object.FindObjectsOfType(typeof(AudioSource))as AudioSource[];
        if (sources != null)
        {
            for (int i = 0; i < sources.Length; i ++)
            {
                sources[i].Stop();
            }
        }
    }
    else
    {
        // Re-enabling resumes only the background music; other stopped sounds stay stopped.
        Singleton<BgMusicPlayerManager>.Instance().Continue();
    }
}

/** 声音播放是否开启 */
public static bool IsEnable()
{
    return mEnable;
}

public virtual AudioListener GetListener()
{
    return mAudioListener;
}

/** 设置音量 */
public virtual void SetVolume(float val)
{
    // Without a listener the value is only stored; OnChangeSceneListener applies it later.
    mVolume = val;
    if (mAudioListener)
        UpdateListenerVolume();
}

/** 是否屏蔽声音 */
public virtual void SetBlock(bool block)
{
    mBlock = block;
    UpdateListenerVolume();
}

public virtual bool IsBlock()
{
    return mBlock;
}

/** 根据是否屏蔽声音更新音量 */
private void UpdateListenerVolume()
{

    // Blocking forces the global volume to 0 but keeps mVolume, so unblocking restores, for
    // example, 0.6 rather than full volume.
    if (mBlock)
    {
        AudioListener.volume = 0;
    }
    else
    {
        AudioListener.volume = mVolume;
    }
}

/** 创建游戏中的3D音效对象 */
public virtual Sound CreateSound()
{
	// The result owns a fresh child object, which ClearSound or Delete remove as a whole.
	Sound sound = CreateSound(null);
	sound.SetNeedDelObj(true);
    return sound;
}

/** 游戏中发出声音的对象 */
public virtual Sound CreateSound(GameObject gameObj)
{
    if (!mAudioListener)
        return null;
    Sound sound = new Sound();
    // Unity's bool test treats null and destroyed objects alike, so both get a fresh child of
    // mSoundParent that this Sound owns. A live caller object is kept, and only the AudioSource is
    // removed later.
    if (!gameObj)
    {
        gameObj = new GameObject(SOUND_OBJ_NAME);
        GameObject parent = mSoundParent;
        gameObj.transform.parent = parent.transform;
        gameObj.transform.localPosition = Vector3.zero;
        gameObj.transform.localRotation = Quaternion.identity;
        gameObj.transform.localScale = Vector3.one;
        sound.SetNeedDelObj(true);
    }

    sound.InitSound(gameObj);

    return sound;
}

public virtual Sound PlayCharacterSound(ESndCharacterSound type)
{
    return PlayCharacterSound(type, 1f);
}

public virtual Sound PlayCharacterSound(ESndCharacterSound type, float pitch)
{
    // None maps to the empty slot 0, so it returns null without logging.
    if (ESndCharacterSound.None==type)
		return null;
	
	if (!mAudioListener)
	{
		Debug.LogError("Can't not find mAudioListener!!");
		return null;
	}
	
	AudioClip clip = GetCharacterSound(type);
	if (!clip)
	{
		Debug.LogError("Can't not find gui sound: " + type);
		return null;
	}
	
	// Character sounds go on the shared GUI parent but are neither handed to GUISoundBehaviour nor
	// flagged for auto-delete, so their AudioSource stays until the caller clears it.
	Sound sound = CreateSound(mGuiSoundParent);
	sound.Play(clip);
        sound.SetPitch(pitch);
	return sound;
}
public virtual Sound PlayGuiSound(ESndUiSound type)
{
    return PlayGuiSound(type, 1f);
}
/** 播放GUI或2D声音 */
public virtual Sound PlayGuiSound(ESndUiSound type, float pitch)
{
	if (ESndUiSound.None==type)
		return null;
	
	if (!mAudioListener)
	{
		Debug.LogError("Can't not find mAudioListener!!");
		return null;
	}
	
	AudioClip clip = GetUiSound(type);
	if (!clip)
	{
		Debug.LogError("Can't not find gui sound: " + type);
		return null;
	}
	
	// GUI sounds stack up as AudioSources on the one GUI parent; GUISoundBehaviour clears each one
	// once it stops, removing just its component.
	Sound sound = CreateSound(mGuiSoundParent);
	sound.Play(clip);
        sound.SetPitch(pitch);
        sound.AutoDelete();
    if (mGUISoundBehaviour)
        mGUISoundBehaviour.SetSound(sound);
	return sound;
}

public virtual Sound PlaySound(ESndGameSound type)
{
    return PlaySound(type, 1f, false);
}

public virtual Sound PlaySound(ESndGameSound type, bool isLoop)
{
    return PlaySound(type, 1f, isLoop);
}

public virtual Sound PlaySound(ESndGameSound type, float pitch)
{
    return PlaySound(type, pitch, false);
}
public virtual Sound PlaySound(ESndGameSound type,  float pitch, bool isLoop)
{
        if (!mAudioListener)
        {
            Debug.LogError("Can't not find mAudioListener!!");
            return null;
        }

        AudioClip clip = GetGameSound(type);
        if (!clip)
        {
            Debug.LogError("Can't not find Game sound: " + type);
            return null;
        }

        // Each game sound gets its own child object of mSoundParent, which PauseSound and
        // ResumeSound reach through GetComponentsInChildren.
        Sound sound = CreateSound();
        if (isLoop)
            sound.PlayLoop(clip);
        else
        {
            sound.Play(clip);
            //默认非循环播放的声音会自动销毁,会增加跨场景跨平台销毁的可能性
            sound.AutoDelete();
        }
        sound.SetPitch(pitch);
        return sound;
}
/** 获取背景音乐资源 */
public static AudioClip GetBgMusic(ESndBgMusic type)
{
    if (mSndBgMusic == null)
    {
        Debug.LogError("Not Loaded Bg Music!!! Please put a SoundManager Instance into sence.");
        return null;
    }
    else
		return mSndBgMusic[(int)type];
}

/// <summary>
/// An unknown name maps to None, whose slot holds no clip, so the result is null.
/// </summary>
public static AudioClip GetBgMusic(string str)
{
	ESndBgMusic type = GetBgMusicId(str);
	return GetBgMusic(type);
}

/** 获取一般游戏中的声音资源 */
public static AudioClip GetGameSound(ESndGameSound type)
{
    if (mSndGame == null)
    {
        Debug.LogError("Not Loaded Game Sound!!! Please put a SoundManager Instance into sence.");
        return null;
    }
    else
		return mSndGame[(int)type];
}

public static AudioClip GetGameSound(string str)
{
	ESndGameSound type = GetGameSoundId(str);
	return GetGameSound(type);
}
/** 获取角色声音资源 */
public static AudioClip GetCharacterSound(ESndCharacterSound type)
{
    if (mSndCharacter == null)
    {
        Debug.LogError("Not Loaded Character Sound!!! Please put a SoundManager Instance into sence.");
        return null;
    }
    else
        return mSndCharacter[(int)type];
}
public static AudioClip GetCharacterSound(string str)
{
    ESndCharacterSound type = GetCharacterSoundId(str);
    return GetCharacterSound(type);
}
/** 获取UI声音资源 */
public static AudioClip GetUiSound(ESndUiSound type)
{
    if (mSndUi == null)
    {
        Debug.LogError("Not Loaded Ui Sound!!! Please put a SoundManager Instance into sence.");
        return null;
    }
    else
		return mSndUi[(int)type];
}

public static AudioClip GetUiSound(string str)
{
	ESndUiSound type = GetUiSoundId(str);
	return GetUiSound(type);
}

/** 在指定位置播放声音, 播放完的声音对象会自动释放 */
public static void PlaySoundAtPos(ESndGameSound type, Vector3 pos)
{
    // PlayClipAtPoint creates a temporary object at pos that Unity destroys after the clip ends,
    // which is why no Sound is returned.
    AudioSource.PlayClipAtPoint(GetGameSound(type), pos);
}

public static Sound PlaySoundAtObj(GameObject gameObject, string soundName, bool isLoop)
{
        return PlaySoundAtObj(gameObject, soundName, isLoop, 1, 500f);
}
/// <summary>
/// Distance limits are set only for a caller object; with a null object the sound is made under
/// mSoundParent and keeps the default rolloff distances.
/// </summary>
public static Sound PlaySoundAtObj(GameObject gameObject, string soundName, bool isLoop, float minDistance, float maxDistance)
{
        AudioClip clip = GetGameSound(soundName);
        if (!clip)
        {
            Debug.LogError("Can't not find Game sound: " + soundName);
            return null;
        }
        Sound sound = Singleton<SoundManager>.Instance().CreateSound(gameObject);
        if (sound == null)
        {
            Debug.LogError("Can't create sound object.");
            return null;
        }

        if (!isLoop)
        {
            sound.Play(clip);
        }
        else
        {
            sound.PlayLoop(clip);
        }

        if (gameObject)
        {
            sound.SetMinDistance(minDistance);
            sound.SetMaxDistance(maxDistance);
        }

        return sound;
}

public static ESndBgMusic GetBgMusicId(string str)
{
    if (!mSndBgMusicName.ContainsKey(str))
        return ESndBgMusic.None;
    return mSndBgMusicName[str];
}

public static ESndUiSound GetUiSoundId(string str)
{
    if (!mSndUiName.ContainsKey(str))
        return ESndUiSound.None;
    return mSndUiName[str];
}

public static ESndCharacterSound GetCharacterSoundId(string str)
{
    if (!mSndCharacterName.ContainsKey(str))
        return ESndCharacterSound.None;
    return mSndCharacterName[str];
}

public static ESndGameSound GetGameSoundId(string str)
{
    if (!mSndGameName.ContainsKey(str))
        return ESndGameSound.None;
    return mSndGameName[str];
}
void Initialize()
{
    // mIsLoaded stays false when no setup is found, so the next construction tries the load again.
    if (mIsLoaded == false)
    {
        SoundSetup soundSetup = null;
        GameObject soundSetupPrefab = ObjectLoader.LoadGameObject(SOUND_SETUP_PATH);
        if (soundSetupPrefab)
            soundSetup = soundSetupPrefab.GetComponent<SoundSetup>();
        // A placeholder setup object carries no SoundSetup; one is added, and LoadClip fills its
        // empty slots.
        if (soundSetup == null && soundSetupPrefab)
            soundSetup = soundSetupPrefab.AddComponent<SoundSetup>();

        if ((soundSetup == null))
            return;

        LoadBackgroundMusic(soundSetup.GetBgMusicSetup());
        LoadGameSound(soundSetup.GetGameSoundSetup());
        LoadUiSound(soundSetup.GetUiSoundSetup());
        LoadCharacterSound(soundSetup.GetCharacterSoundSetup());

        mIsLoaded = true;
        if (Debug.isDebugBuild)
        {
            Debug.Log("SoundManager: sound Loaded.");
        }
    }
}
/// <summary>
/// The clip set in slot i, or, for a slot left empty, the clip loaded from Sound/ plus the field's
/// name. Slot 0 (None) stays empty.
/// </summary>
static AudioClip LoadClip(System.Reflection.FieldInfo field, object setup, int i)
{
    // Unity's bool test on clip sends a null or missing reference on to Resources.Load; for
    // example, an empty Drift field loads "Sound/Drift".
    AudioClip clip = field.GetValue(setup) as AudioClip;
    if (clip || i == 0)
        return clip;
    return Resources.Load("Sound/" + field.Name, typeof(AudioClip)) as AudioClip;
}
void LoadBackgroundMusic(SndBgMusic _soundBgMusic)
{
    int i = 0;
    // GetNames and GetValues list members in the same order, so strArray[i] names values[i]; these
    // name tables back the string overloads such as GetBgMusicId.
    string[] strArray = Enum.GetNames(typeof(ESndBgMusic));
    ESndBgMusic[] values = Enum.GetValues(typeof(ESndBgMusic)) as ESndBgMusic[];
    for (i = 0; i < strArray.Length; i++ )
        mSndBgMusicName[strArray[i]] = values[i];
    mSndBgMusic = new AudioClip[(int)ESndBgMusic._size];
    System.Reflection.FieldInfo[] fields = _soundBgMusic.GetType().GetFields();
    // Extra fields are ignored and missing ones leave trailing null slots; with _size 6 and 7
    // fields, 6 slots load and the debug log reports "over 1".
    int count = Mathf.Min((int)ESndBgMusic._size, fields.Length);
    for (i = 0; i < count; i++)
    {
        mSndBgMusic[i] = LoadClip(fields[i], _soundBgMusic, i);
    }
    if (Debug.isDebugBuild)
    {
         int expectedCount = (int)ESndBgMusic._size;
        if (fields.Length < expectedCount)
            Debug.Log("SoundManager: missing " + (expectedCount - fields.Length) + " background music.");
        else if (fields.Length > expectedCount)
            Debug.Log("SoundManager: over " + (fields.Length - expectedCount) + " background music.");
    }
}
void LoadGameSound(SndGameSound _soundGameSound)
{
    int i = 0;
    string[] strArray = Enum.GetNames(typeof(ESndGameSound));
    ESndGameSound[] values = Enum.GetValues(typeof(ESndGameSound)) as ESndGameSound[];
    for (i = 0; i < strArray.Length; i++)
        mSndGameName[strArray[i]] = values[i];
    mSndGame = new AudioClip[(int)ESndGameSound._size];
    System.Reflection.FieldInfo[] fields = _soundGameSound.GetType().GetFields();
    int count = Mathf.Min((int)ESndGameSound._size, fields.Length);
    for (i = 0; i < count; i++)
    {
        mSndGame[i] = LoadClip(fields[i], _soundGameSound, i);
    }
    if (Debug.isDebugBuild)
    {
        int expectedCount = (int)ESndGameSound._size;
        if (fields.Length < expectedCount)
            Debug.Log("SoundManager: missing " + (expectedCount - fields.Length) + " game sound.");
        else if (fields.Length > expectedCount)
            Debug.Log("SoundManager: over " + (fields.Length - expectedCount) + " game sound.");
    }
}

/// <summary>
/// Same steps as LoadBackgroundMusic, applied to the character clips and their enum.
/// </summary>
void LoadCharacterSound(SndCharacterSound _characterSound)
    {
        int i = 0;
        string[] strArray = Enum.GetNames(typeof(ESndCharacterSound));
        ESndCharacterSound[] values = Enum.GetValues(typeof(ESndCharacterSound)) as ESndCharacterSound[];
        for (i = 0; i < strArray.Length; i++)
            mSndCharacterName[strArray[i]] = values[i];
        mSndCharacter = new AudioClip[(int)ESndCharacterSound._size];
        System.Reflection.FieldInfo[] fields = _characterSound.GetType().GetFields();
        int count = Mathf.Min((int)ESndCharacterSound._size, fields.Length);
        for (i = 0; i < count; i++)
        {
            mSndCharacter[i] = LoadClip(fields[i], _characterSound, i);
        }
        if (Debug.isDebugBuild)
        {
            int expectedCount = (int)ESndCharacterSound._size;
            if (fields.Length < expectedCount)
                Debug.Log("SoundManager: missing " + (expectedCount - fields.Length) + " character sound.");
            else if (fields.Length > expectedCount)
                Debug.Log("SoundManager: over " + (fields.Length - expectedCount) + " character sound.");
        }
    }
void LoadUiSound(SndUiSound _soundUiSound)
{
    int i = 0;
    string[] strArray = Enum.GetNames(typeof(ESndUiSound));
    ESndUiSound[] values = Enum.GetValues(typeof(ESndUiSound)) as ESndUiSound[];
    for (i = 0; i < strArray.Length; i++)
        mSndUiName[strArray[i]] = values[i];
    mSndUi = new AudioClip[(int)ESndUiSound._size];
    System.Reflection.FieldInfo[] fields = _soundUiSound.GetType().GetFields();
    int count = Mathf.Min((int)ESndUiSound._size, fields.Length);
    for (i = 0; i < count; i++)
    {
        mSndUi[i] = LoadClip(fields[i], _soundUiSound, i);
    }
    if (Debug.isDebugBuild)
    {
        int expectedCount = (int)ESndUiSound._size;
        if (fields.Length < expectedCount)
            Debug.Log("SoundManager: missing " + (expectedCount - fields.Length) + " ui sound.");
        else if (fields.Length > expectedCount)
            Debug.Log("SoundManager: over " + (fields.Length - expectedCount) + " ui sound.");
    }
}

public virtual void PauseSound()
{
    // The flag makes repeated pause calls do nothing until ResumeSound runs.
    if (mPauseSound)
        return;
    if (mSoundParent)
    {
        int i;
        AudioSource[] audSources = mSoundParent.GetComponents<AudioSource>();
        if (audSources != null)
        {
            for (i = 0; i < audSources.Length; i++)
            {
                audSources[i].Pause();
            }
        }
        // GetComponentsInChildren also returns the parent's own components, so sources on
        // mSoundParent itself are visited by both loops.
        audSources = mSoundParent.GetComponentsInChildren<AudioSource>();
        if (audSources != null)
        {
            for (i = 0; i < audSources.Length; i++)
            {
                audSources[i].Pause();
            }
        }
    }
    mPauseSound = true;
}

public virtual void ResumeSound()
{
    if (!mPauseSound)
        return;
    if (mSoundParent)
    {
        int i;
        AudioSource[] audSources = mSoundParent.GetComponents<AudioSource>();
        if (audSources != null)
        {
            for (i = 0; i < audSources.Length; i++)
            {
                // Play is used to resume, and it is called on every source found under the parent.
                audSources[i].Play();
            }
        }
        audSources = mSoundParent.GetComponentsInChildren<AudioSource>();
        if (audSources != null)
        {
            for (i = 0; i < audSources.Length; i++)
            {
                audSources[i].Play();
            }
        }
    }
    mPauseSound = false;
}

public virtual void PauseGuiSound()
{
    if (mPauseGuiSound)
        return;
    // GUI and character sounds sit as components on the GUI parent itself, so its own components
    // are enough here.
    if (mGuiSoundParent)
    {
        AudioSource[] audSources = mGuiSoundParent.GetComponents<AudioSource>();
        if (audSources != null)
        {
            for (int i = 0; i < audSources.Length; i++)
            {
                audSources[i].Pause();
            }
        }
    }
    mPauseGuiSound = true;
}

public virtual void ResumeGuiSound()
{
    if (!mPauseGuiSound)
        return;
    if (mGuiSoundParent)
    {
        AudioSource[] audSources = mGuiSoundParent.GetComponents<AudioSource>();
        if (audSources != null)
        {
            for (int i = 0; i < audSources.Length; i++)
            {
                audSources[i].Play();
            }
        }
    }
    mPauseGuiSound = false;
}
};//class SoundManager
