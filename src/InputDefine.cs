using System;
using UnityEngine;

[Serializable]
public class InputDefine
{
	static readonly KeyCode[] ALL_KEYS = (KeyCode[])Enum.GetValues(typeof(KeyCode));

	// The first key that went down this frame (KeyCode.None when none did), for binding a game key.
	public static KeyCode GetOneKeyDown()
	{
		foreach (KeyCode key in ALL_KEYS)
			if (key != KeyCode.None && Input.GetKeyDown(key))
				return key;
		return KeyCode.None;
	}
}
