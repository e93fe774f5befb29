/*
 * A blocking dialog with a title, a context label and a spinning loading icon. OnShow fades and
 * pops the dialog in and sets the loading box rotating forever. BeginHide runs the matching fade
 * and scale out, and AnimCallBack hides the page and restores alpha when "Hide" ends. Tick copies
 * the context label's alpha into its text colour each frame.
 */
using UnityEngine;
using System;

[Serializable]
public class UipSystemBlock : UiDialogValteLin
{
    public UiBox mBg;
    public UiBox mLoading;
    public UiBox mLine;
    public UiBox mLine2;
    public UiLabel mTitle;
    public UiLabel mContext;
	
	protected override void CreateChild()
    {
        AddControl(mBg);
        AddControl(mLoading);
        AddControl(mLine);
        AddControl(mLine2);
        AddControl(mTitle);
        AddControl(mContext);
    }
	
    protected override void Tick(float deltaTime)
    {
        // Each tick copies the label's _Alpha into the alpha channel of _textColor, so text drawn
        // with that colour follows alpha changes.
        mContext._textColor.a = mContext._Alpha;		
    }

    protected override void OnShow()
    {
        UiPageAnimationManager.AnimInfo animInfo1 = null;
        animInfo1 = UiPageAnimationManager.Instance().AnimPageFadeIn(this, "Show", UiPageAnimationManager.EaseType.linear);
        animInfo1.mDependsTime = false;
        // The size pairs here are the reverse of the ones BeginHide uses.
        animInfo1 = UiPageAnimationManager.Instance().AnimScalePopup(this, "Show", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 80, 60, 30, 30, 0.2F, 0.2F);
        animInfo1.mDependsTime = false;

        // 360 degrees every 0.5 s, two full turns per second, repeated until the box's action is
        // replaced.
        mLoading.RunUiAction(UiRepeatForever.Create(UiRotateBy.Create(0.5f, 360f)));
    }
    public override void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
    {
        if (animInfo.mAnimName == "Hide")
        {
            Hide();
            // Alpha goes back to full after the fade-out so the page is not left transparent.
            SetAlpha(1.0f);
        }
    }
    public virtual void BeginHide()
    {
        UiPageAnimationManager.AnimInfo animInfo = null;

        animInfo = UiPageAnimationManager.Instance().AnimPageFadeOut(this, "Hide", UiPageAnimationManager.EaseType.linear);
        animInfo.mDependsTime = false;

        animInfo = UiPageAnimationManager.Instance().AnimScalePopup(this, "Hide", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 30, 30, 80, 60, 0.2F, 0.2F);
        animInfo.mDependsTime = false;
    }
}
