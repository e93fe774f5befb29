// Stand-in for the Unity engine's Android bridge (AndroidJavaClass/AndroidJavaObject) and, behind
// it, the device and its SDKs: calls do nothing or answer from this machine; dialogs are printed
// through the log sink and wait in Device for an answer, which comes back as the device's message
// to the game object "UiCommunicator". Billing answers unpaid. Quitting ends the run as the activity
// ends the process: the engine quits (saving prefs) and the calling script stops there. Written from
// the game's calls.
using System;
using System.Collections.Generic;
using System.Linq;
namespace UnityEngine
{
	/// <summary>The device's side: the dialog waiting for the user, and its answers.</summary>
	public static class Device
	{
		/// <summary>The object the device's messages go to, and its methods (see UiCommunicator).</summary>
		const string Receiver = "UiCommunicator";
		const string Unpaid = "@00000000000000000000", Paid = "@00000000000000100000";

		enum Kind { Edit, Choice, Exit, Share, Notice }
		static Kind sKind;
		static string sText;
		static bool sPayNext;
		static List<KeyValuePair<string, string>> sPosted = new List<KeyValuePair<string, string>>();
		/// <summary>The order codes the game registered by action (OrderItemMap.SetOrderUnit).</summary>
		static Dictionary<string, string> sOrderCodes = new Dictionary<string, string>();

		/// <summary>The dialog shown and not yet answered, or null.</summary>
		public static string Pending { get; private set; }

		internal static void Reset()
		{
			Pending = null;
			sPayNext = false;
			sPosted.Clear();
		}

		/// <summary>Lets the next billing order answer paid: for a test's own use only.</summary>
		public static void PayNextOrderForTest() { sPayNext = true; }

		/// <summary>Answers the pending dialog: "ok", "cancel", or (edit dialog) the text typed, or
		/// (choice dialog) the choice.</summary>
		public static void Answer(string reply)
		{
			if (Pending == null)
			{
				EngineHost.Log?.Invoke("[device] no dialog is waiting for \"" + reply + "\"");
				return;
			}
			EngineHost.Log?.Invoke("[device] answer: " + reply);
			Pending = null;
			bool cancel = reply == "cancel";
			switch (sKind)
			{
				case Kind.Edit: Send(cancel ? "AndroidCancelBack" : "AndroidEditBack", cancel ? null : reply == "ok" ? sText : reply); break;
				case Kind.Choice: Send(cancel ? "AndroidCancelBack" : "AndroidSingleChoiceBack", cancel ? null : reply); break;
				case Kind.Exit: Send("RealFinish", cancel ? "0" : "1"); break;
				case Kind.Share: if (!cancel) Send("ShareWXBack", null); break;
			}
		}

		static void Show(Kind kind, string what, string text)
		{
			sKind = kind;
			sText = text;
			Pending = what;
			EngineHost.Log?.Invoke("[device] " + what);
		}

		/// <summary>The device's message to the game, as its UnitySendMessage does.</summary>
		static void Send(string method, string arg)
		{
			GameObject go = GameObject.Find(Receiver);
			if (go == null) { EngineHost.Log?.Invoke("[device] no object " + Receiver + " for " + method); return; }
			if (arg == null) go.SendMessage(method); else go.SendMessage(method, arg);
		}

		/// <summary>A message that reaches the game at the start of the next frame, as the device's do.</summary>
		static void Post(string method, string arg) { sPosted.Add(new KeyValuePair<string, string>(method, arg)); }

		internal static void Deliver()
		{
			KeyValuePair<string, string>[] due = sPosted.ToArray();
			sPosted.Clear();
			foreach (KeyValuePair<string, string> m in due) Send(m.Key, m.Value);
		}

		static string Arg(object[] args, int i) { return args != null && i < args.Length ? Convert.ToString(args[i]) : ""; }

		/// <summary>What the activity does with a call from the game.</summary>
		internal static object Call(string className, string method, object[] args)
		{
			switch (method)
			{
				case "GetAppPackageName": Post("SetPackageName", AppDomain.CurrentDomain.FriendlyName); return null;
				case "GetDeviceId": Post("SetDeviceId", SystemInfo.deviceUniqueIdentifier); return null;
				// The SIM's subscriber id: none unless the device has one (GAME_IMSI).
				case "GetSimCardSubscriberId": Post("SetIMSICode", Environment.GetEnvironmentVariable("GAME_IMSI") ?? ""); return null;
				case "ShowEditDialog":
				case "ShowNumEditDialog":
					Show(Kind.Edit, "edit dialog \"" + Arg(args, 0) + "\" text \"" + Arg(args, 1) + "\" (up to " + Arg(args, 2) + " characters): type the text, ok or cancel", Arg(args, 1));
					return null;
				case "ShowSingleChoiceDialog":
					string[] items = args != null && args.Length > 1 ? args[1] as string[] : null;
					Show(Kind.Choice, "choice dialog \"" + Arg(args, 0) + "\": " + string.Join(" | ", items ?? new string[0]) + ": type the choice or cancel", null);
					return null;
				case "CallExitApplication": Show(Kind.Exit, "exit dialog: ok quits, cancel goes back to the game", null); return null;
				case "ShareWXForWebSite": Show(Kind.Share, "share \"" + Arg(args, 1) + "\" " + Arg(args, 0) + ": ok or cancel", null); return null;
				case "WarningInitException": Show(Kind.Notice, "system dialog: the payment service cannot start on this device: ok", null); return null;
				case "quitGame":
					// The activity ends the process here: nothing the game runs after this call happens.
					EngineHost.Log?.Invoke("[device] quit");
					Application.Quit();
					throw new ProcessEnded();
				case "OpenWebSite": EngineHost.Log?.Invoke("[device] open " + Arg(args, 0)); return null;
				case "SetOrderUnit": sOrderCodes[Arg(args, 0)] = Arg(args, 3); return null;
				case "Order":
					// An order by action alone is answered with the code registered for it, as the
					// device's order map does.
					string order = args != null && args.Length == 1 && sOrderCodes.ContainsKey(Arg(args, 0)) ? sOrderCodes[Arg(args, 0)] : Arg(args, 0);
					bool paid = sPayNext;
					sPayNext = false;
					EngineHost.Log?.Invoke("[device] order " + string.Join(" ", (args ?? new object[0]).Select(a => Convert.ToString(a))) + (paid ? ": paid (test)" : ": not paid"));
					Post("OnBillingFinish", order + (paid ? Paid : Unpaid));
					return null;
				case "GetShowMMLogo": return "";
				case "getSign": return "";
				default: return null;
			}
		}
	}

	/// <summary>Thrown where the device ends the process; the frame stops the script that called it.</summary>
	sealed class ProcessEnded : Exception { }

	/// <summary>The phone's own functions: this machine has no vibrator.</summary>
	public static class Handheld
	{
		public static void Vibrate() { }
	}

	/// <summary>A Java object on the device; calls go to Device.</summary>
	public class AndroidJavaObject
	{
		internal string mClassName;
		public AndroidJavaObject(string className, params object[] args) { mClassName = className; }
		public void Call(string methodName, params object[] args) { Device.Call(mClassName, methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return As<T>(Device.Call(mClassName, methodName, args)); }
		public void CallStatic(string methodName, params object[] args) { Device.Call(mClassName, methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return As<T>(Device.Call(mClassName, methodName, args)); }
		/// <summary>The one static field read is UnityPlayer.currentActivity: the game's activity.</summary>
		public T GetStatic<T>(string fieldName)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(mClassName + "." + fieldName);
			return default(T);
		}
		static T As<T>(object v) { return v is T t ? t : default(T); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
