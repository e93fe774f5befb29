using System;
using UnityEngine;

/// <summary>
/// Destroys its object once it has been enabled for destroyTime seconds; disabling it pauses the
/// count, which is how a frozen billboard effect is kept alive.
/// </summary>
[Serializable]
public class destroyThisTimed : MonoBehaviour
{
	public float destroyTime = 5f;
	protected float mTimePass;

	public virtual void Update()
	{
		mTimePass += Time.deltaTime;
		if (mTimePass >= destroyTime) Destroy(gameObject);
	}
}
