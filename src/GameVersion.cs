/*
 * Four-part version number whose ToString gives the phase name and major.minor, leaving out the
 * build: phase 2, major 1, minor 3 gives "Beta 1.3".
 */
using System;
using Boo.Lang;

[Serializable]
public class GameVersion
{
	[Serializable]
	public enum EPhase
	{
		Alpha = 1,
		Beta = 2
	}

	/// <summary>
	/// Stored as a plain int; only 1 and 2, the EPhase values, have names.
	/// </summary>
	private int mPhase;

	private int mMajor;

	private int mMinor;

	private int mBuild;

	public GameVersion(int phase, int major, int minor, int build)
	{
		mPhase = phase;
		mMajor = major;
		mMinor = minor;
		mBuild = build;
	}

	public override string ToString()
	{
		return GetPhaseString() + " " + Convert.ToString(mMajor) + "." + Convert.ToString(mMinor);
	}

	public virtual int GetPhase()
	{
		return mPhase;
	}

	public virtual void SetPhase(int phase)
	{
		mPhase = phase;
	}

	public virtual int GetMajor()
	{
		return mMajor;
	}

	public virtual void SetMajor(int major)
	{
		mMajor = major;
	}

	public virtual int GetMinor()
	{
		return mMinor;
	}

	public virtual void SetMinor(int minor)
	{
		mMinor = minor;
	}

	public virtual int GetBuild()
	{
		return mBuild;
	}

	public virtual void SetBuild(int build)
	{
		mBuild = build;
	}

	public virtual string GetPhaseString()
	{
		int num = mPhase;
		if (num == 1)
		{
			return "Alpha";
		}
		if (num == 2)
		{
			return "Beta";
		}
		// Any other phase, including the 0 that GameVersionManager starts with, falls back to this
		// text.
		return "unknow";
	}
}
