/*
 * Runs actions one after another. UiSequence holds two inner actions; longer chains are built by
 * nesting, pairing each new action with the sequence built so far. Its progress is split at
 * mSplit, the first action's share of the total duration. Update maps the progress to the active
 * action and its local progress, finishing the first action before starting the second. Stop stops
 * whichever inner action ran last. ExtraAction does nothing on Update or Step and lets a single
 * action still form a sequence.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ExtraAction : UiIntervalAction {
	//------------------------------------------------------------
	//! Create
	//------------------------------------------------------------
	public static ExtraAction Create() {
		ExtraAction pAction;
		pAction = new ExtraAction();
		return pAction;
	}

	//------------------------------------------------------------
	//! Update
	//------------------------------------------------------------
	public override void Update(float deltaTime) {}
	//------------------------------------------------------------
	//! step
	//------------------------------------------------------------
	public override void Step(float deltaTime) {}
	//------------------------------------------------------------
	//! Recerse
	//------------------------------------------------------------
	public override UiFiniteTimeAction Reverse() { return Create(); }
}

[Serializable]
public class UiSequence : UiIntervalAction
{
	/// <summary>
	/// The two inner actions, first then second.
	/// </summary>
	protected List<UiFiniteTimeAction> mInnerActionList;
	/// <summary>
	/// Progress at which the first action ends and the second begins.
	/// </summary>
	protected float mSplit;
	/// <summary>
	/// Index of the inner action updated last, or −1 before any has run.
	/// </summary>
	protected int mLast;
	
	public UiSequence() {
		mInnerActionList = new List<UiFiniteTimeAction>();
	}
	
	//------------------------------------------------------------
	//! Create
	//------------------------------------------------------------
	public static UiSequence CreateWithTwoActions(UiFiniteTimeAction actionOne, UiFiniteTimeAction actionTwo)
	{
		UiSequence pSeq = new UiSequence();
		pSeq.InitWithTwoActions(actionOne, actionTwo);

		return pSeq;
	}

	// Sequence: create N Action
	//------------------------------------------------------------
	//! CreateWithArray
	//------------------------------------------------------------
	// :NOTE: Ref. Cocos2d-X Let User create by himself
	public static UiSequence Create(System.Array actionsArray) {
		// Entries that are not UiFiniteTimeAction become null through the as casts and fail the
		// null check in InitWithTwoActions.
		return CreateWithArray(actionsArray);
	}

	public static UiSequence Create(params UiFiniteTimeAction[] actions) {
		return CreateWithArray(actions);
	}
	
	public static UiSequence CreateWithArray(System.Array actionsArray) {
		UiSequence pSeq = null;

		var unOldCount = actionsArray.Length;
		// An empty array yields null rather than a sequence.
		if (unOldCount == 0) return pSeq;

		UiFiniteTimeAction selOldAction = actionsArray.GetValue(0) as UiFiniteTimeAction;
		if (unOldCount > 1) {
			// The nesting is left-heavy: [A, B, C] becomes Seq(Seq(A, B), C).
			for (uint unCount = 1; unCount < unOldCount; ++unCount)
				selOldAction = CreateWithTwoActions(selOldAction, actionsArray.GetValue(unCount) as UiFiniteTimeAction);
		}
		else
			selOldAction = CreateWithTwoActions(selOldAction, ExtraAction.Create());
		pSeq = selOldAction as UiSequence;
		return pSeq;
	}
	//------------------------------------------------------------
	//! InitWithTwoActions
	//------------------------------------------------------------
	public virtual bool InitWithTwoActions(UiFiniteTimeAction actionOne, UiFiniteTimeAction actionTwo)
	{
		// On null input an error is logged and false is returned, leaving the list and duration
		// untouched.
		if(actionOne == null || actionTwo == null)
		{
			Debug.LogError("ActionOne Or ActionTwo is Null , Both of Them must be not null!!!");
			return false;
		}
		
		mInnerActionList.Clear();
		// Total duration is the sum of the two, for example 1 s + 2 s = 3 s.
		float d = actionOne.GetDuration() + actionTwo.GetDuration();
		InitWithDuration(d);

		if (mInnerActionList.Count >= 2) {
			mInnerActionList[0] = actionOne;
			mInnerActionList[1] = actionTwo;
		} else {
			mInnerActionList.Add(actionOne);
			mInnerActionList.Add(actionTwo);
		}
		
		return true;
	}
	
	//------------------------------------------------------------
	//! StartWithTarget
	//------------------------------------------------------------
	public override void StartWithTarget(UiControl target)
	{
		base.StartWithTarget(target);
		
		// Example: inner durations of 1 s and 2 s give a split of 1/3.
		mSplit = mInnerActionList[0].GetDuration() / GetDuration();
		// −1 tells Update that the first action has not started and tells Stop there is nothing to
		// stop.
		mLast = -1;
	}
	
	//------------------------------------------------------------
	//! Stop
	//------------------------------------------------------------
	public override void Stop()
	{
		// Only the inner action that last ran is stopped.
		if( mLast != -1)
			mInnerActionList[mLast].Stop();
			
		base.Stop();
	}

	//------------------------------------------------------------
	//! Update
	//------------------------------------------------------------
	public override void Update(float deltaTime)
	{
		int found = 0;
		float new_t = 0.0f;
		
		// Example with mSplit 0.25: progress 0.5 selects the second action at (0.5 − 0.25)/0.75 ≈
		// 0.333, and progress 0.1 selects the first at 0.4. The mSplit 1 and mSplit 0 branches
		// avoid dividing by zero.
		if( deltaTime >= mSplit ) {
			found = 1;
			if ( mSplit == 1 )
				new_t = 1;
			else
				new_t = (deltaTime - mSplit) / ( 1 - mSplit );
		} else {
			found = 0;
			if( mSplit != 0 )
				new_t = deltaTime / mSplit;
			else
				new_t = 1;
		}
		
		if (found == 1) {
			if ( mLast == -1 ) {
				// action[0] was skipped, execute it.
				mInnerActionList[0].StartWithTarget(mTarget);
				mInnerActionList[0].Update(1.0f);
				mInnerActionList[0].Stop();
			}
			else if( mLast == 0 ){
				// switching to second action. Stop first one
				mInnerActionList[0].Update(1.0f);
				mInnerActionList[0].Stop();
			}
		} else if (found == 0 && mLast == 1 ) {
			// Reverse mode ?
			mInnerActionList[1].Update(0.0f);
			mInnerActionList[1].Stop();
		}
		// Last action found and it is done
		if( found == mLast && mInnerActionList[found].IsDone() ) {
			return;
		}
		if( found != mLast ) {
			// An inner action is started only when the active action changes, so its start state
			// holds across updates within the same half.
			mInnerActionList[found].StartWithTarget(mTarget);
		}
		mInnerActionList[found].Update(new_t);
		// Recorded so the next Update can detect a switch and Stop knows which action to stop.
		mLast = found;
	}
	//------------------------------------------------------------
	//! Reverse
	//------------------------------------------------------------
	public override UiFiniteTimeAction Reverse()
	{
		UiSequence pSeq;
		
		// Each child is reversed and the order is swapped, so the second action's reverse runs
		// first.
		pSeq = CreateWithTwoActions(mInnerActionList[1].Reverse(),
									mInnerActionList[0].Reverse());
		return pSeq;
	}
}
