using System;
using UnityEngine;

/// <summary>
/// Fires once its duration has passed; the host keeps one for each remote player and gives it a
/// shorter duration the nearer the player is.
/// </summary>
[Serializable]
public class TimeTrigger
{
	protected float mDistance;
	protected float mDuration = 1f;
	protected float mEscapedTime;

	// Report period for a player at distance: 0.1 s when close, growing 0.01 s a unit up to 1 s.
	public static float GetDuration(float distance)
	{
		return Mathf.Clamp(0.1f + distance * 0.01f, 0.1f, 1f);
	}

	public virtual void SetDistance(float distance) { mDistance = distance; }
	public virtual void SetDuration(float duration) { mDuration = duration; }
	public virtual void Update(float deltaTime) { mEscapedTime += deltaTime; }
	public virtual bool IsReady() { return mEscapedTime >= mDuration; }
	public virtual void Trigger() { mEscapedTime = 0; }
}
