/*
 * Fades the object's AudioSource from silence to 0.8 × G.MusicMax over 3.5 seconds, then disables
 * itself; at 1.75 s it is halfway.
 */
using UnityEngine;

[System.Serializable]
public class MusicFadeBehaviour : MonoBehaviour
{
		private float mFadeTime;
		private float mTimePass;

		public MusicFadeBehaviour()
		{
				mFadeTime = 3.5f;
		}

		public virtual void Update()
		{
				mTimePass += Time.deltaTime;

				if (mTimePass > mFadeTime)
				{
						this.enabled = false;
				}

				if (audio)
				{
						audio.volume = Mathf.Lerp(0, 0.8f * G.MusicMax, mTimePass / mFadeTime);
				}
		}
}
