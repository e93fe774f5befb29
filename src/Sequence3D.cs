/*
 * Runs two timed actions one after the other on the same Transform, over the sum of their
 * durations. Longer arrays fold pairwise into nested sequences, and a single action is paired with
 * ExtraAction3D. Update takes progress in [0,1]. mSplit is the first action's share of the total:
 * progress below it drives the first action rescaled, progress above it drives the second, and
 * crossing the split completes the earlier action before the next one starts.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class Sequence3D : IntervalAction3D
{
    protected List<FiniteTimeAction3D> mInnerActionList = null;
    protected float mSplit = 0.0f;
    /// <summary>
    /// Index of the child updated last, -1 before the first Update.
    /// </summary>
    protected int mLast = 0;

    public Sequence3D() : base()
    {
        mInnerActionList = new List<FiniteTimeAction3D>();
    }

    // static
    public static Sequence3D CreateWithTwoActions(FiniteTimeAction3D actionOne, FiniteTimeAction3D actionTwo)
    {
        Sequence3D actionRet = new Sequence3D();
        actionRet.InitWithTwoActions(actionOne, actionTwo);

        return actionRet;
    }

    public static Sequence3D Create(System.Array actionsArray)
    {
        return CreateWithArray(actionsArray);
    }

    /// <summary>
    /// Folds left: [a,b,c] becomes Seq(Seq(a,b),c). An empty array gives null.
    /// </summary>
    public static Sequence3D CreateWithArray(System.Array actionsArray)
    {
        Sequence3D pRet = null;
        uint len = (uint)actionsArray.Length;

        if (0 == len)
        {
            return null;
        }

        FiniteTimeAction3D prev = actionsArray.GetValue(0) as FiniteTimeAction3D;

        if (len > 1)
        {
            for (uint i = 1; i < len; ++i)
            {
                prev = CreateWithTwoActions(prev, actionsArray.GetValue(i) as FiniteTimeAction3D);
            }
        }
        else
        {
            prev = CreateWithTwoActions(prev, ExtraAction3D.Create());
        }

        pRet = (Sequence3D)prev;

        return pRet;
    }

    // Sequence methods

    public virtual bool InitWithTwoActions(FiniteTimeAction3D actionOne, FiniteTimeAction3D actionTwo)
    {
        if (null == actionOne || null == actionTwo)
        {
            Debug.LogError("ActionOne Or ActionTwo is Null , Both of Them must be not null!!!");
            return false;
        }

        mInnerActionList.Clear();

        // The total is the sum of both durations, so 1s then 3s lasts 4s.
        float duration = actionOne.GetDuration() + actionTwo.GetDuration();
        InitWithDuration(duration);

        if (mInnerActionList.Count >= 2)
        {
            mInnerActionList[0] = actionOne;
            mInnerActionList[1] = actionTwo;
        }
        else
        {
            mInnerActionList.Add(actionOne);
            mInnerActionList.Add(actionTwo);
        }

        return true;
    }

    // Overrides

    public override void StartWithTarget(Transform target)
    {
        base.StartWithTarget(target);

        // Example: 1s then 3s gives a split of 0.25.
        mSplit = mInnerActionList[0].GetDuration() / this.GetDuration();
        mLast = -1;
    }

    public override void Stop()
    {
        if (mLast != -1)
        {
            mInnerActionList[mLast].Stop();
        }

        base.Stop();
    }

    // Sequence methods
    public override void Update(float deltaTime)
    {
        int found = 0;
        float new_dt = 0;

        // With split 0.25, progress 0.625 selects the second action at (0.625-0.25)/0.75 = 0.5.
        if (deltaTime >= mSplit)
        {
            found = 1;

            // A split of 1 means the second action takes no time, and this avoids dividing by
            // zero.
            if (mSplit == 1)
            {
                new_dt = 1;
            }
            else
            {
                new_dt = (deltaTime - mSplit) / (1 - mSplit);
            }
        }
        else
        {
            found = 0;

            if (mSplit != 0)
            {
                new_dt = deltaTime / mSplit;
            }
            else
            {
                new_dt = 1; ;
            }
        }

        if (found == 1)
        {
            // If progress jumped past the split before the first action ran, it is started,
            // completed and stopped in one step so its end state still applies.
            if (mLast == -1)
            {
                // action[0] was skipped, execute it.
                mInnerActionList[0].StartWithTarget(mTarget);
                mInnerActionList[0].Update(1.0f);
                mInnerActionList[0].Stop();
            }
            else if (mLast == 0)
            {
                // switching to action 1. stop action 0.
                mInnerActionList[0].Update(1.0f);
                mInnerActionList[0].Stop();
            }
        }
        else if (found == 0 && mLast == 1)
        {
            // When progress goes back from the second action to the first, the second is reset to
            // its start and stopped.
            mInnerActionList[1].Update(0.0f);
            mInnerActionList[1].Stop();
        }

        // Last action found and it is done.
        if (found == mLast && mInnerActionList[found].IsDone())
        {
            return;
        }

        if (found != mLast)
        {
            mInnerActionList[found].StartWithTarget(mTarget);
        }

        mInnerActionList[found].Update(new_dt);
        mLast = found;
    }

    public override FiniteTimeAction3D Reverse()
    {
        // Reverses each child and swaps their order.
        return Sequence3D.CreateWithTwoActions(mInnerActionList[1].Reverse(), mInnerActionList[0].Reverse());
    }
}
