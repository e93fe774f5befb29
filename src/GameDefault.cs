/*
 * Default input layouts built once in the static constructor: two keyboard sets, arrows and WASD,
 * each mapping Left, Right, Accelerate and Back, and three screen-to-game sets. The getters
 * bounds-check the index and return null when it is out of range or the array is null, so callers
 * must handle null.
 */
using System;
using UnityEngine;

[Serializable]
public class GameDefault
{
	[NonSerialized]
	public static GameKeyMapping[] GAME_KEY_SET;

	[NonSerialized]
	public static ScreenToGameKeyMapping[] SCREEN_TO_GAME_KEY_SET;

	static GameDefault()
	{
		GAME_KEY_SET = new GameKeyMapping[2];
		GameKeyMapping gameKeyMapping = null;
		// Each set gets its own mapping object, so later changes to one set do not reach the
		// other.
		gameKeyMapping = new GameKeyMapping();
		gameKeyMapping.SetKey(EGameKey.None, KeyCode.None);
		gameKeyMapping.SetKey(EGameKey.Left, KeyCode.LeftArrow);
		gameKeyMapping.SetKey(EGameKey.Right, KeyCode.RightArrow);
		gameKeyMapping.SetKey(EGameKey.Accelerate, KeyCode.UpArrow);
		gameKeyMapping.SetKey(EGameKey.Back, KeyCode.DownArrow);
		GAME_KEY_SET[0] = gameKeyMapping;
		gameKeyMapping = new GameKeyMapping();
		gameKeyMapping.SetKey(EGameKey.None, KeyCode.None);
		gameKeyMapping.SetKey(EGameKey.Left, KeyCode.A);
		gameKeyMapping.SetKey(EGameKey.Right, KeyCode.D);
		gameKeyMapping.SetKey(EGameKey.Accelerate, KeyCode.W);
		gameKeyMapping.SetKey(EGameKey.Back, KeyCode.S);
		GAME_KEY_SET[1] = gameKeyMapping;
		SCREEN_TO_GAME_KEY_SET = new ScreenToGameKeyMapping[3];
		ScreenToGameKeyMapping screenToGameKeyMapping = null;
		screenToGameKeyMapping = new ScreenToGameKeyMapping();
		screenToGameKeyMapping.SetKey(EGameKey.None, EScreenKey.None);
		screenToGameKeyMapping.SetKey(EGameKey.Left, EScreenKey.Left);
		screenToGameKeyMapping.SetKey(EGameKey.Right, EScreenKey.Right);
		screenToGameKeyMapping.SetKey(EGameKey.Accelerate, EScreenKey.Accelerate);
		SCREEN_TO_GAME_KEY_SET[0] = screenToGameKeyMapping;
		// Set 1 leaves Left unset and maps Right and Accelerate to EScreenKey.None; set 2 does the
		// same with Left in place of Right. No screen set maps Back.
		screenToGameKeyMapping = new ScreenToGameKeyMapping();
		screenToGameKeyMapping.SetKey(EGameKey.None, EScreenKey.None);
		screenToGameKeyMapping.SetKey(EGameKey.Right, EScreenKey.None);
		screenToGameKeyMapping.SetKey(EGameKey.Accelerate, EScreenKey.None);
		SCREEN_TO_GAME_KEY_SET[1] = screenToGameKeyMapping;
		screenToGameKeyMapping = new ScreenToGameKeyMapping();
		screenToGameKeyMapping.SetKey(EGameKey.None, EScreenKey.None);
		screenToGameKeyMapping.SetKey(EGameKey.Left, EScreenKey.None);
		screenToGameKeyMapping.SetKey(EGameKey.Accelerate, EScreenKey.None);
		SCREEN_TO_GAME_KEY_SET[2] = screenToGameKeyMapping;
	}

	/// <summary>
	/// For example, index 1 returns the WASD set, while 2 or -1 returns null.
	/// </summary>
	public static GameKeyMapping GetGameKeySet(int index)
	{
		if (GAME_KEY_SET != null && index >= 0 && index < GAME_KEY_SET.Length)
		{
			return GAME_KEY_SET[index];
		}
		return null;
	}

	public static ScreenToGameKeyMapping GetScreenToGameKeySet(int index)
	{
		if (SCREEN_TO_GAME_KEY_SET != null && index >= 0 && index < SCREEN_TO_GAME_KEY_SET.Length)
		{
			return SCREEN_TO_GAME_KEY_SET[index];
		}
		return null;
	}
}
