/*
 * Jumps to an absolute position. It reuses the jump-by motion and, once the start position is
 * known, turns the stored destination into an offset.
 */
using System;
using UnityEngine;

[Serializable]
public class UiJumpTo : UiJumpBy
{
	//------------------------------------------------------------
	//! Create
	//------------------------------------------------------------
	public static new UiJumpTo Create(float duration, Vector2 deltaPos, float height, uint jumps)
	{
		UiJumpTo pJumpTo;
		
		pJumpTo = new UiJumpTo();
		pJumpTo.InitWithDuration(duration, deltaPos, height, jumps);

		return pJumpTo;
	}


	//------------------------------------------------------------
	//! StartWithTarget
	//------------------------------------------------------------
	public override void StartWithTarget(UiControl target)
	{
		base.StartWithTarget(target);
		
		// Runs after the base has recorded mStartPos. Example: destination (100, 50) from a start
		// of (40, 20) gives an offset of (60, 30).
		mDelta = new Vector2(mDelta.x - mStartPos.x, mDelta.y - mStartPos.y);
	}
}
