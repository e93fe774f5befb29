using UnityEngine;

[System.Serializable]
/// <summary>
/// Triggrt On Trigger：加外力1
/// </summary>
public class TOTForce1 : TOTForce
{
    /// <summary>
    /// Has no tag of its own; it keeps whatever the base class assigns.
    /// </summary>
    public TOTForce1()
        : base()
    {
		mTriggerEffectTemplateID = EffectFactory.ZO_START_ID + 12;
    }
}
