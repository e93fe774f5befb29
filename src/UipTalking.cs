/*
 * A modal story dialog. Setup shows a level's opening text, and RemindFinishLevel shows its ending
 * text and sets the skip box bouncing. Both load the character image, name and text into a paused
 * typing label, then show modally with a fade and popup. When the "Show" fade ends, clicks are
 * enabled and typing starts. A click while typing stops it. Otherwise, for a nonzero level with
 * career data, it hides the dialog and, after opening text, hides the story page and sets up the
 * sub-career page. OnHide clears the story and disables clicks.
 */
using UnityEngine;

[System.Serializable]
public class UipTalking : UiDialogValteLin
{
    public UiBox mBg;
    public UiBox mTalkBg;
    public UiBox mCharactor;
    public UiBox mSkipBox;
    public UiLabel mCharName;
    public UiTypingLabel mText;
    public UiButton mInvisibleBtn;

    /// <summary>
    /// Jump timing for the skip box: mJumpCount jumps of mJumpHeight over mJumpTime seconds, then a
    /// pause of mJumpDelay.
    /// </summary>
    public float mJumpTime = 0.4f;
    public float mJumpDelay = 0.8f;
    public float mJumpHeight = 20;

    public int mJumpCount = 2;

    /// <summary>
    /// False until the "Show" callback, so clicks during the fade-in are ignored.
    /// </summary>
    bool mCanClick = false;
    StroyData mStroyData;
    /// <summary>
    /// True when ending text is shown; a click then only hides the dialog without moving to the
    /// career page.
    /// </summary>
    bool mFinish = false;

    protected override void CreateChild()
    {
        AddControl(mBg);
        AddControl(mTalkBg);
        AddControl(mCharactor);
        AddControl(mSkipBox);
        AddControl(mCharName);
        AddControl(mText);
        AddControl(mInvisibleBtn);

        // The background is filled with the UI manager's black texture.
        mBg.SetTexture(UiManager.Instance().GetBlackTexture());
    }

    protected override void OnHide()
    {
        // Clearing the story and the click flag means a hidden dialog ignores clicks until the
        // next "Show" callback.
        mStroyData = null;
        mCanClick = false;
    }

    public virtual void Setup(int levelId)
    {
        StroyData data = StroyDataManager.Instance().GetStroyDate(levelId);

        // An unknown level leaves the dialog as it was, without showing it.
        if (data == null)
        {
            return;
        }

        mFinish = false;
        mStroyData = data;
        mCharactor.SetTexture(ObjectLoader.LoadTexture2D(data.mCharactorPath));

        mCharName.SetText(data.mCharName);
        mText.SetTotalStr(data.mStroyText);
        // Paused so typing starts only when AnimCallBack receives "Show".
        mText.Pause(); 
        ShowModal();
        UiPageAnimationManager.Instance().AnimPageFadeIn(this, "Show", UiPageAnimationManager.EaseType.linear);
        UiPageAnimationManager.Instance().AnimPagePopupOut(this, string.Empty);
    }

    public virtual void RemindFinishLevel(int levelId)
    {
        StroyData data = StroyDataManager.Instance().GetStroyDate(levelId);

        if (data == null)
        {
            return;
        }

        mFinish = true;
        mStroyData = data;
        mCharactor.SetTexture(ObjectLoader.LoadTexture2D(data.mCharactorPath));

        mCharName.SetText(data.mCharName);
        mText.SetTotalStr(data.mEndText);
        mText.Pause();


        ShowModal();
        UiPageAnimationManager.Instance().AnimPageFadeIn(this, "Show", UiPageAnimationManager.EaseType.linear);
        UiPageAnimationManager.Instance().AnimPagePopupOut(this, string.Empty);

        // With defaults: two jumps of height 20 in 0.4 s, then 0.8 s of rest, a 1.2 s cycle eased
        // by sine-in and repeated forever.
        UiSequence jumpAction = UiSequence.Create(UiJumpBy.Create(mJumpTime, new Vector2(0, 0), mJumpHeight, (uint)mJumpCount), UiDelayTime.Create(mJumpDelay));

        mSkipBox.RunUiAction(UiRepeatForever.Create(UiEaseSineIn.Create(jumpAction)));
    }

    public override void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
    {
        if (animInfo.mAnimName == "Show")
        {
            mCanClick = true;
            mText.Play();
            SetAlpha(1.0f);
        }
    }

    public override void OnButtonClick(UiButton button, int type)
    {
        if (type == 0)
        {
            DoButtonAction(button);
        }
    }    
 
    void DoButtonAction(UiButton button)
    {
        if (button == mInvisibleBtn && mCanClick)
        {        
            // The first click after typing starts stops the typing; a later click moves on.
            if (mText.IsPlaying())
            {
                mText.Stop();
            }
            else if (mStroyData.mLevelId != 0)
            {
                CareerData careerData = CareerManager.Instance().GetCareer(mStroyData.mLevelId);
                // With no career data for the level, the dialog stays open.
                if (careerData != null)
                {
                    Hide();
                    if (!mFinish)
                    {
                        // For the opening story, the story page is hidden before moving on to the
                        // sub-career page.
                        UipStroy stroyPage = (UipStroy)UiManager.Instance().GetUiPage(typeof(UipStroy));

                        if (stroyPage)
                            stroyPage.Hide();
                        UipSubCareer subCareer = (UipSubCareer)UiManager.Instance().GetNextPage(typeof(UipStroy), "UipSubCareer");

                        // The sub-career page is set up with the career data for this story's
                        // level.
                        subCareer.SetupPage(careerData);
                    }
                }
            }
        }
    }

}
