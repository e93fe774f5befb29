/*
 * Runs two timed actions at the same time on the same Transform. The duration is the longer of the
 * two, and the shorter one is wrapped in a Sequence3D with a trailing DelayTime3D so both get the
 * same progress and end together. Arrays fold pairwise, and a single action is paired with
 * ExtraAction3D.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Spawn3D : IntervalAction3D
{

    protected FiniteTimeAction3D mActionOne = null;
    protected FiniteTimeAction3D mActionTwo = null;

    public Spawn3D() : base()
    {}

    // static
    public static Spawn3D CreateWithTwoActions(FiniteTimeAction3D actionOne, FiniteTimeAction3D actionTwo)
    {
        Spawn3D actionRet = new Spawn3D();
        actionRet.InitWithTwoActions(actionOne, actionTwo);

        return actionRet;
    }

    public static Spawn3D Create(System.Array actionsArray)
    {
       return CreateWithArray(actionsArray);
    }

    /// <summary>
    /// Same left fold as Sequence3D.CreateWithArray: [a,b,c] becomes Spawn(Spawn(a,b),c).
    /// </summary>
    public static Spawn3D CreateWithArray(System.Array actionsArray)
    {
        Spawn3D pRet = null;
        uint len = (uint)actionsArray.Length;

        if (len == 0)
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

        pRet = (Spawn3D)prev;

        return pRet;
    }

    // Spawn methods

    public virtual bool InitWithTwoActions(FiniteTimeAction3D actionOne, FiniteTimeAction3D actionTwo)
    {
        if (null == actionOne || null == actionTwo)
        {
            Debug.LogError("ActionOne Or ActionTwo is Null , Both of Them must be not null!!!");
            return false;
        }

        bool bRet = false;

        float d1 = actionOne.GetDuration();
        float d2 = actionTwo.GetDuration();

        if (this.InitWithDuration(Mathf.Max(d1, d2)))
        {
            mActionOne = actionOne;
            mActionTwo = actionTwo;

            // Example: d1=2 and d2=5 last 5, and the first becomes Seq(first, delay 3), so it
            // completes at progress 0.4.
            if (d1 > d2)
            {
                mActionTwo = Sequence3D.CreateWithTwoActions(actionTwo, DelayTime3D.Create(d1 - d2));
            }
            else if (d1 < d2)
            {
                mActionOne = Sequence3D.CreateWithTwoActions(actionOne, DelayTime3D.Create(d2 - d1));
            }

            bRet = true;
        }

        return bRet;
    }

    // Overrides

    public override void StartWithTarget(Transform target)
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
        if (mActionOne != null)
        {
            // Both children get the same progress unchanged, which works only because the padding
            // made their durations equal.
            mActionOne.Update(deltaTime);
        }

        if (mActionTwo != null)
        {
            mActionTwo.Update(deltaTime);
        }
    }

    public override FiniteTimeAction3D Reverse()
    {
        // Reverses the stored children, including any padding, and swaps their order.
        return Spawn3D.CreateWithTwoActions(mActionTwo.Reverse(), mActionOne.Reverse());
    }

}
