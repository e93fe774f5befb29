/*
 * Init and Draw have empty bodies, so this control draws nothing.
 */
using UnityEngine;

[System.Serializable]
public class UiWarningShoot : UiControl
{
    public UiWarningShoot()
    {
    }

    public override void Init()
    {
    }

    protected override void Draw(UiRenderState renderState)
    {
    }
}
