using System;
using UnityEngine;

/// <summary>
/// The wind-line billboard of a craft: it stays on the craft and its renderers show only while the
/// craft's shown speed is at least mShowSpeed.
/// </summary>
[Serializable]
public class SpeedBillboard : MonoBehaviour
{
	public float mShowSpeed = 200f;
	protected CraftBase mCraft;

	public virtual void Initialize(CraftBase craft)
	{
		mCraft = craft;
	}

	public virtual void LateUpdate()
	{
		if (mCraft == null) return;
		transform.position = mCraft.GetPosition();
		bool show = mCraft.GetCurShowSpeed() >= mShowSpeed;
		foreach (Renderer r in GetComponentsInChildren<Renderer>()) r.enabled = show;
	}
}
