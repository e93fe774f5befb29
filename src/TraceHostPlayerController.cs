using System;
using UnityEngine;

/// <summary>
/// The host's controller: reads the game keys (keyboard sets and screen buttons) each frame.
/// mBanlanceSpeedPercent is the host car's MAX_SPEED, the balance the computer cars measure
/// themselves against.
/// </summary>
[Serializable]
public class TraceHostPlayerController : ControllerBase
{
	protected CraftBase mCraftBase;
	public float mBanlanceSpeedPercent = 1f;

	public TraceHostPlayerController(CraftBase craft)
	{
		mCraftBase = craft;
	}

	protected override void HandleControll(float deltaTime)
	{
		InputManager input = InputManager.Instance();
		bool up = input.GetGameKeyDown(EGameKey.Accelerate);
		bool left = input.GetGameKeyDown(EGameKey.Left);
		bool right = input.GetGameKeyDown(EGameKey.Right);
		mIsUpKeyDownTrigger = up && !mIsUpKeyDown;
		mIsUpKeyUpTrigger = !up && mIsUpKeyDown;
		mIsLeftKeyDownTrigger = left && !mIsLeftKeyDown;
		mIsRightKeyDownTrigger = right && !mIsRightKeyDown;
		mIsUpKeyDown = up;
		mIsDownKeyDown = input.GetGameKeyDown(EGameKey.Back);
		mIsLeftKeyDown = left;
		mIsRightKeyDown = right;
	}
}
