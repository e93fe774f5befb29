/*
 * Lazily created singleton that, on construction, reads the version from config/version.csv as
 * four ints in the order phase, major, minor, build.
 */
using System;
using Boo.Lang;

[Serializable]
public class GameVersionManager
{
	private readonly string CONFIG_PATH;

	[NonSerialized]
	private static GameVersionManager mInstance_;

	public GameVersion VER;

	public GameVersionManager()
	{
		CONFIG_PATH = "config/version.csv";
		LoadTable();
	}

	public static GameVersionManager Instance()
	{
		if (mInstance_ == null)
		{
			mInstance_ = new GameVersionManager();
		}
		return mInstance_;
	}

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

	public virtual void LoadTable()
	{
		VER = new GameVersion(0, 0, 0, 0);
		Csv csv = new Csv(CONFIG_PATH);
		if (csv.CanRead())
		{
			VER.SetPhase(csv.ReadInt());
			VER.SetMajor(csv.ReadInt());
			VER.SetMinor(csv.ReadInt());
			VER.SetBuild(csv.ReadInt());
		}
		csv.Close();
	}

	public virtual GameVersion GetVER()
	{
		return VER;
	}
}
