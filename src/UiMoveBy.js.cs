/*
 * Moves a control linearly by mDeltaPos as the progress goes from 0 to 1. Each Update measures how
 * far other code moved the control since this action last set it and shifts the start by that
 * amount, so moves running together add up. Reverse returns a move by the negated offset with the
 * same duration.
 */
using System;
using UnityEngine;

[Serializable]
public class UiMoveBy : UiIntervalAction
{
	protected Vector2 mDeltaPos;
	protected Vector2 mPrevPos;	//deplaced control position
	protected Vector2 mStartPos;

	public UiMoveBy() {
		mDeltaPos = Vector2.zero;
		mPrevPos = Vector2.zero;
		mStartPos = Vector2.zero;
	}

	//------------------------------------------------------------
	//! Create
	//------------------------------------------------------------
	public static UiMoveBy Create(float duration, Vector2 deltaPos)
	{
		UiMoveBy pMoveBy;	
		pMoveBy = new UiMoveBy();
		pMoveBy.InitWithDuration(duration, deltaPos);
		return pMoveBy;
	}

	public static UiMoveBy Create(float duration, float delPosX, float delPosY)
	{
		UiMoveBy pMoveBy;	
		pMoveBy = Create(duration, new Vector2(delPosX, delPosY));
		return pMoveBy;
	}

	//------------------------------------------------------------
	//! InitWithDuration
	//------------------------------------------------------------
	public virtual bool InitWithDuration(float duration, Vector2 deltaPos)
	{
		if(base.InitWithDuration(duration))
		{
			mDeltaPos = deltaPos;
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

		// Both positions start equal, so the first Update sees no outside move.
		mPrevPos = mStartPos = target.GetPos();
	}

	//------------------------------------------------------------
	//! Reverse
	//------------------------------------------------------------
	public override UiFiniteTimeAction Reverse()
	{
		UiMoveBy pMoveBy = Create(mDuration, new Vector2(- mDeltaPos.x, - mDeltaPos.y));
		
		return pMoveBy;
	}

	//------------------------------------------------------------
	//! Update 
	//------------------------------------------------------------
	public override void Update(float deltaTime)
	{
		if(mTarget != null)
		{
			//Return to deplaced control pos
			Vector2 now = mTarget.GetPos();
			Vector2 diff = GlobalFunc.Vector2Sub(now, mPrevPos);
			
			// Carrying the outside move into the start keeps it rather than snapping the control
			// back.
			mStartPos = GlobalFunc.Vector2Add(mStartPos, diff);
			
			// Example: start (10, 0), offset (100, 20) and progress 0.5 give (60, 10).
			Vector2 newPos = GlobalFunc.Vector2Add(mStartPos, GlobalFunc.Vector2Multi(mDeltaPos, deltaTime));
			mTarget.SetPos(newPos);
			
			// Stored so the next Update can tell this action's own move apart from outside moves.
			mPrevPos = newPos;
		}
	}
}
