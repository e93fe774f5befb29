/*
 * A loading screen. StartShow sizes and textures the progress bar from the loading background data
 * for a type, falls back to a default fill texture, or hides the bar. It then resets progress and
 * the dot counter and shows the page. SetLoadBarValue feeds progress in the 0 to 100 range while
 * the bar is visible. Tick steps a dot counter every half second. OnShow picks a tips string from
 * the current game mode. HideFade fades the page out, and AnimCallBack hides it and restores alpha
 * when that fade ends.
 */
using UnityEngine;
using System;

[Serializable]
public class UipLoadingScene : UiPage
{
    #region texture
    public UiBox mLoadingBG;
    public UiLabel mLoadingLbl;
    public UiProcessBar mLoadBar;
    public UiBox mBox;
    public UiBox mCarImage;
    public UiBox mLoadingText;
    public UiLabel mLoadingTips;
    #endregion

    /// <summary>
    /// Upper bound of the dot counter, which runs 0 to 3 and then wraps back to 0.
    /// </summary>
    private readonly int MAX_DOT_COUNT = 3;
    /// <summary>
    /// Seconds between steps of the dot counter.
    /// </summary>
    private readonly float DOT_INV = 0.5f;

    public Texture2D mDefaultDot;
    public Texture2D mDefaultFill;
    public UiOffset mDefaultFillPos;

    int mCurCount;
    float mEscapedTime;


    float mRotate;

    public UipLoadingScene()
        : base()
    {
        // Starting at the maximum means the first step wraps the counter to 0.
        mCurCount = MAX_DOT_COUNT;
    }

    protected override void CreateChild()
    {
        AddControl(mLoadingBG);
        AddControl(mLoadingLbl);
        AddControl(mLoadBar);
        AddControl(mBox);
        AddControl(mCarImage);
        AddControl(mLoadingTips);
        AddControl(mLoadingText);
    }

    protected override void Init()
    {
        // Bar range is 0 to 100, the scale SetLoadBarValue values are read against.
        mLoadBar.SetMinValue(0);
        mLoadBar.SetMaxValue(100);

        mRotate = 0;
    }

    protected override void OnShow()
    {
        mLoadingTips.SetText(HelpTipsManager.Instance().GetLoadingTips(CareerManager.Instance().ChangeGCModeToMatchType((int)GameCtrlManager.Instance().GetCurMode())));
    }

    protected override void Tick(float deltaTime)
    {
        // Time accumulates until it reaches 0.5 s, then resets to 0 with any leftover dropped; the
        // counter goes 3, 0, 1, 2, 3, 0 and so on.
        mEscapedTime += deltaTime;
		
        if (mEscapedTime >= DOT_INV)
        {
			mEscapedTime = 0;
			++mCurCount;
			if(mCurCount > MAX_DOT_COUNT)
			{
				mCurCount = 0;
			}
		}
    }

    protected override void DrawPage(UiRenderState renderState)
    {
        base.DrawPage(renderState);

        if (Event.current.type != EventType.Repaint)
        {
        }
    }

    public virtual void SetLoadBarValue(int val)
    {
        // Progress updates are ignored while the bar is hidden, as happens when StartShow found no
        // fill texture.
        if (mLoadBar.IsVisible())
        {
            mLoadBar.SetCurValue((uint)val);
        }
    }

    public virtual void StartShow(int type)
    {
        UiBox fill = null;

        // Per-type data takes priority; the default fill is used only when there is no data at
        // all. Data present with no bar texture hides the bar rather than falling back.
        LoadingBgData barData = LoadingBgManager.Instance().GetData(type);

        if (barData != null)
        {
            Texture2D fillTex = barData.GetBarTexture();

            if (!fillTex)
            {
                mLoadBar.Hide();
            }
            else
            {
                Vector2 pos = barData.GetBarPos();

                mLoadBar.SetPos(pos.x, pos.y);
                // Bar and fill box both take the texture's pixel size, so the fill exactly covers
                // the bar.
                mLoadBar.SetWidth(fillTex.width);
                mLoadBar.SetHeight(fillTex.height);

                fill = mLoadBar.GetFillBox();

                fill.SetWidth(fillTex.width);
                fill.SetHeight(fillTex.height);

                fill.SetTexture(fillTex);

                mLoadBar.Show();
            }
        }
        else if (mDefaultFill)
        {
            mLoadBar.SetPos(mDefaultFillPos.x, mDefaultFillPos.y);
            mLoadBar.SetWidth(mDefaultFill.width);
            mLoadBar.SetHeight(mDefaultFill.height);

            fill = mLoadBar.GetFillBox();

            fill.SetWidth(mDefaultFill.width);
            fill.SetHeight(mDefaultFill.height);

            fill.SetTexture(mDefaultFill);

            mLoadBar.Show();
        }
        else
        {
            mLoadBar.Hide();
        }

        // Every StartShow begins with an empty bar and restarts the dot cycle from its wrap point.
        mLoadBar.SetCurValue(0);
		mCurCount = MAX_DOT_COUNT;
		mEscapedTime = 0;
        Show();
    }

    public virtual void HideFade()
    {
        // The "HideFade" name is what AnimCallBack matches to hide the page when the fade
        // finishes.
        UiPageAnimationManager.Instance().AnimPageFadeOut(this, "HideFade", UiPageAnimationManager.EaseType.easeOutQuad);
    }

    public override void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
    {
        if (animInfo.mAnimName == "HideFade")
        {
            this.Hide();
            // Alpha is put back to full after hiding so the next StartShow does not appear
            // transparent.
            SetAlpha(1.0f);
        }

    }
}
