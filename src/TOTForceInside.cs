/*
 * Supplies the force parameter for TOTEffectInside co-effects and returns the same vector. Each
 * player's binding effect then points against the summed push of the triggers they are in.
 */
using UnityEngine;

[System.Serializable]
/// <summary>
/// Triggrt On Trigger：加外力1
/// </summary>
public class TOTForceInside : TOTEffectInside
{
    public TOTForceInside()
        : base()
    { 
    }
    protected override UnityEngine.Vector3 OnCreateCoEffect(CoEffectDesc eDesc, UnityEngine.GameObject obj)
    {
        if (obj == null || eDesc == null)
            return Vector3.zero;
        // The magnitude defaults to 50 unless TagObjectParam provides a first float. No duration
        // is set here.
        float paramF0 = 50f;
        TagObjectParam param = obj.GetComponentInChildren<TagObjectParam>();
        if (param)
        {
            if (param.mParamFloat.Count >= 1)
                paramF0 = param.mParamFloat[0];
        }
        Vector3 vec = obj.transform.forward * paramF0;
        eDesc.mRTParamVector.Add("RTTI_EEParamVector30", vec);
        // The returned vector is stored per trigger index and summed to orient the binding effect.
        return vec;
    }
}
