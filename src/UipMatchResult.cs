/*
 * Shows a match result page with either the win box or the lose box visible. ShowSuccess and
 * ShowFailed pick the box. OnShow and BeginHide each start a fade plus a scale popup, and when the
 * Hide animation reports back, AnimCallBack resets alpha to 1 and hides the page.
 */
using UnityEngine;

[System.Serializable]
public class UipMatchResult : UiPage
{
	public UiBox winBox;
	public UiBox loseBox;
	
	override protected void CreateChild()
	{
		AddControl( winBox );
		AddControl( loseBox );
	}
	
	virtual public void ShowSuccess()
	{
		winBox.Show();
		loseBox.Hide();
	}
	
	virtual public void ShowFailed()
	{
		winBox.Hide();
		loseBox.Show();
	}
	
	override public void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
	{
		if (animInfo.mAnimName == "Hide") 
		{ 
			SetAlpha(1.0f); 
			Hide(); 
		}
	}
	
	/// <summary>
	/// The hide popup passes OnShow's four numbers in reverse order, so the page scales back the
	/// way it came.
	/// </summary>
	virtual public void BeginHide()
	{
		UiPageAnimationManager.AnimInfo info = null;
		info = Singleton<UiPageAnimationManager>.Instance().AnimPageFadeOut(this, "Hide", UiPageAnimationManager.EaseType.linear);
		info.mDependsTime = false;
		info = Singleton<UiPageAnimationManager>.Instance().	AnimScalePopup(this, "Hide",
		                                                                     UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 30, 30, 80, 60, 0.2f, 0.2f);
		info.mDependsTime = false;
	}
	
	override protected void OnShow()
	{
		UiPageAnimationManager.AnimInfo info = null;
		info = Singleton<UiPageAnimationManager>.Instance().AnimPageFadeIn(this, "Show", UiPageAnimationManager.EaseType.linear);
		info.mDependsTime = false;
		info = Singleton<UiPageAnimationManager>.Instance().AnimScalePopup(this, "Show",	UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 80, 60, 30, 30, 0.2f, 0.2f);
		info.mDependsTime = false;
	}
	
	override protected void OnHide()
	{
	}
}
