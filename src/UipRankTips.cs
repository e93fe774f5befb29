/*
 * Modal ranking tip. On show it plays a fade-in with a scale popup, warns when no ranking info has
 * arrived, and fills the content label. The OK button starts a fade-out with a scale change, and
 * the dialog closes only when AnimCallBack receives the "Hide" animation.
 */
using UnityEngine;


[System.Serializable]
public class UipRankTips : UiDialogValteLin 
{

	public UiBox mBg;
	public UiLabel mTitle;
	public UiLabel mContent;
	public UiBoxButton mOKBtn;
    

	protected override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mTitle);
		AddControl(mContent);
        
        AddControl(mOKBtn);
        
       
	}

	protected override void Init()
	{
	}

    protected override void OnShow()
    {
        UiPageAnimationManager.AnimInfo animInfo = null;
        animInfo = UiPageAnimationManager.Instance().AnimPageFadeIn(this, "Show", UiPageAnimationManager.EaseType.linear);
        animInfo.mDependsTime = false;

        animInfo = UiPageAnimationManager.Instance().AnimScalePopup(this, "Show", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 80, 60, 30, 30, 0.2f, 0.2f);
        animInfo.mDependsTime = false;

        // The warning does not stop the page: the content label is filled whether or not ranking
        // info exists.
        if (!PlayerRankerManager.Instance().IsGotRankingInfo())
        {
            CallSysDialog warning = new CallSysDialog();
            warning.mTitle = GameMessageManager.Instance().GetString(GameMessage.MSG_TIP_TIP);
            warning.mText = GameMessageManager.Instance().GetString(GameMessage.MSG_RACE_NO_RANKER_INFO);
            warning.mOKText = GameMessageManager.Instance().GetString(GameMessage.MSG_OK);
            SystemCaller.Instance().CreateWarningDialog(warning);
        }


        // The content comes first, then a blank line, then the title.
        mContent.SetText(PlayerRankerManager.Instance().GetRankInfoContent() + "\n\n" + PlayerRankerManager.Instance().GetRankInfoTitle());
    }
	
	public   override void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
	{
	switch(animInfo.mAnimName){
			case "Hide":
				{
					CloseModal();
					
					// Alpha goes back to 1 after closing, so the fade-out does not leave the
					// dialog invisible the next time it is shown.
					SetAlpha(1);
				}
				
				break;
		}
	}

    protected override void OnHide()
    {
    }

	bool DoButtonAction(UiControl button)
	{
		if (button == mOKBtn)
		{
			BeginHide();
		}

		return false;
	}

	void BeginHide(){
			UiPageAnimationManager.AnimInfo animInfo = null;
        animInfo = UiPageAnimationManager.Instance().AnimPageFadeOut(this, "Hide", UiPageAnimationManager.EaseType.linear);
        animInfo.mDependsTime = false;

        // The four size values are OnShow's values with the pairs swapped, so hiding mirrors
        // showing.
        animInfo = UiPageAnimationManager.Instance().AnimScalePopup(this, "Hide", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 30, 30, 80, 60, 0.2f, 0.2f);
        animInfo.mDependsTime = false;
	}

    public   override void OnButtonClick(UiButton button, int type)
    {
        if (type == UiEventDef.BUTTON_EVENTFLAG_CLICK)
        {
            DoButtonAction(button);
        }
    }
}
