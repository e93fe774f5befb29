/*
 * Configures TOTForceInside with its tag, template id and a binding effect resource, so players
 * inside see the binding effect.
 */
using UnityEngine;

[System.Serializable]
/// <summary>
/// Triggrt On Trigger：加外力内部1
/// </summary>
public class TOTForceInside1 : TOTForceInside
{
    public TOTForceInside1()
        : base()
    {
        mTag = "TForceInside1";

        mTriggerEffectTemplateID = EffectFactory.ZO_START_ID + 17;
        mBindingEffectRes = "Effect/Zone/WindFlush/WindFlush";
    }
}
