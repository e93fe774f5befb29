// owner: engrender
// Stand-in for the Unity engine's legacy animation: an Animation holds named states (one a clip;
// clips come with the art, which this tree has none of) and which of them play; no pose is computed.
using System;
using System.Collections;
using System.Collections.Generic;
namespace UnityEngine
{
	public class AnimationState
	{
		internal bool mPlaying;
		public string name;
		public bool enabled;
		public float normalizedTime;
		public static implicit operator bool(AnimationState s) => s != null;
	}

	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> mStates = new List<AnimationState>();
		public AnimationState this[string name] => mStates.Find(s => s.name == name);
		public IEnumerator GetEnumerator() => mStates.GetEnumerator();
		public bool isPlaying => mStates.Exists(s => s.mPlaying);
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.mPlaying; }
		// Starts the named state (or the first) from its beginning and stops the others.
		public bool Play() => mStates.Count > 0 && Play(mStates[0].name);
		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null) return false;
			Stop();
			s.mPlaying = true; s.enabled = true; s.normalizedTime = 0f;
			return true;
		}
		// Nothing is blended, so a fade is a cut; a state already playing goes on.
		public void CrossFade(string animation) { CrossFade(animation, 0.3f); }
		public void CrossFade(string animation, float fadeLength) { if (!IsPlaying(animation)) Play(animation); }
		public void Stop() { foreach (AnimationState s in mStates) { s.mPlaying = false; s.enabled = false; } }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.mPlaying = false; s.enabled = false; } }
		// No pose is computed, so sampling changes nothing.
		public void Sample() { }
	}
}
