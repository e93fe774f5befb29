using System;

// A game key held down, with how long it has been held.
[Serializable]
public class DeadInputKey
{
	EGameKey mKey = EGameKey.None;
	float mHoldTime = 0f;

	public virtual void Begin(EGameKey key)
	{
		mKey = key;
		mHoldTime = 0f;
	}

	public virtual EGameKey GetKey()
	{
		return mKey;
	}

	public virtual void Update(float deltaTime)
	{
		mHoldTime += deltaTime;
	}
}
