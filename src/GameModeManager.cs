/*
 * Lazily created global holding the current EGameMode, which is None at start; BeginLoadScene
 * reads IsOnline to skip the loading page, and GCLogo resets the mode to None.
 */
using System;
using Boo.Lang;

[Serializable]
public class GameModeManager
{
	[NonSerialized]
	private static GameModeManager mInstance_;

	private EGameMode mGameMode;

	public GameModeManager()
	{
		mGameMode = EGameMode.None;
	}

	public static GameModeManager Instance()
	{
		if (mInstance_ == null)
		{
			mInstance_ = new GameModeManager();
		}
		return mInstance_;
	}

	/// <summary>
	/// The next Instance call builds a fresh manager, so the mode goes back to None.
	/// </summary>
	public static void DeleteInstance()
	{
		if (!object.ReferenceEquals(mInstance_, null))
		{
			mInstance_ = null;
		}
	}

	public static bool IsLoadInstance()
	{
		return !object.ReferenceEquals(mInstance_, null);
	}

	public virtual void ChangeMode(EGameMode mode)
	{
		mGameMode = mode;
	}

	public virtual EGameMode GetMode()
	{
		return mGameMode;
	}

	public virtual bool IsOnline()
	{
		return mGameMode == EGameMode.Online;
	}

	public virtual bool IsStandalone()
	{
		return mGameMode == EGameMode.Standalone;
	}
}
