using UnityEngine;

[System.Serializable]
/// <summary>
/// Triggrt On Trigger：加外力2
/// </summary>
public class TOTForce2 : TOTForce
{
    public TOTForce2()
        : base()
    {
        mTag = "TForce2";

		// The same force behaviour as TOTForce with a different effect template.
		mTriggerEffectTemplateID = EffectFactory.ZO_START_ID + 18;
    }
}
