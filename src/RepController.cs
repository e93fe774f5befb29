using System;
using UnityEngine;

/// <summary>
/// A replay car's controller (replay mRepID): it drives on like a computer car.
/// </summary>
[Serializable]
public class RepController : ControllerBase
{
	protected CraftBase mCraftBase;
	protected int mRepID;

	public RepController(CraftBase craft, int repId)
	{
		mCraftBase = craft;
		mRepID = repId;
	}

	protected override void HandleControll(float deltaTime)
	{
		mIsUpKeyDown = true;
	}
}
