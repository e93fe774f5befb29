/*
 * Modal dialog with a title, a text and either an OK button or OK and Cancel buttons. SetupDialog
 * stores a CallSysDialog and shows the page modally. OnShow lays the buttons out for the chosen
 * type and animates the page in; a click runs the matching callback and starts an animated hide,
 * and AnimCallBack finishes it.
 */
using UnityEngine;
using System;

[System.Serializable]
public partial class UipSystemDialog : UiDialogValteLin
{
	public UiBox mBg;
	public UiLabel mTitle;
	public UiBox mLine;
	public UiBox mLine2;
	public UiLabel mText;
	public UiBoxButton mOKButton;
	public UiBoxButton mCancelButton;

	public SystemDialogType mDialogType = SystemDialogType.OKCANCEL;
	public OKCANCEL_STYLE mOKCancelStyle;
	public OK_STYLE mOKStyle;
	
	/// <summary>
	/// Set by SetupDialog, and cleared on hide or whenever a callback returns true.
	/// </summary>
	private CallSysDialog mCallDialogParam;
	
	protected override void CreateChild()
	{
		AddControl(mBg);

		AddControl(mLine);
		AddControl(mLine2);
		AddControl(mTitle);
		AddControl(mText);

		AddControl(mOKButton);
		AddControl(mCancelButton);
	}

	public virtual void SetupDialog(CallSysDialog call, int showType)
	{
		// A null request leaves the dialog as it is and does not show it.
		if (call == null) 
			return;

		// showType is cast as it is; a value that is neither OKCANCEL nor OK makes OnShow hide the
		// page at once.
		mDialogType = (SystemDialogType)showType;

		mTitle.SetText(call.mTitle);
		mText.SetText(call.mText);
		mCallDialogParam = call;
		
		this.ShowModal(); 
	}
	
	protected override void OnHide()
	{
		mCallDialogParam = null;
	}

	[System.Serializable]
	public class OKCANCEL_STYLE
	{
		public UiOffset mOKPos;
		public UiOffset mCancelPos;
	}

	[System.Serializable]
	public class OK_STYLE
	{
		public UiOffset mOKPos;
	}
	
	override protected void OnShow()
	{
		if (mDialogType == SystemDialogType.OKCANCEL) 
			SetupOKCancelStyle();
		else if (mDialogType == SystemDialogType.OK) 
			SetupOKStyle();
		else
		{
			// There is no layout for any other type, so the page hides without playing the show
			// animation.
			Hide(); return;
		}
		
		UiPageAnimationManager.AnimInfo info = null;
		info = Singleton<UiPageAnimationManager>.Instance().AnimPageFadeIn(this, "Show", UiPageAnimationManager.EaseType.linear);
		info.mDependsTime = false;
		info = Singleton<UiPageAnimationManager>.Instance().AnimScalePopup(this, "Show",	UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 80, 60, 30, 30, 0.2f, 0.2f);
		info.mDependsTime = false;
	}
	
	override public void OnButtonClick(UiButton button, int type)
	{
		if (type == 0)
			DoButtonAction(button);
	}
	
	/// <summary>
	/// Clicks on other controls do nothing; the method returns true for every control.
	/// </summary>
	private bool DoButtonAction(UiControl button)
	{
		if (button == mCancelButton)
		{
			DoCancelButton();
			BeginHide();	
		}
		else if (button == mOKButton)
		{
			DoOKButton();
			BeginHide();
		}
		
		return true;
	}
	
	private void DoOKButton()
	{
		if (mCallDialogParam != null && mCallDialogParam.mOKCallBack != null)
		{
			// A true return drops the request, so a second click during the hide animation finds
			// nothing to call; a false return keeps it for another try.
			if( mCallDialogParam.mOKCallBack(mCallDialogParam.mObject))
				mCallDialogParam = null;
		}
	}
	
	private void DoCancelButton()
	{
		if (mCallDialogParam != null && mCallDialogParam.mCancelCallBack != null)
		{
			if(mCallDialogParam.mCancelCallBack(mCallDialogParam.mObject))
				mCallDialogParam = null;
		}
	}
	
	private void SetupOKCancelStyle()
	{
		mOKButton.Show();
		mCancelButton.Show();
		
		mOKButton.SetPos(mOKCancelStyle.mOKPos.x, mOKCancelStyle.mOKPos.y);
		mCancelButton.SetPos(mOKCancelStyle.mCancelPos.x, mOKCancelStyle.mCancelPos.y);
	}

	private void SetupOKStyle()
	{
		mOKButton.Show();
		mCancelButton.Hide();
		
		mOKButton.SetPos(mOKStyle.mOKPos.x, mOKStyle.mOKPos.y);
	}
	
	override public void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
	{
		if (animInfo.mAnimName == "Hide") 
		{ 
			Hide(); 
			SetAlpha(1.0f); 
		}
	}

	void BeginHide()
	{
		UiPageAnimationManager.AnimInfo info = null;
		info = Singleton<UiPageAnimationManager>.Instance().AnimPageFadeOut(this, "Hide", UiPageAnimationManager.EaseType.linear);
		info.mDependsTime = false;
		info = Singleton<UiPageAnimationManager>.Instance().	AnimScalePopup(this, "Hide",
		UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 30, 30, 80, 60, 0.2f, 0.2f);
		info.mDependsTime = false;
	}
}
