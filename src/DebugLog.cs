using System;
using UnityEngine;

// The game's log: passes messages on to the engine's log.
[Serializable]
public class DebugLog
{
	public static void Log(object message)
	{
		Debug.Log(message);
	}

	public static void Warning(object message)
	{
		Debug.LogWarning(message);
	}

	public static void Error(object message)
	{
		Debug.LogError(message);
	}

	// An error from the given class, named in front of the message.
	public static void Error(Type source, object message)
	{
		Debug.LogError(source.Name + ": " + message);
	}
}
