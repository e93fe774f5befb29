/*
 * Sets the tag and template id and leaves all behavior to TOTEffect. Because it is not repeatable,
 * entry is ignored while this player already has such a co-effect.
 */
using UnityEngine;

[System.Serializable]
/// <summary>
/// Trigrt On Trigger：回到赛道（小范围）
/// </summary>
public class TOTReset1 : TOTEffect
{
    public TOTReset1()
        : base()
    {
        mTag = "TReset1";

		mTriggerEffectTemplateID = EffectFactory.ZO_START_ID + 4;
    }
}
