/*
 * Moves a control by a fixed offset while it hops in parabolic arcs. StartWithTarget records the
 * start position. Each Update computes the offset for the current progress and adds it to the
 * start. Before that, the start is shifted by however far other code moved the control since the
 * previous update, so moves running in parallel add up. Reverse jumps back by the negated offset
 * with the same height and jump count.
 */
using System;
using UnityEngine;

[Serializable]
public class UiJumpBy : UiIntervalAction
{
	/// <summary>
	/// Origin of the jump, shifted by outside moves during the action.
	/// </summary>
	protected Vector2 mStartPos;
	/// <summary>
	/// Position this action last set; comparing it with the current position reveals outside moves.
	/// </summary>
	protected Vector2 mPrevPos;
	protected Vector2 mDelta;
	protected float mHeight;
	protected uint mJumpsNum;

	public UiJumpBy() {
		mStartPos = Vector2.zero;
		mPrevPos = Vector2.zero;
		mDelta = Vector2.zero;

		// One hop when no count is given.
		mJumpsNum = 1;
	}
	
	//------------------------------------------------------------
	//! Create
	//------------------------------------------------------------
	public static UiJumpBy Create(float duration, Vector2 deltaPos, float height, uint jumps)
	{
		UiJumpBy pJumpBy;
		
		pJumpBy = new UiJumpBy();
		pJumpBy.InitWithDuration(duration, deltaPos, height, jumps);

		return pJumpBy;
	}

	//------------------------------------------------------------
	//! InitWithDuration
	//------------------------------------------------------------
	public virtual bool InitWithDuration(float duration, Vector2 deltaPos, float height, uint jumps)
	{
		if(base.InitWithDuration(duration))
		{
			mDelta = deltaPos;
			mHeight = height;
			mJumpsNum = jumps;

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

		mPrevPos = mStartPos = target.GetPos();
	}

	//------------------------------------------------------------
	//! Update
	//------------------------------------------------------------
	public override void Update(float deltaTime)
	{		
		float frac;
		float y;
		float x;
		Vector2 newPos;
		Vector2 diff;
		
		if(mTarget != null)
		{
			//Jump and Horizontal Move
			frac = deltaTime * mJumpsNum % 1.0f;
			y = mHeight * 4 * frac * (1 - frac);
			y += mDelta.y * deltaTime;
			x	= mDelta.x * deltaTime;
			
			//Return Move
			Vector2 now = mTarget.GetPos();
			// Any move made by other code since the last update is carried into the origin, so it
			// is kept rather than undone.
			diff = GlobalFunc.Vector2Sub(now, mPrevPos); 
			mStartPos = GlobalFunc.Vector2Add(diff, mStartPos);

			newPos = GlobalFunc.Vector2Add(mStartPos, new Vector2(x,y));
			mTarget.SetPos(newPos);
			
			// Stored so the next Update can measure outside moves.
			mPrevPos = newPos;
		}
	}

	//------------------------------------------------------------
	//! Reverse
	//------------------------------------------------------------
	public override UiFiniteTimeAction Reverse()
	{
		UiJumpBy pJumpBy;
		
		pJumpBy = Create(this.GetDuration(), 
					     new Vector2(-mDelta.x, -mDelta.y), 
					     mHeight, mJumpsNum);
						
		return pJumpBy;
	}
}
