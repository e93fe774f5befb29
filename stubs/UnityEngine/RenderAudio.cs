// owner: engrender
// Stand-in for the Unity engine's audio: listener, sources and clips. Nothing is heard; a source
// keeps its settings and plays for its clip's length (or on, when looping) by the game clock.
using System;
namespace UnityEngine
{
	public enum AudioVelocityUpdateMode { Auto, Dynamic = 2 }
	public enum AudioRolloffMode { Logarithmic, Linear }

	public class AudioClip : Object
	{
		// Seconds; a blank placeholder clip is 0 long.
		public float length { get; internal set; }
	}

	public class AudioListener : Behaviour
	{
		// The master volume of everything heard, 0 to 1.
		public static float volume = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, dopplerLevel = 1f, spread, minDistance = 1f, maxDistance = 500f;
		public bool loop, mute, playOnAwake = true, bypassEffects;
		public int priority = 128;
		public AudioVelocityUpdateMode velocityUpdateMode;
		public AudioRolloffMode rolloffMode;
		bool mPlaying;
		float mStart, mPausedAt = -1f;
		// Seconds played of the clip.
		float Played => mPausedAt >= 0f ? mPausedAt : (Time.time - mStart) * Math.Abs(pitch);
		public bool isPlaying => mPlaying && mPausedAt < 0f && clip && (loop || Played < clip.length);
		public void Play()
		{
			if (!clip) { mPlaying = false; return; }
			// A paused source goes on from where it stopped.
			float from = mPausedAt >= 0f && mPlaying ? mPausedAt : 0f;
			mStart = Time.time - (pitch != 0f ? from / Math.Abs(pitch) : 0f);
			mPausedAt = -1f;
			mPlaying = true;
		}
		public void Pause() { if (mPlaying && mPausedAt < 0f) mPausedAt = Played; }
		public void Stop() { mPlaying = false; mPausedAt = -1f; }
		// A temporary object at the position plays the clip once and is destroyed after it.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			if (!clip) return;
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource s = go.AddComponent<AudioSource>();
			s.clip = clip;
			s.Play();
			Object.Destroy(go, clip.length);
		}
	}
}
