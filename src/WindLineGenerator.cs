/*
 * Shows a speed-driven wind-line effect for a craft. BeginShow loads the effect prefab, hands the
 * craft to its SpeedBillboard component and records the craft's shown speed. Update keeps reading
 * that speed while a craft is set, and EndShow destroys the effect and clears both references.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class WindLineGenerator
{
    private readonly float SHOW_SPEED;
    private readonly string EFFECT_PATH;
    private GameObject mWindLineObject;
    private CraftBase mCraft;
    private float mLastSpeed;
    public WindLineGenerator()
    {
        SHOW_SPEED = (float)200;
        EFFECT_PATH = "Effect/Craft/Wind/Wind";
    }
    /// <summary>
    /// The craft must not be null, because GetCurShowSpeed is called even when loading fails.
    /// </summary>
    public virtual void BeginShow( CraftBase craft )
    {
        mCraft = craft;
        mWindLineObject = ObjectLoader.LoadGameObject( EFFECT_PATH );
        // A failed load or a missing SpeedBillboard is skipped, leaving mWindLineObject possibly
        // null.
        if ( (bool)mWindLineObject )
        {
            var component = mWindLineObject.GetComponent<SpeedBillboard>();
            if ( (bool)component )
            {
                component.Initialize( mCraft );
            }
        }
        mLastSpeed = mCraft.GetCurShowSpeed();
    }
    public virtual void EndShow()
    {
        if ( (bool)mWindLineObject )
        {
            UnityEngine.Object.Destroy( mWindLineObject );
        }
        mWindLineObject = null;
        mCraft = null;
    }
    public virtual void Update()
    {
        // After EndShow, or before BeginShow, Update does nothing.
        if ( mCraft == null ) return;
        float curShowSpeed = mCraft.GetCurShowSpeed();
        mLastSpeed = curShowSpeed;
    }
}
