/*
 * Owns one looping background-music player that is rebuilt for each scene as a child of the main
 * camera and fades in there. OnChangeScene must run after each load and before Play, Stop or
 * SetVolume, because those three call the player directly. GUISoundBehaviour, also here, drops
 * finished auto-delete GUI sounds each frame.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 背景音乐播放控制
/// </summary>
[System.Serializable]
public class BgMusicPlayerManager : Singleton<BgMusicPlayerManager>
{
		/// <summary>
		/// Headroom factor applied to every music volume: SetVolume(0.5) sets the source to 0.4,
		/// and MusicFadeBehaviour ramps up to the same 0.8 × G.MusicMax.
		/// </summary>
		public const float MUSIC_VOLUME = 0.8f;

		private readonly string PLAYER_OBJECT_NAME;
		private GameObject mMusicObject;
		private Sound mMusicPlayer;

		public BgMusicPlayerManager()
		{
				PLAYER_OBJECT_NAME = "BackgroundMusicPlayer";
		}

		public virtual void OnChangeScene()
		{
				// The old player and its object are released before a fresh pair is built, so this
				// manager holds at most one music player at a time.
				if (mMusicPlayer != null)
				{
						mMusicPlayer.Delete();
						mMusicPlayer = null;
				}

				if (mMusicObject)
				{
						Object.Destroy(mMusicObject);
						mMusicObject = null;
				}

				Camera cam = Camera.main;

				if (cam && cam.GetComponent<AudioListener>())
				{
						mMusicObject = new GameObject(PLAYER_OBJECT_NAME);
						mMusicObject.transform.parent = Camera.main.transform;
						mMusicObject.transform.localPosition = Vector3.zero;
						mMusicObject.transform.localRotation = Quaternion.identity;
						mMusicObject.transform.localScale = Vector3.one;
						mMusicObject.AddComponent<MusicFadeBehaviour>();
				}
				else
				{
						Debug.LogError("Can't create music from Main Camera!!!!");
				}

				// CreateSound returns null until SoundManager holds a live AudioListener, so
				// SoundManager.OnChangeSceneListener needs to have run for this scene or no player
				// is made.
				if (mMusicPlayer == null && mMusicObject)
				{
						mMusicPlayer = Singleton<SoundManager>.Instance().CreateSound(mMusicObject);
						SetVolume(G.MusicMax);
				}
		}

		public virtual void Play(ESndBgMusic type)
		{
				mMusicPlayer.PlayLoop(type);
		}

		public virtual void Continue()
		{
				if (mMusicPlayer != null)
				{
						if (!mMusicPlayer.IsPlaying())
						{
								mMusicPlayer.ContinuePlay();
						}
				}
		}

		public virtual void Stop()
		{
				mMusicPlayer.Stop();
		}

		public virtual void SetVolume(float volume)
		{
				mMusicPlayer.SetVolume(MUSIC_VOLUME * volume);
		}
}

[System.Serializable]
public class GUISoundBehaviour : MonoBehaviour
{
		private List<Sound> mCurrentGUISound;
		private List<Sound> mPendingDelGUISound;

		public GUISoundBehaviour()
		{
				this.mCurrentGUISound = new List<Sound>();
				this.mPendingDelGUISound = new List<Sound>();
		}

		public virtual void SetSound(Sound sound)
		{
				mCurrentGUISound.Add(sound);
		}

		public virtual void Update()
		{
				if (mCurrentGUISound.Count == 0)
				{
						return;
				}

				// Finished auto-delete sounds are collected first and removed in a second pass,
				// because removing from mCurrentGUISound inside this loop would shift indices and
				// skip entries.
				for (var i = 0; i < mCurrentGUISound.Count; i++)
				{
						if (mCurrentGUISound[i].IsAutoDelete())
						{
								if (!mCurrentGUISound[i].IsPlaying())
								{
										mCurrentGUISound[i].ClearSound();
										mPendingDelGUISound.Add(mCurrentGUISound[i]);
								}
						}
				}

				if (mPendingDelGUISound.Count > 0)
				{
						for (var i = 0; i < mPendingDelGUISound.Count; i++)
						{
								if (mCurrentGUISound.Contains(mPendingDelGUISound[i]))
								{
										mCurrentGUISound.Remove(mPendingDelGUISound[i]);
								}
						}

						mPendingDelGUISound.Clear();
				}
		}
}
