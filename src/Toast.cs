/*
 * Draws short text toasts and four small tip dialogs. UitSysTips gets its text through SetupTips
 * and sizes itself around the measured text. It then picks a resting spot on a 1200 by 720 layout,
 * and Tick walks it through three phases: a 0.2 second slide-and-fade in, a rest of mShowTime
 * seconds, and a 0.2 second slide-and-fade out that ends in Hide. The tip dialogs share one
 * pattern: OnShow starts a fade-in and scale popup through UiPageAnimationManager. The OK button
 * hides the page, resumes a visible UipGamePause page and then runs mOkCallBack, and AnimCallBack
 * finishes a hide animation by hiding and restoring full alpha.
 */
using UnityEngine;
using System;

[System.Serializable]
public class UitSysTips : UiTips
{
	[System.Serializable]
	public enum AnimType
	{
		ToastShow = 0,
		ToastStay,
		ToastHide,
	}

	/// <summary>
	/// The only child control; its X and Y offsets also serve as padding on each side when
	/// CalculatePos sizes the toast panel.
	/// </summary>
	public UiLabel mLabel;
	public int mMaxWidth = 0;

	public EToastType mShowType;
	/// <summary>
	/// Seconds the toast rests at its target, counted from the end of the fade-in, so a toast is on
	/// screen for about mShowTime plus 0.4 seconds in all.
	/// </summary>
	public float mShowTime = 3.0f;
	
	/// <summary>
	/// Seconds spent in the current phase; every phase change sets it back to 0.
	/// </summary>
	private float mTimePass = 0;
	private bool mPlayAnim = false;
	/// <summary>
	/// Current phase kept as an AnimType value cast to int; Tick dispatches on it.
	/// </summary>
	private int mPlayType = (int)AnimType.ToastShow;
	
	/// <summary>
	/// Resting spot from CalculatePos; SetupAnim swaps it with mStartPos when the hide phase
	/// begins, so the hide runs the show path backwards.
	/// </summary>
	private Vector2 mTargetPos;
	private Vector2 mStartPos;
	

	protected override void CreateChild()
	{
		AddControl(mLabel);
	}

	/// <summary>
	/// Order matters here: the label gets its width before the text goes in, CalculatePos then
	/// reads the text size to size the panel and pick both positions, and SetupAnim needs those
	/// positions to put the toast at its start spot with zero alpha before Show.
	/// </summary>
	public virtual void SetupTips(string str, EToastType posType, float showTime)
	{
		mShowType = posType;
		mShowTime = showTime;
		
		mLabel.SetWidth(mMaxWidth);
		mLabel.SetHeight(256);

		mLabel.SetSpText(str);
		
		CalculatePos();
		
		mPlayAnim = true;
		mPlayType = (int)AnimType.ToastShow; 
		SetupAnim();
		
		this.Show();
	}

	protected override void OnHide()
	{
		
		// Frees the label's text texture on each hide; the next SetupTips sets the text again
		// before showing.
		mLabel.DeleteTexutre();
	}

	protected override void Tick(float deltaTime)
	{
		// A zero step is replaced by the fixed step, so the toast still plays out and hides when
		// the caller passes no elapsed time.
		if (deltaTime == 0) deltaTime = Time.fixedDeltaTime;
		
		// Time is added before dispatch, so the first Tick of a phase already moves it forward by
		// one step.
		mTimePass += deltaTime;
		
		switch (mPlayType)
		{
		case (int)AnimType.ToastShow:  DoShowToast(deltaTime); break;
		case (int)AnimType.ToastHide:  DoHideToast(deltaTime); break;
		case (int)AnimType.ToastStay:  DoStayToast(deltaTime); break;
		}
	}
		
	/// <summary>
	/// Uses the positions SetupAnim swapped, sliding from the resting spot back to the offset spot
	/// while alpha falls from 1 to 0 over 0.2 seconds; Vector2.Lerp and Mathf.Lerp clamp percent to
	/// 1, so a late frame lands exactly on the end values.
	/// </summary>
	private void DoHideToast(float deltaTime)
	{	
		float percent = mTimePass / 0.2f;
		Vector2 pos = Vector2.Lerp(mStartPos, mTargetPos, percent);
		this.SetPos(pos);

		float alpha = Mathf.Lerp(1.0f, 0, percent);
		SetAlpha(alpha);
		mLabel.SetAlpha(alpha);

		if (mTimePass >= 0.2f)
		{
			this.Hide();
			// mPlayType is left at ToastHide; SetupTips sets it back to ToastShow on the next
			// call.
			mTimePass = 0;
		}
	}
	
	private void DoStayToast(float deltaTime)
	{
		// mTimePass was reset when the fade-in ended, so this measures only the time spent
		// resting.
		if (mTimePass >= mShowTime)
		{
			mPlayType = (int)AnimType.ToastHide;
			// SetupAnim swaps the two positions and resets mTimePass before DoHideToast first
			// runs.
			SetupAnim();
			mTimePass = 0;
		}
	}
	
	private void DoShowToast(float deltaTime)
	{		
		// percent is the fraction of the 0.2 second fade-in; for example, mTimePass 0.05 gives
		// 0.25, which puts the toast a quarter of the way along its 10 unit move at alpha 0.25.
		float percent = mTimePass / 0.2f;
		Vector2 pos = Vector2.Lerp(mStartPos, mTargetPos, percent);
		this.SetPos(pos);
		
		
		float alpha = Mathf.Lerp(0, 1.0f, percent);
		SetAlpha(alpha);
		mLabel.SetAlpha(alpha);

		if (mTimePass >= 0.2f)
		{
			// The stay phase needs no SetupAnim, because the toast already sits at mTargetPos.
			mPlayType = (int)AnimType.ToastStay;
			mTimePass = 0;
		}
	}

	/// <summary>
	/// Only ToastShow and ToastHide set up a move; any other phase returns without touching
	/// positions. The locals keep the old values so the ToastHide case can swap them.
	/// </summary>
	private void SetupAnim()
	{
		Vector2 start = mStartPos;
		Vector2 target = mTargetPos;
		mTimePass = 0;
		
		switch (mPlayType)
		{
		case (int)AnimType.ToastShow:
			mStartPos = start; mTargetPos = target;
			// Panel and label start invisible, so the first DoShowToast frame fades up from 0.
			this.SetAlpha(0); mLabel.SetAlpha(0);
			break;
		case (int)AnimType.ToastHide:
			mStartPos = target; mTargetPos = start;
			break;
		default:
			return;
		}

		// Jumps straight to the phase's start spot, so nothing is drawn at an old position before
		// the first Tick.
		SetPos(mStartPos);
	}
	
	/// <summary>
	/// Sizes the panel as the text size plus twice the label offset, then picks the resting spot by
	/// mShowType. For example, text of 400 by 40 with a label offset of (10, 10) gives a 420 by 60
	/// panel; Top places it at (400, 20), Mid at (400, 340) and Bot at (400, 640).
	/// </summary>
	void CalculatePos()
	{
		Vector2 txtSize;

		txtSize.x = mLabel.GetTextWidth();
		txtSize.y = mLabel.GetTextHeight();

		this.SetWidth((int)(txtSize.x + mLabel.GetX() * 2));
		this.SetHeight((int)(txtSize.y + mLabel.GetY() * 2));

		// The label is shrunk to the measured text only after the panel size has been taken from
		// that text.
		mLabel.SetWidth(txtSize.x);
		mLabel.SetHeight(txtSize.y);

		// An mShowType outside these three cases leaves mTargetPos at its previous value.
		switch (mShowType)
		{
		case EToastType.Top:
			mTargetPos.x = (1200 - txtSize.x) / 2;
			mTargetPos.y = 20;
			break;

		case EToastType.Mid:
			mTargetPos.x = (1200 - txtSize.x) / 2;
			mTargetPos.y = (720 - txtSize.y) / 2;
			break;
		case EToastType.Bot:
			mTargetPos.x = (1200 - txtSize.x) / 2;
			mTargetPos.y = 720 - 20 - (txtSize.y + mLabel.GetY() * 2);
			break;
		}

		// The start spot is 10 units larger in y, so the show phase moves the toast 10 units onto
		// its resting spot.
		mStartPos = mTargetPos;
		mStartPos.y = mStartPos.y + 10;
	}
}
#region speedTips
/// <summary>
/// Tip dialog with a bobbing arrow; the three tip dialogs below follow the same show, button and
/// hide flow and differ only in their child boxes and in the arrow's motion, which UipEliminateTips
/// lacks.
/// </summary>
[System.Serializable]
public class UipAgainstSpeedTips : UiDialogValteLin
{

	public UiBox mBg;
	public UiBox mBgDi;
	public UiBox mContent;
	public UiBox mTitle;
	public UiBox mArrow;
	public UiBox mText;
	public UiBoxButton mOKBtn;
	
	protected override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mBgDi);
		AddControl(mContent);
		AddControl(mTitle);
		AddControl(mArrow);
		AddControl(mText);
		AddControl(mOKBtn);
	}
	
	protected override void OnShow()
	{
		// Both animations start from OnShow, so each Show replays them; BeginHide passes the same
		// four numbers in reverse order to run the popup backwards.
		Singleton<UiPageAnimationManager>.Instance().AnimPageFadeInWithOutDependsTime(this, "Show", UiPageAnimationManager.EaseType.linear);
		Singleton<UiPageAnimationManager>.Instance().AnimScalePopupWithOutDependTime(this, "Show",	UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 80, 60, 30, 30, 0.2f, 0.2f);	
		// The arrow moves by (30, -30) over 0.3 seconds and then by the reverse; UiRepeatForever
		// loops that out-and-back pair so the arrow keeps bobbing.
		UiMoveBy moveUp = UiMoveBy.Create (0.3f, new Vector2(30, -30));
		UiFiniteTimeAction moveDown = moveUp.Reverse ();
		UiAction repeat  = UiRepeatForever.Create(UiSequence.CreateWithTwoActions (moveUp,moveDown));
		mArrow.RunUiAction (repeat);
	}
	
	
	/// <summary>
	/// Optional; it runs after the page hides and after any visible pause page has had
	/// ResumeAndHide called.
	/// </summary>
	public System.Action mOkCallBack;
	override public void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
	{
		// Ends a hide animation: the page is hidden first, then alpha goes back to 1 so the next
		// show does not start from the faded value.
		if (animInfo.mAnimName == "Hide") 
		{ 
			Hide(); 
			SetAlpha(1.0f); 
		}
	}
	
	override public void OnButtonClick(UiButton button, int type)
	{
		// Only a type 0 click on the OK button acts, and it hides the page at once rather than
		// through the BeginHide animation.
		if (type == 0 && mOKBtn == button)
		{
			Hide ();	
			var uipGamePause = (UipGamePause)Singleton<UiManager>.Instance().GetUiPage(typeof(UipGamePause));
			if(uipGamePause && uipGamePause.IsVisible() ) uipGamePause.ResumeAndHide();
			if( mOkCallBack!=null ) mOkCallBack();	
		}
	}
	
	void BeginHide()
	{
		UiPageAnimationManager.AnimInfo info = null;
		info = Singleton<UiPageAnimationManager>.Instance().AnimPageFadeOut(this, "Hide", UiPageAnimationManager.EaseType.linear);
		// Both infos have mDependsTime cleared, matching the WithOutDependsTime variants that
		// OnShow uses.
		info.mDependsTime = false;
		info = Singleton<UiPageAnimationManager>.Instance().	AnimScalePopup(this, "Hide",
		                                                                     UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 30, 30, 80, 60, 0.2f, 0.2f);
		info.mDependsTime = false;
	}
}
/// <summary>
/// Same flow as UipAgainstSpeedTips, with three content boxes and no arrow animation.
/// </summary>
[System.Serializable]
public class UipEliminateTips : UiDialogValteLin
{
	public UiBox mBg;
	public UiBox mBgDi;
	public UiBox mContent1;
	public UiBox mContent2;
	public UiBox mContent3;
	public UiBox mTitle;
	public UiBox mText;
	public UiBoxButton mOKBtn;
	
	protected override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mBgDi);
		AddControl(mContent1);
		AddControl(mContent2);
		AddControl(mContent3);
		AddControl(mTitle);
		AddControl(mText);
		AddControl(mOKBtn);
	}
	
	protected override void OnShow()
	{
		Singleton<UiPageAnimationManager>.Instance().AnimPageFadeInWithOutDependsTime(this, "Show", UiPageAnimationManager.EaseType.linear);
		Singleton<UiPageAnimationManager>.Instance().AnimScalePopupWithOutDependTime(this, "Show",	UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 80, 60, 30, 30, 0.2f, 0.2f);	
	}
	
	
	public System.Action mOkCallBack;
	override public void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
	{
		if (animInfo.mAnimName == "Hide") 
		{ 
			Hide(); 
			SetAlpha(1.0f); 
		}
	}
	
	override public void OnButtonClick(UiButton button, int type)
	{
		if (type == 0 && mOKBtn == button)
		{
			Hide ();	
			var uipGamePause = (UipGamePause)Singleton<UiManager>.Instance().GetUiPage(typeof(UipGamePause));
			if(uipGamePause && uipGamePause.IsVisible() ) uipGamePause.ResumeAndHide();
			if( mOkCallBack!=null ) mOkCallBack();	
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
[System.Serializable]
public class UipNormalSpeedTips : UiDialogValteLin
{

	public UiBox mBg;
	public UiBox mBgDi;
	public UiBox mContent;
	public UiBox mTitle;
	public UiBox mArrow;
	public UiBox mText;
	public UiBoxButton mOKBtn;
	
	protected override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mBgDi);
		AddControl(mContent);
		AddControl(mTitle);
		AddControl(mArrow);
		AddControl(mText);
		AddControl(mOKBtn);
	}

	protected override void OnShow()
	{
		Singleton<UiPageAnimationManager>.Instance().AnimPageFadeInWithOutDependsTime(this, "Show", UiPageAnimationManager.EaseType.linear);
		Singleton<UiPageAnimationManager>.Instance().AnimScalePopupWithOutDependTime(this, "Show",	UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 80, 60, 30, 30, 0.2f, 0.2f);	
		// The arrow bobs toward (-30, -30), the mirror in x of UipAgainstSpeedTips.
		UiMoveBy moveUp = UiMoveBy.Create (0.3f, new Vector2(-30, -30));
		UiFiniteTimeAction moveDown = moveUp.Reverse ();
		UiAction repeat  = UiRepeatForever.Create(UiSequence.CreateWithTwoActions (moveUp,moveDown));
		mArrow.RunUiAction (repeat);
	}

	
	public System.Action mOkCallBack;
	override public void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
	{
		if (animInfo.mAnimName == "Hide") 
		{ 
			Hide(); 
			SetAlpha(1.0f); 
		}
	}
	
	override public void OnButtonClick(UiButton button, int type)
	{
		if (type == 0 && mOKBtn == button)
		{
			Hide ();	
			var uipGamePause = (UipGamePause)Singleton<UiManager>.Instance().GetUiPage(typeof(UipGamePause));
			if(uipGamePause && uipGamePause.IsVisible() ) uipGamePause.ResumeAndHide();
			if( mOkCallBack!=null ) mOkCallBack();	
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
[System.Serializable]
public class UipSurvivalTips : UiDialogValteLin
{
	
	public UiBox mBg;
	public UiBox mBgDi;
	public UiBox mContent;
	public UiBox mTitle;
	public UiBox mArrow;
	public UiBox mText;
	public UiBoxButton mOKBtn;
	
	protected override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mBgDi);
		AddControl(mContent);
		AddControl(mTitle);
		AddControl(mArrow);
		AddControl(mText);
		AddControl(mOKBtn);
	}
	
	protected override void OnShow()
	{
		Singleton<UiPageAnimationManager>.Instance().AnimPageFadeInWithOutDependsTime(this, "Show", UiPageAnimationManager.EaseType.linear);
		Singleton<UiPageAnimationManager>.Instance().AnimScalePopupWithOutDependTime(this, "Show",	UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 80, 60, 30, 30, 0.2f, 0.2f);	
		// The arrow bobs straight along y by 30 units.
		UiMoveBy moveUp = UiMoveBy.Create (0.3f, new Vector2(0, -30));
		UiFiniteTimeAction moveDown = moveUp.Reverse ();
		UiAction repeat  = UiRepeatForever.Create(UiSequence.CreateWithTwoActions (moveUp,moveDown));
		mArrow.RunUiAction (repeat);
	}	
	
	public System.Action mOkCallBack;
	override public void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
	{
		if (animInfo.mAnimName == "Hide") 
		{ 
			Hide(); 
			SetAlpha(1.0f); 
		}
	}
	
	override public void OnButtonClick(UiButton button, int type)
	{
		if (type == 0 && mOKBtn == button)
		{
			Hide ();	
			var uipGamePause = (UipGamePause)Singleton<UiManager>.Instance().GetUiPage(typeof(UipGamePause));
			if(uipGamePause && uipGamePause.IsVisible() ) uipGamePause.ResumeAndHide();
			if( mOkCallBack!=null ) mOkCallBack();	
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
#endregion
