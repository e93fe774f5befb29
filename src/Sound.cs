/*
 * Wraps one AudioSource that InitSound adds to a given GameObject. Every Play and PlayLoop
 * overload passes its clip to the AudioClip versions, which start playback only while
 * SoundManager.IsEnable is true. InitSound must run first, because those clip versions use mSource
 * directly; the other controls skip a missing source. ClearSound removes the source, or its owning
 * object, after a half-second delay, and Delete removes them at once.
 */
using UnityEngine;

/// <summary>
/// 声音管理类
/// </summary>
[System.Serializable]
public class Sound
{
		private readonly string SOUND_OBJ_NAME;
		private bool mNeedDelObject;
		private GameObject mSoundObj;
		private AudioSource mSource;
		private bool mIsAutoDelete;
		private bool mPauseByGame;

		public Sound()
		{
				this.SOUND_OBJ_NAME = "GameSoundObject";
				mPauseByGame = true;
		}

		public virtual bool IsAutoDelete()
		{
				return mIsAutoDelete;
		}

		/// <summary>
		/// Each call adds another AudioSource, so one GameObject can host several Sound instances
		/// side by side.
		/// </summary>
		public virtual void InitSound(GameObject gameObj)
		{
				mSoundObj = gameObj;
				mSource = mSoundObj.AddComponent<AudioSource>();
				mSource.volume = 1.0f * G.SoundMax;
				mSource.mute = false;
				mSource.playOnAwake = false;
				mSource.bypassEffects = false;
				mSource.velocityUpdateMode = AudioVelocityUpdateMode.Dynamic;
				mSource.dopplerLevel = 0;
				mSource.spread = 0;
				mSource.rolloffMode = AudioRolloffMode.Linear;
				// Unity's priority runs from 0 (most important) to 256 (least), so these sources
				// are the first to be dropped when voices run short.
				mSource.priority = 256;
		}

		public virtual void SetNeedDelObj(bool del)
		{
				mNeedDelObject = del;
		}

		//自动销毁声音资料
		public virtual void AutoDelete()
		{
				mIsAutoDelete = true;
		}

		//销毁声音资料
		public virtual void ClearSound()
		{
				// A Sound on a shared object removes only its own AudioSource. One that owns its
				// object removes the whole object, but only once a clip has been assigned.
				if (!mNeedDelObject)
				{
						if (mSource)
						{
								Object.Destroy(mSource, 0.5f);
						}
				}
				else
				{
						if (mSoundObj && mSource && mSource.clip)
						{
								Object.Destroy(mSoundObj, 0.5f);
						}
				}
		}

		public virtual void Delete()
		{
				// Immediate counterpart of ClearSound; mSoundObj is forgotten even when the object
				// itself was not destroyed.
				if (mSource)
				{
						Object.Destroy(mSource);
						mSource = null;
				}

				if (mNeedDelObject)
				{
						if (mSoundObj)
						{
								Object.Destroy(mSoundObj);
						}
				}

				mSoundObj = null;
		}

		public virtual void SetPauseByGame(bool pause)
		{
				mPauseByGame = pause;
		}

		public virtual bool IsPlaying()
		{
				if (mSource)
				{
						return mSource.isPlaying;
				}

				return false;
		}

		public virtual void Play(ESndCharacterSound type)
		{
				Play(SoundManager.GetCharacterSound(type));
		}

		public virtual void Play(ESndGameSound type)
		{
				Play(SoundManager.GetGameSound(type));
		}

		public virtual void Play(ESndBgMusic type)
		{
				Play(SoundManager.GetBgMusic(type));
		}

		public virtual void Play(AudioClip clip)
		{
				// Clip and loop flag are set even while sound is disabled, so a later Play or
				// ContinuePlay can start this clip.
				mSource.clip = clip;
				mSource.loop = false;

				if (SoundManager.IsEnable())
				{
						mSource.Play();
				}
		}

		public virtual void PlayLoop(ESndGameSound type)
		{
				PlayLoop(SoundManager.GetGameSound(type));
		}

		public virtual void PlayLoop(ESndBgMusic type)
		{
				PlayLoop(SoundManager.GetBgMusic(type));
		}

		public virtual void PlayLoop(AudioClip clip)
		{
				mSource.clip = clip;
				mSource.loop = true;

				if (SoundManager.IsEnable())
				{
						mSource.Play();
				}
		}

		public virtual void Pause()
		{
				if (mSource)
				{
						mSource.Pause();
				}
		}

		public virtual void Play()
		{
				if (mSource)
				{
						if (SoundManager.IsEnable())
						{
								mSource.Play();
						}
				}
		}

		public virtual void ContinuePlay()
		{
				if (mSource)
				{
						if (!mSource.isPlaying)
						{
								if (SoundManager.IsEnable())
								{
										mSource.Play();
								}
						}
				}
		}

		public virtual void Stop()
		{
				if (mSource)
				{
						mSource.Stop();
				}
		}

		public virtual void SetVolume(float val)
		{
				if (mSource)
				{
						mSource.volume = val;
				}
		}

		public virtual void SetPitch(float val)
		{
				if (mSource)
				{
						mSource.pitch = val;
				}
		}

		public virtual void SetMinDistance(float minDistance)
		{
				if (mSource)
				{
						mSource.minDistance = minDistance;
				}
		}

		public virtual void SetMaxDistance(float maxDistance)
		{
				if (mSource)
				{
						mSource.maxDistance = maxDistance;
				}
		}
}
