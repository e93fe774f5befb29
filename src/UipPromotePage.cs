/*
 * Displays a scrollable promotional text dialog with an OK button and a close button.
 * SetContent(string) puts the given text into the scroll list. When the text is empty, it falls
 * back to a text asset loaded from Resources, and in both cases the scroll container then
 * recalculates its content rect. OK notifies GamePusherManager and then starts the hide animation,
 * while close only starts it. The actual Hide and the alpha reset happen in AnimCallBack once
 * "Hide" finishes.
 */
using System;

[Serializable]
public class UipPromotePage : UiDialogValteLin
{
    public UiBox mBg;
    public UiBox mTitle;
    public UiLabel mText;
    public UiBox mGirl;
    public UiButton mClose;
    public UiBoxButton mOKBtn;
    public UiScrollList mScrollContainer;
    public UiLabel mContent;

    /// <summary>
    /// Resources path, relative to a Resources folder and without a file extension, of the text
    /// used when SetContent gets an empty string.
    /// </summary>
    private readonly string DEFULT_CONTENT_PATH = "config/PromoteInfo/DefultPromoteInfo";

    protected override void CreateChild()
    {
        AddControl(mBg);
        AddControl(mTitle);
        AddControl(mGirl);
        AddControl(mText);
        AddControl(mClose);
        AddControl(mOKBtn);
        AddControl(mScrollContainer);
        // mContent is placed inside the scroll container rather than directly on the dialog.
        mScrollContainer.AddControl(mContent);
    }

    public virtual void SetContent(string str)
    {
        // str must not be null, because reading Length on null throws before the fallback is
        // reached; an empty string such as "" loads the default asset instead.
        if(str.Length != 0)
        {
            mContent.SetText(str);
            mScrollContainer.AutoCaclContainRect();
        }
        else
            SetContent();
    }

    public virtual void SetContent()
    {
        try
        {
            // If the asset cannot be loaded, Load returns null and the as-cast gives null, so
            // content.text throws; the catch logs the message and the content label keeps its
            // previous text.
            UnityEngine.TextAsset content = UnityEngine.Resources.Load(DEFULT_CONTENT_PATH, typeof(UnityEngine.TextAsset)) as UnityEngine.TextAsset;
            mContent.SetText(content.text);
            mScrollContainer.AutoCaclContainRect();
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError(e.Message);
        }
    }

    protected override void OnShow()
    {
        Singleton<UiPageAnimationManager>.Instance().AnimPageFadeIn(this, "Show", UiPageAnimationManager.EaseType.linear);
        // The show popup passes the sizes 80, 60 and then 30, 30, the reverse of the order
        // BeginHide uses, and neither AnimInfo here gets mDependsTime cleared.
        Singleton<UiPageAnimationManager>.Instance().AnimScalePopup(
            this,
            "Show",
            UiPageAnimationManager.EaseType.easeInQuad,
            UiPageAnimationManager.EaseType.easeOutQuad,
            80,
            60,
            30,
            30,
            0.2f,
            0.2f);
    }

    public override void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
    {
        if (animInfo.mAnimName == "Hide")
        {
            Hide();
            SetAlpha(1.0f);
        }
    }

    public override void OnButtonClick(UiButton button, int type)
    {
        if (type != (int)UiButton.CLICK_TYPE.CLICK)
            return;
        // Clicks on other registered controls fall through without any action.
        if (mOKBtn == button)
        {
            // The push manager is notified with a null argument before the dialog starts to hide.
            GamePusherManager.Instance().OnPushOKClick(null);
            BeginHide();
        }
        else if (mClose == button)
        {
            BeginHide();
        }
    }
    void BeginHide()
    {
        UiPageAnimationManager.AnimInfo animInfo = null;
        animInfo = Singleton<UiPageAnimationManager>.Instance().AnimPageFadeOut(this, "Hide", UiPageAnimationManager.EaseType.linear);
        animInfo.mDependsTime = false;
        animInfo = Singleton<UiPageAnimationManager>.Instance().AnimScalePopup(
            this, 
            "Hide", 
            UiPageAnimationManager.EaseType.easeInQuad, 
            UiPageAnimationManager.EaseType.easeOutQuad, 
            30, 
            30, 
            80, 
            60, 
            0.2f, 
            0.2f);
        animInfo.mDependsTime = false;
    }
}
