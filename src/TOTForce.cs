/*
 * Adds a push parameter to the co-effect TOTEffect creates. The push points along the trigger's
 * forward axis and lasts a set time, both read from an optional TagObjectParam with defaults.
 */
using UnityEngine;

[System.Serializable]
/// <summary>
/// Triggrt On Trigger：加外力1
/// </summary>
public class TOTForce : TOTEffect
{
    public TOTForce()
        : base()
    {
    }
    protected override void OnCreateCoEffect(CoEffectDesc eDesc, GameObject obj)
    {
        if (obj == null || eDesc == null)
            return;
        // Defaults apply when TagObjectParam is missing or has too few floats: a magnitude of 50
        // and a duration of 0.5.
        float paramF0 = 50f;
        float paramF1 = 0.5f;
        TagObjectParam param = obj.GetComponentInChildren<TagObjectParam>();
        if (param)
        {
            if (param.mParamFloat.Count >= 1)
                paramF0 = param.mParamFloat[0];
            if (param.mParamFloat.Count >= 2)
                paramF1 = param.mParamFloat[1];
        }
        // The vector is the trigger's world forward times the magnitude. Forward (1,0,0) with the
        // default gives (50,0,0).
        eDesc.mRTParamVector.Add("RTTI_EEParamVector30", obj.transform.forward * paramF0);
        eDesc.mRTParamFloat.Add("RunTimeDuration", paramF1);
    }
}
