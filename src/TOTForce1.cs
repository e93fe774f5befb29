using UnityEngine;

[System.Serializable]
/// <summary>
/// Triggrt On Trigger：加外力1
/// </summary>
public class TOTForce1 : TOTForce
{
    public TOTForce1()
        : base()
    {
        mTag = "TForce1";

		mTriggerEffectTemplateID = EffectFactory.ZO_START_ID + 12;
    }
}
