/*
 * A modal banner that fades and scales in, then reveals its font boxes one at a time every
 * mTimeInterval seconds (2 by default). After the last box it fades and scales out. OnShow resets
 * the counters, and Tick reveals the next box on each interval. Once every box is shown, BeginHide
 * sets mBeginHide and starts the hide animations. When the "Hide" animation ends, AnimCallBack
 * restores alpha and closes the modal. IsAchievementResult picks one of two texture pairs for the
 * first two boxes.
 */
using UnityEngine;
using System;

[Serializable]
public class UipMissionFinished : UiDialog
{
    public UiBox[] mFontBox;
    public float mTimeInterval;
    public Texture2D[] mVarTexture;

    /// <summary>
    /// Seconds since the last reveal; reset to 0 on each reveal and on each show.
    /// </summary>
    protected float mTimeTick;

    /// <summary>
    /// Index of the next font box to reveal; equal to the box count once all are visible.
    /// </summary>
    protected int mFontIndex;

    /// <summary>
    /// Set once hiding starts so Tick stops revealing boxes and does not call BeginHide again.
    /// </summary>
    protected bool mBeginHide;

    public UipMissionFinished()
        : base()
    {
        mTimeInterval = 2.0f;
    }

    protected override void CreateChild()
    {
        AddControl(mFontBox);
    }

    public override void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
    {
        if (animInfo.mAnimName == "Hide")
        {
            SetAlpha(1.0f);
            CloseModal();
        }
    }


    public virtual void BeginHide()
    {
        mBeginHide = true;
        UiPageAnimationManager.AnimInfo animInfo = null;

        animInfo = UiPageAnimationManager.Instance().AnimPageFadeOut(this, "Hide", UiPageAnimationManager.EaseType.linear);
        animInfo.mDependsTime = false;

        // Same ease types and durations as the show popup in OnShow, with the two size pairs
        // swapped.
        animInfo = UiPageAnimationManager.Instance().AnimScalePopup(this, "Hide", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 30, 30, 80, 60, 0.2f, 0.2f);
        animInfo.mDependsTime = false;
    }

    protected override void OnShow()
    {
        // Each show reveals and hides again; a banner shown a second time would otherwise stay up.
        mBeginHide = false;
        mFontIndex = 0;
        mTimeTick = 0;
        UiPageAnimationManager.AnimInfo animInfo1 = null;

        animInfo1 = UiPageAnimationManager.Instance().AnimPageFadeIn(this, "Show", UiPageAnimationManager.EaseType.linear);
        animInfo1.mDependsTime = false;

        animInfo1 = UiPageAnimationManager.Instance().AnimScalePopup(this, "Show", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 80, 60, 30, 30, 0.2f, 0.2f);
        animInfo1.mDependsTime = false;
    }

    public virtual void IsAchievementResult(bool isAchvResult)
    {
        // Needs at least four textures and two boxes; otherwise the textures are left as they are.
        // True uses textures 0 and 1, false uses 2 and 3.
        if (mVarTexture.Length >= 4 && mFontBox.Length >= 2)
        {
            if (isAchvResult)
            {
                mFontBox[0].SetTexture(mVarTexture[0]);
                mFontBox[1].SetTexture(mVarTexture[1]);
            }
            else
            {
                mFontBox[0].SetTexture(mVarTexture[2]);
                mFontBox[1].SetTexture(mVarTexture[3]);
            }
        }
    }

    protected override void Tick(float deltaTime)
    {
        base.Tick(deltaTime);

        if(mFontBox == null)
            return ;

        // Once hiding has started, the reveal timer no longer advances.
        if (mBeginHide)
            return;

        // With two boxes and the default interval, box 0 appears at about 2 s, box 1 at about 4 s,
        // and hiding starts at about 6 s, since the timer starts at 0.
        if (mTimeTick >= mTimeInterval)
        {

            if (mFontIndex >= mFontBox.Length)
            {
                BeginHide();
            }
            else
            {
                mFontBox[mFontIndex].SetVisible(true);
                mTimeTick = 0;

                mFontIndex++;
            }
        }

        mTimeTick += deltaTime;
    }

}
