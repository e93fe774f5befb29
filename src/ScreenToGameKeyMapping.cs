using System;
using System.Collections.Generic;

// One touch layout: the on-screen button that triggers each game key (EScreenKey.None when unset).
[Serializable]
public class ScreenToGameKeyMapping
{
	Dictionary<EGameKey, EScreenKey> mKeys = new Dictionary<EGameKey, EScreenKey>();

	public virtual void SetKey(EGameKey gameKey, EScreenKey key)
	{
		mKeys[gameKey] = key;
	}

	public virtual EScreenKey GetKey(EGameKey gameKey)
	{
		EScreenKey key;
		return mKeys.TryGetValue(gameKey, out key) ? key : EScreenKey.None;
	}

	// Becomes a copy of other (empty when other is null).
	public virtual void SetFromMapping(ScreenToGameKeyMapping other)
	{
		mKeys = other == null ? new Dictionary<EGameKey, EScreenKey>() : new Dictionary<EGameKey, EScreenKey>(other.mKeys);
	}
}
