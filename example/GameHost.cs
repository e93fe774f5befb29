// The host's part of the game, and nothing more: it builds the objects that the engine's first
// scene holds (the UiCommunicator object that the device answers, the root object MainMenuLoader
// with StandaloneLoader, and the root game object whose HotBloodRacing.Init starts every manager),
// then runs frames at a fixed step, feeding typed input to the engine stand-in.
using System;
using System.Collections;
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
	/// keeps it down (accelerate, steer) until "release KEY"; "tap X Y" taps the screen; "click PAGE
	/// CONTROL" does what a tap on that control of the shown page ends in (the controls have no layout
	/// without the art, so a tap finds them only where the code placed them); "show PAGE" prints what
	/// the shown page holds; "pages" prints the pages shown; "wait S" runs S seconds; "quit" ends the
	/// run; anything else, and a single word while the device waits for an answer, answers the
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
		else if (words.Length == 1 && Device.Pending == null && Enum.TryParse(words[0], out key) && key != KeyCode.None)
		{
			EngineHost.PressKey(key);
		}
		else if (words.Length == 2 && (words[0] == "hold" || words[0] == "release") && Enum.TryParse(words[1], out key) && key != KeyCode.None)
		{
			EngineHost.HoldKey(key, words[0] == "hold");
		}
		else if (words[0] == "click" && words.Length == 3)
		{
			UiPage page = ShownPage(words[1]);
			UiControl control = page ? Find(page, words[2]) as UiControl : null;
			if (control == null || control.GetParentPage() != page || !control.IsRealVisible() || !control.IsEnable())
			{
				EngineHost.Log("[host] no control " + words[2] + " to tap on page " + words[1]);
			}
			else if (control is UiEdit)
			{
				((UiEdit)control).OpenEditDialog();
			}
			else if (control is UiCheckBox)
			{
				((UiCheckBox)control).SetCheck(!((UiCheckBox)control).IsCheck());
				Notify(control, "NotifyOnCheckBoxChanged");
			}
			else
			{
				// The whole tap, as the control passes it on: pressed, let go, clicked.
				foreach (string notice in TapNotices)
				{
					Notify(control, notice);
				}
			}
		}
		else if (words[0] == "show" && words.Length == 2)
		{
			UiPage page = ShownPage(words[1]);
			if (page)
			{
				Show(page, page, "", new System.Collections.Generic.HashSet<object>(), false);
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
	static readonly string[] TapNotices = { "NotifyOnLeftButtonDown", "NotifyOnTouchDown", "NotifyOnLeftButtonUp", "NotifyOnTouchUp", "NotifyOnLeftButtonClick" };

	static void Notify(object control, string notice)
	{
		MethodInfo method = control.GetType().GetMethod(notice, BindingFlags.Instance | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
		if (method != null)
		{
			method.Invoke(control, null);
		}
	}

	/// <summary>The shown page of that type (of a page made as copies, the newest copy), or null.</summary>
	static UiPage ShownPage(string name)
	{
		UiPage shown = null;
		foreach (UiPage page in UnityEngine.Object.FindObjectsOfType(typeof(UiPage)))
		{
			if (page.IsVisible() && page.GetType().Name == name)
			{
				shown = page;
			}
		}
		if (!shown)
		{
			EngineHost.Log("[host] page " + name + " is not shown");
		}
		return shown;
	}

	/// <summary>
	/// A control by its path of fields, whatever their access, e.g. mBottomPad.mCareerBtn; [i] takes an
	/// item of an array or list, or a control's i-th child (the rows of a scroll list):
	/// mBuyCoinItemList[0].mRechargeBtn.
	/// </summary>
	const BindingFlags AnyField = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	static object Find(object control, string path)
	{
		foreach (string name in path.Split('.'))
		{
			string[] parts = name.Split('[', ']');
			FieldInfo field = control != null ? control.GetType().GetField(parts[0], AnyField) : null;
			control = field != null ? field.GetValue(control) : null;
			for (int i = 1; i < parts.Length - 1; i += 2)
			{
				IList items = control is UiControl ? ((UiControl)control).GetChildList() : control as IList;
				int index = int.Parse(parts[i], CultureInfo.InvariantCulture);
				control = items != null && index < items.Count ? items[index] : null;
			}
		}
		return control;
	}

	/// <summary>
	/// Prints by field path what the page shows, as the stand-in draws nothing: each shown label's
	/// text, number, bar, time, check and edit box, then the rows that a control holds beyond its
	/// fields (a list's items). A control that a shown control holds outside the page and draws
	/// itself (the race's rank and lap numbers) is shown too.
	/// </summary>
	static void Show(UiPage page, object holder, string path, System.Collections.Generic.HashSet<object> seen, bool drawn)
	{
		UiControl control = holder as UiControl;
		if (!seen.Add(holder) || control != null && (!control.IsVisible() || control.GetParentPage() != page && !(drawn && control.GetParentPage() == null)))
		{
			return;
		}
		foreach (string getter in new string[] { "GetText", "GetCurValue", "GetTime", "IsCheck" })
		{
			MethodInfo value = control != null ? holder.GetType().GetMethod(getter, System.Type.EmptyTypes) : null;
			MethodInfo max = holder.GetType().GetMethod("GetMaxValue", System.Type.EmptyTypes);
			if (value != null)
			{
				EngineHost.Log("[host] " + path + ": " + value.Invoke(holder, null) + (max != null && getter == "GetCurValue" ? " / " + max.Invoke(holder, null) : ""));
				break;
			}
		}
		foreach (FieldInfo field in holder.GetType().GetFields(AnyField))
		{
			if (!field.IsPublic && (field.DeclaringType == typeof(UiControl) || field.DeclaringType == typeof(UiPage)))
			{
				continue; // the pages' and controls' own lists of what they hold: their rows follow below
			}
			object item = field.GetValue(holder);
			string at = path.Length > 0 ? path + "." + field.Name : field.Name;
			if (item is UiControl)
			{
				Show(page, item, at, seen, control != null);
			}
			else if (item is IList && !(item is UnityEngine.Object))
			{
				for (int i = 0; i < ((IList)item).Count; i++)
				{
					if (((IList)item)[i] is UiControl)
					{
						Show(page, ((IList)item)[i], at + "[" + i + "]", seen, control != null);
					}
				}
			}
		}
		for (int i = 0; control != null && control.GetChildList() != null && i < control.GetChildList().Count; i++)
		{
			Show(page, control.GetChildList()[i], path + "[" + i + "]", seen, false);
		}
	}
}
