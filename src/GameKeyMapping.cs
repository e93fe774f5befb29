using System;
using System.Collections.Generic;
using UnityEngine;

// One keyboard layout: the key that triggers each game key (KeyCode.None when unset).
[Serializable]
public class GameKeyMapping
{
	Dictionary<EGameKey, KeyCode> mKeys = new Dictionary<EGameKey, KeyCode>();

	public virtual void SetKey(EGameKey gameKey, KeyCode key)
	{
		mKeys[gameKey] = key;
	}

	public virtual KeyCode GetKey(EGameKey gameKey)
	{
		KeyCode key;
		return mKeys.TryGetValue(gameKey, out key) ? key : KeyCode.None;
	}

	// Becomes a copy of other (empty when other is null).
	public virtual void SetFromMapping(GameKeyMapping other)
	{
		mKeys = other == null ? new Dictionary<EGameKey, KeyCode>() : new Dictionary<EGameKey, KeyCode>(other.mKeys);
	}
}
