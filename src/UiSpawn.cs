/*
 * Runs two finite-time UI actions in parallel on the same target as one interval action, and nests
 * spawns to run any number of actions. Both children start, update and stop together, and the
 * shorter one is padded with a delay so that both last as long as the longer.
 */
using UnityEngine;
using System;

[Serializable]
public class UiSpawn : UiIntervalAction
{
	///	CCSpawn ::: Public Functions
	public static UiSpawn CreateWithTwoActions(UiFiniteTimeAction actionOne, UiFiniteTimeAction actionTwo)
	{
		var pRetSpawn = new UiSpawn();
		pRetSpawn.InitWithTwoActions(actionOne, actionTwo);
		return pRetSpawn;
	}

	public static UiSpawn Create(Array actionsArray)
	{
		return CreateWithArray(actionsArray);
	}

	public static UiSpawn Create(params UiFiniteTimeAction[] actions)
	{
		return CreateWithArray(actions);
	}

	/// <summary>
	/// Folds left into nested pairs, so [a, b, c] becomes Spawn(Spawn(a, b), c). A single action is
	/// paired with ExtraAction.Create(), and an empty array returns null. Entries that are not
	/// UiFiniteTimeAction become null and fail InitWithTwoActions.
	/// </summary>
	public static UiSpawn CreateWithArray(Array actionsArray)
	{
		UiSpawn pRet = null;

		UInt32 i = (uint)actionsArray.Length;
		do
		{
			if (0 == i)
				break;

			UiFiniteTimeAction pPrev = actionsArray.GetValue(0) as UiFiniteTimeAction;
			
			if (((int)i) - 1 > 0)
			{
				for (UInt32 j = 1; j < i; ++j)
				{
					pPrev = UiSpawn.CreateWithTwoActions( pPrev, actionsArray.GetValue(j) as UiFiniteTimeAction);
				}
			}
			else {
				pPrev = UiSpawn.CreateWithTwoActions( pPrev, ExtraAction.Create() );
			}
			pRet = (UiSpawn)pPrev;
		}
		while (false);	
		return pRet;
	}
	
	public virtual bool InitWithTwoActions(UiFiniteTimeAction actionOne,UiFiniteTimeAction actionTwo)
	{
		if(actionOne == null  || actionTwo == null )
		{
			UnityEngine.Debug.LogError("ActionOne Or ActionTwo is Null , Both of Them must be not null!!!");
			return false;
		}
		bool bRet = false;

		float d1 = actionOne.GetDuration();
		float d2 = actionTwo.GetDuration();
		
		if( InitWithDuration( Mathf.Max(d1,d2) ) )
		{
			mActionOne = actionOne;
			mActionTwo = actionTwo;

			// Example: d1 = 2 and d2 = 0.5 give a duration of 2, with actionTwo followed by a 1.5
			// delay. Equal durations keep both actions as given.
			if( d1 > d2 ) 
			{
				mActionTwo = UiSequence.CreateWithTwoActions( actionTwo, UiDelayTime.Create(d1 - d2) );
			} 
			else if( d1 < d2)
			{
				mActionOne = UiSequence.CreateWithTwoActions( actionOne, UiDelayTime.Create(d2 - d1) );
			}
			
			bRet = true;
		}		
		return bRet;
	}

	///	CCSpawn ::: Interval Function Defines
	public override void StartWithTarget(UiControl target)
	{
		base.StartWithTarget(target);
		mActionOne.StartWithTarget(target);
		mActionTwo.StartWithTarget(target);
	}

	public override void Stop()
	{
		mActionOne.Stop();
		mActionTwo.Stop();
		base.Stop();
	}

	public override void Update(float deltaTime)
	{
		if(mActionOne!=null)
			mActionOne.Update(deltaTime);
		if(mActionTwo!=null)
			mActionTwo.Update(deltaTime);
	}

	public override UiFiniteTimeAction Reverse()
	{
		// The reversed children are swapped in order, and each still runs in parallel.
		return CreateWithTwoActions(mActionTwo.Reverse() , mActionOne.Reverse());
	}

	///
	///	CCSpawn ::: Private Members
	///    
	protected UiFiniteTimeAction mActionOne;
	protected UiFiniteTimeAction mActionTwo;
}
