/*
 * Draws a number box with a circle box that turns around the screen centre. The angle grows by
 * mAnglePerFrame on every Tick regardless of deltaTime, so the speed follows the frame rate. Reset
 * returns the angle to zero.
 */
using UnityEngine;
using System;

[Serializable]
public class UiCountDown : UiControl
{
    public UiBox mNumber;
    public UiBox mCycle;

    public float mAnglePerFrame = 0.0f;
    private float mAngleCount = 0;

    private Vector2 pivotPoint;

    public UiCountDown()
        : base()
    {

    }

    public override void Init()
    {
        // The pivot is taken once at Init, so a later change of screen size is not followed.
        pivotPoint = new Vector2(Screen.width / 2, Screen.height / 2);
    }

    public override void Tick(float deltaTime)
    {
        mAngleCount += mAnglePerFrame;
    }

    public virtual void Reset()
    {
        mAngleCount = 0;
    }

    protected override void Draw(UiRenderState renderState)
    {
        if (Event.current.type != EventType.Repaint)
        {
            return;
        }

        mNumber.Render(renderState);
        
        GUIUtility.RotateAroundPivot(mAngleCount, pivotPoint);
        
        mCycle.Render(renderState);

        // Undoes the rotation so that GUI drawn after this control is not turned.
        GUIUtility.RotateAroundPivot(-mAngleCount, pivotPoint);
    }

}
