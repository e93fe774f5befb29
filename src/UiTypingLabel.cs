/*
 * Reveals mTotalStr one character at a time, adding one more for each mShowTypeInterval seconds of
 * visible, playing time, and stops itself after the last character.
 */
using UnityEngine;
using System;

[Serializable]
public class UiTypingLabel : UiLabel 
{
	public string mTotalStr;
	public float mShowTypeInterval;

	private float mTimePass;
	private int mCurrentIndex = -1;
	private bool mIsPlaying = true;

    public virtual void SetTotalStr(string str)
    {
        this.mTotalStr = str;
        // Starts from a single space so the label stays shown and ticks; the first tick replaces it.
        SetText(" ");
        this.mTimePass = 0;
        this.mCurrentIndex = -1;
        this.mIsPlaying = true;
    }

	/// <summary>
	/// Pause keeps the index and the elapsed time, so Play resumes where it left off.
	/// </summary>
	public virtual void Pause()
	{
		this.mIsPlaying = false;
	}

	public virtual void Play()
	{
		this.mIsPlaying = true;
	}

	public virtual void Stop()
	{
		this.mIsPlaying = false;
		_text = this.mTotalStr;
		SetText(_text);
	}

	public virtual bool IsPlaying()
	{
		return this.mIsPlaying;
	}

	public override void Tick(float deltaTime)
	{
		if (IsVisible() && this.mIsPlaying)
		{
			mTimePass += deltaTime;
			if (mTimePass >= mShowTypeInterval)
			{
				// mCurrentIndex starts at -1, so the first step shows one character. With "abc"
				// and an interval of 0.1 s, the label shows "a", "ab", then "abc", and the fourth
				// step ends playback.
				++this.mCurrentIndex;
				if (mCurrentIndex < mTotalStr.Length)
				{
					_text = mTotalStr.Substring(0, mCurrentIndex + 1);
					SetText(_text);
				}
				else
				{
					mIsPlaying = false;
				}
				mTimePass = 0;
			}
		}
	}
}
