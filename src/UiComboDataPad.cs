/*
 * Shows a combo indicator made of a name box, a value number and a unit box, driven through
 * IComboNotify. NotifyComboType picks the textures for a new combo type and calls PlayAction.
 * PlayAction snaps the three children to local zero and eases them back to the positions captured
 * in CreateChild. A drift combo also shakes the whole pad. Tick counts down a hide timer, which
 * triggers PlayOutAction's fade and Hide, and a shake timer, which triggers StopTrembAction.
 * CreateChild must run before PlayAction, because the slide-in targets and the pad's rest position
 * are read there.
 */
using UnityEngine;
using System;
using System.IO;

[Serializable]
public class UiComboDataPad : UiControl, IComboNotify
{
    public UiBox mComboName;
    public UiNumber mComboValue;
    public UiBox mComboUnit;
    public float mCVScaleInTime = 0.3f;
    public float mCVScaleOutTime = 0.3f;
    public float mHideAfterTime = 3.0f;
    public float mDeltaFadeTime = 0.1f;
    public float mDeltaStopTrembTime = 0.05f; 
    public float mTrembAMP = 5.0f;
    public float mTrembDur = 0.1f;
    
    /// <summary>
    /// Slots used by NotifyComboType: 0 crash name, 1 drift name, 2 surpass name, 3 drift unit, 4
    /// unit for every non-drift type.
    /// </summary>
    public Texture2D[] mComboTex;
    
    /// <summary>
    /// Layout positions of the children and the pad, recorded once in CreateChild; PlayAction moves
    /// back to them and StopTrembAction restores the pad to mMyOrgPos.
    /// </summary>
    protected Vector2 mCNOrgPos;
    protected Vector2 mCVOrgPos;
    protected Vector2 mCUOrgPos;
    protected Vector2 mMyOrgPos;
    /// <summary>
    /// ECT_None means nothing is on show; Tick starts the fade-out only while a type is set, and
    /// any notified type counts as a change from it.
    /// </summary>
    protected EComboType mCurType = EComboType.ECT_None;
    protected float mHideTimeLeft = 0;
    protected float mStopTrembLeft = 0;
    /// <summary>
    /// True while no shake is running, so Tick calls StopTrembAction only once per shake.
    /// </summary>
    protected bool mTrembStopped = true;
    
    public UiComboDataPad()
        : base()
    {

    }

    /// <summary>
    /// Builds new child controls from the other pad's children, so the copy does not share them.
    /// </summary>
    public UiComboDataPad(UiComboDataPad other)
        : base(other)
    {
        mComboName = new UiBox(other.mComboName);
        mComboValue = new UiNumber(other.mComboValue);
        mComboUnit = new UiBox(other.mComboUnit);
    }

    public override void CreateChild()
    {
        AddChild(mComboName);
        AddChild(mComboValue);
        AddChild(mComboUnit);

        // Read after AddChild so the captured positions are the children's resting layout.
        mCNOrgPos = mComboName.GetPos();
        mCVOrgPos = mComboValue.GetPos();
        mCUOrgPos = mComboUnit.GetPos();
        mMyOrgPos = GetPos();

        mStopTrembLeft = mDeltaStopTrembTime;
    }
    
    public virtual void PlayAction()
    {
        Show();
        mHideTimeLeft = mHideAfterTime;
        
        SetAlpha(1.0f);
        SetPivotScale(1.0f, 1.0f);
        // Also cancels every action on the pad itself, including a fade-out that is still running,
        // and returns the pad to its rest position.
        StopTrembAction();
        
        mComboName.SetPos(Vector2.zero);
        mComboValue.SetPos(Vector2.zero);
        mComboUnit.SetPos(Vector2.zero);
        mComboName.StopAllActions();
        mComboValue.StopAllActions();
        mComboUnit.StopAllActions();
        
        // The name starts at once; value and unit wait mDeltaFadeTime, so the three slide in
        // staggered, each over mCVScaleOutTime.
        UiSpawn cnAct = UiSpawn.Create(UiMoveTo.Create(mCVScaleOutTime, mCNOrgPos), UiFadeIn.Create(mCVScaleOutTime, 0.2f));
        UiSequence cvAct = UiSequence.Create(UiDelayTime.Create(mDeltaFadeTime), UiSpawn.Create(UiMoveTo.Create(mCVScaleOutTime, mCVOrgPos), UiFadeIn.Create(mCVScaleOutTime, 0.2f)));
        UiSequence cuAct = UiSequence.Create(UiDelayTime.Create(mDeltaFadeTime), UiSpawn.Create(UiMoveTo.Create(mCVScaleOutTime, mCUOrgPos), UiFadeIn.Create(mCVScaleOutTime, 0.2f)));

        mComboName.RunUiAction(UiEaseExpOut.Create(cnAct));
        mComboValue.RunUiAction(UiEaseExpOut.Create(cvAct));
        mComboUnit.RunUiAction(UiEaseExpOut.Create(cuAct));
        
        // With mTrembDur 0.1 and mTrembAMP 5, the horizontal leg moves left 5 in 0.025s, right 10
        // in 0.05s and back to rest in 0.025s; the vertical leg does the same, giving a 0.2s cycle
        // repeated until StopTrembAction.
        if (mCurType == EComboType.ECT_CraftDrift)
        {
            UiSequence seq1 = UiSequence.Create(
                UiMoveBy.Create(mTrembDur / 4, new Vector2(-mTrembAMP, 0)), 
                UiMoveBy.Create(mTrembDur / 2, new Vector2(mTrembAMP * 2, 0)), 
                UiMoveTo.Create(mTrembDur / 4, mMyOrgPos));
            UiSequence seq2 = UiSequence.Create(
                UiMoveBy.Create(mTrembDur / 4, new Vector2(0, -mTrembAMP)), 
                UiMoveBy.Create(mTrembDur / 2, new Vector2(0, mTrembAMP * 2)), 
                UiMoveTo.Create(mTrembDur / 4, mMyOrgPos));
            
            RunUiAction(UiRepeatForever.Create(UiSequence.Create(seq1, seq2)));
            mTrembStopped = false;
        }
    }
    
    public virtual void PlayOutAction()
    {
        // Clearing the type first keeps Tick from restarting the fade-out on every later frame.
        mCurType = EComboType.ECT_None;
        UiEaseExpOut eee = UiEaseExpOut.Create(UiFadeOut.Create(mCVScaleOutTime));
        // The callback runs after the fade, so Hide happens only once the pad is fully
        // transparent.
        UiCallFunc cf = UiCallFunc.Create(this);
        cf.mCallFunc = EndOutAction;
        RunUiAction(UiSequence.Create(eee, cf));
    }
    
    public virtual void EndOutAction()
    {
        Hide();
    }
    
    public virtual void StopTrembAction()
    {
        StopAllActions();
        SetPos(mMyOrgPos);
        mTrembStopped = true;
    }

    public override void Tick(float deltaTime)
    {
        // Both timers keep falling while idle; they are only compared against zero and are
        // reloaded by notifications.
        mHideTimeLeft -= deltaTime;
        mStopTrembLeft -= deltaTime;
        
        if (mHideTimeLeft <= 0 && mCurType != EComboType.ECT_None)
        {
            PlayOutAction();
        }
        if (!mTrembStopped && mStopTrembLeft <= 0)
        {
            StopTrembAction();
        }
    }

    /// <summary>
    /// Each notification extends the hide timer and the shake timer, so a drift combo shakes only
    /// while notifications arrive at least every mDeltaStopTrembTime seconds.
    /// </summary>
    // The texture of a combo slot; none when the page was given fewer textures.
    private Texture2D ComboTex(int index)
    {
        return mComboTex != null && index < mComboTex.Length ? mComboTex[index] : null;
    }

    public virtual void NotifyComboType(EComboType comboType, float param)
    {
        // A repeat of the current type skips the textures and the slide-in, and only refreshes the
        // value and the timers below.
        if (mCurType != comboType)
        {
            // While a drift combo is on show, other types are dropped entirely, with no value or
            // timer update, until the pad fades out and the type returns to ECT_None.
            if (mCurType == EComboType.ECT_CraftDrift)
            {
                return;
            }
            
            if (comboType == EComboType.ECT_CraftDrift)
            {
                mComboName.SetTexture(ComboTex(1));
                mComboUnit.SetTexture(ComboTex(3));
            }
            else
            {
                // Crash and surpass share the unit texture; any other non-drift type keeps
                // whatever name texture was set last.
                mComboUnit.SetTexture(ComboTex(4));
                if (comboType == EComboType.ECT_CraftCrash)
                {
                    mComboName.SetTexture(ComboTex(0));
                }
                else if (comboType == EComboType.ECT_CraftSurpass)
                {
                    mComboName.SetTexture(ComboTex(2));
                }
            }
            
            mCurType = comboType;
            PlayAction();
        }
        
        mHideTimeLeft = mHideAfterTime;
        // The value is truncated toward zero, e.g. 12.9 shows as 12.
        mComboValue.SetCurValue((int) param);
        mStopTrembLeft = mDeltaStopTrembTime;
    }
}
