using System;

/// <summary>
/// Tutorial talk: a guide says one sentence; a tap while the text types shows all of it, the next
/// tap closes the talk and moves the tutorial on to the step it was set up with.
/// </summary>
[Serializable]
public class UipTutorial : UiDialogValteLin
{
	public UiBox mBg;
	public UiBox mTalkBg;
	public UiBox mGuide;
	public UiTypingLabel mText;
	public UiButton mInvisibleBtn;

	private int mNextStep;

	protected override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mGuide);
		AddControl(mTalkBg);
		AddControl(mText);
		AddControl(mInvisibleBtn);
	}

	public virtual void SetupPage(string text, int nextStep)
	{
		mNextStep = nextStep;
		mText.SetTotalStr(text);
		mText.Play();
		ShowModal();
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type != 0 || button != mInvisibleBtn)
			return;
		if (mText.IsPlaying())
		{
			mText.Stop();
			return;
		}
		Hide();
		TutorialMaskManager.Instance().GoOnTutorial(mNextStep);
	}
}
