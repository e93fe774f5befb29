/*
 * Moves a control to an absolute end position using the move-by logic. The offset is worked out
 * when the action starts, from wherever the control is at that moment.
 */
using System;
using UnityEngine;

[Serializable]
public class UiMoveTo : UiMoveBy
{
	protected Vector2 mEndPos;

	public UiMoveTo() {
		mEndPos = Vector2.zero;
	}

	//------------------------------------------------------------
	//! Create
	//------------------------------------------------------------
	public static new UiMoveTo Create(float duration, Vector2 endPos)
	{
		UiMoveTo pMoveTo = new UiMoveTo();
		// Dispatches to the override below, so endPos lands in mEndPos and not in mDeltaPos.
		pMoveTo.InitWithDuration(duration, endPos);
		return pMoveTo;
	}

	public static new UiMoveTo Create(float duration, float endPosX, float endPosY)
	{
		UiMoveTo pMoveTo;
	 
		pMoveTo = Create(duration, new Vector2(endPosX , endPosY));
		return pMoveTo;
	}

	//------------------------------------------------------------
	//! InitWithDuration
	//------------------------------------------------------------
	public override bool InitWithDuration(float duration, Vector2 endPos)
	{
		// Calls the one-argument init, so mDeltaPos stays zero until StartWithTarget sets it.
		if(base.InitWithDuration(duration))
		{
			mEndPos = endPos;
			return true;
		}
		return false;
	}

	//------------------------------------------------------------
	//! StartWithTarget
	//------------------------------------------------------------
	public override void StartWithTarget(UiControl target)
	{
		base.StartWithTarget(target);
		
		// Recomputed on every start, so a reused action still ends at mEndPos. Example: end (200,
		// 100) from (50, 100) gives an offset of (150, 0).
		mDeltaPos = GlobalFunc.Vector2Sub(mEndPos, target.GetPos());
	}
}
