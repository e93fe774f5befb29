// The host's part of the game, and nothing more: it builds the objects that the engine's first
// scene holds (the UiCommunicator object that the device answers, the root object MainMenuLoader
// with StandaloneLoader, and the root game object whose HotBloodRacing.Init starts every manager),
// then runs frames at a fixed step, feeding typed input to the engine stand-in.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public class GameHost
{
	public const float FrameStep = 0.02f;

	public void Start()
	{
		EngineHost.Reset();
		new GameObject("UiCommunicator").AddComponent<UiCommunicator>();
		new GameObject("MainMenuLoader").AddComponent<StandaloneLoader>();
		new GameObject("HotBloodRacing").AddComponent<HotBloodRacing>();
	}

	public bool Running
	{
		get { return !EngineHost.QuitRequested; }
	}

	public void Run(float seconds)
	{
		for (float t = 0f; t < seconds && Running; t += FrameStep)
		{
			EngineHost.Step(FrameStep);
		}
	}

	/// <summary>
	/// One typed line: a key name (Escape, UpArrow, ...) presses that key for one frame; "hold KEY"
	/// keeps it down (accelerate, steer) until "release KEY"; "tap X Y"
	/// taps the screen; "click PAGE BUTTON" does what a tap on that button of that page ends in
	/// (the controls have no layout without the art, so a tap finds them only where the code placed
	/// them); "pages" prints the pages shown; "wait S" runs S seconds; "quit" ends the run; anything else answers the
	/// device's pending dialog ("ok", "cancel", or the text typed into an edit dialog).
	/// </summary>
	public void Type(string line)
	{
		string[] words = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return;
		}
		KeyCode key;
		if (words[0] == "quit")
		{
			Application.Quit();
		}
		else if (words[0] == "tap" && words.Length == 3)
		{
			EngineHost.Tap(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
		}
		else if (words[0] == "wait" && words.Length == 2)
		{
			Run(float.Parse(words[1], CultureInfo.InvariantCulture));
		}
		else if (words.Length == 1 && Enum.TryParse(words[0], out key) && key != KeyCode.None)
		{
			EngineHost.PressKey(key);
		}
		else if (words.Length == 2 && (words[0] == "hold" || words[0] == "release") && Enum.TryParse(words[1], out key) && key != KeyCode.None)
		{
			EngineHost.HoldKey(key, words[0] == "hold");
		}
		else if (words[0] == "click" && words.Length == 3)
		{
			UiPage page = Singleton<UiManager>.Instance().GetUiPage(words[1]);
			// A button inside a pad is named by its path of fields, e.g. mBottomPad.mCareerBtn.
			object control = page ? page : null;
			foreach (string name in words[2].Split('.'))
			{
				FieldInfo field = control != null ? control.GetType().GetField(name) : null;
				control = field != null ? field.GetValue(control) : null;
			}
			UiButton button = control as UiButton;
			if (button != null)
			{
				page.OnButtonClick(button, 0);
			}
			else if (control is UiTouchButton)
			{
				// A touch control (the race's prop buttons): pressed and let go.
				page.OnTouchCtrlDown((UiControl)control);
				page.OnTouchCtrlUp((UiControl)control);
			}
			else
			{
				EngineHost.Log("[host] no button " + words[2] + " on page " + words[1]);
			}
		}
		else if (words[0] == "pages")
		{
			foreach (UiPage page in UnityEngine.Object.FindObjectsOfType(typeof(UiPage)))
			{
				if (page.IsVisible())
				{
					EngineHost.Log("[host] page shown: " + page.GetType().Name);
				}
			}
		}
		else
		{
			Device.Answer(line.Trim());
		}
	}
}
