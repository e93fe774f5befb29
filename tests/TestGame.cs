using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game through the example's host as a new run of the program would: a fresh engine
/// world, the game's singletons not yet made, and the saved state read from the given file.
/// </summary>
public static class TestGame
{
	public static string NewPrefsFile()
	{
		return Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".prefs");
	}

	/// <summary>A fresh run (no saved file yet) is marked as past the first-run tutorial, through
	/// the game's own saved flag, unless the test asks for the tutorial.</summary>
	public static GameHost Start(string prefsFile, bool tutorialDone = true)
	{
		ForgetSingletons();
		PlayerPrefs.FilePath = prefsFile;
		if (tutorialDone && !File.Exists(prefsFile))
		{
			PlayerPrefs.SetInt("PlayerInfoManager_IsFirstInGame", 0);
			PlayerPrefs.Save();
		}
		GameHost host = new GameHost();
		host.Start();
		host.Run(5f);
		return host;
	}

	/// <summary>Starts a run and taps Start on the first page, and the daily sign-in page's button
	/// when it is shown (it pays the day's reward): the home page is then up.</summary>
	public static GameHost StartAtHome(string prefsFile)
	{
		GameHost host = Start(prefsFile);
		UipFirstMain first = Page<UipFirstMain>();
		first.OnButtonClick(first.mStartBtn, 0);
		host.Run(1f);
		UipDaySignIn day = Page<UipDaySignIn>();
		if (day.IsVisible())
		{
			day.OnButtonClick(day.mSignIn, 0);
			host.Run(1f);
		}
		return host;
	}

	/// <summary>Ends the run as the program's end does: the engine saves what was kept.</summary>
	public static void Quit(GameHost host)
	{
		host.Type("quit");
		host.Run(0.1f);
	}

	public static T Page<T>() where T : UiPage
	{
		return (T)Singleton<UiManager>.Instance().GetUiPage(typeof(T));
	}

	static void ForgetSingletons()
	{
		foreach (Type type in typeof(HotBloodRacing).Assembly.GetTypes())
		{
			if (type.IsGenericTypeDefinition)
			{
				continue;
			}
			for (Type b = type.BaseType; b != null; b = b.BaseType)
			{
				if (b.IsGenericType && b.GetGenericTypeDefinition() == typeof(Singleton<>))
				{
					Clear(b);
				}
			}
			Clear(type);
		}
	}

	static void Clear(Type type)
	{
		foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		{
			if (!field.IsLiteral && !field.IsInitOnly && !field.FieldType.IsValueType && (field.FieldType == type || field.FieldType == type.GetGenericArguments().FirstOrDefault()))
			{
				field.SetValue(null, null);
			}
		}
	}
}
